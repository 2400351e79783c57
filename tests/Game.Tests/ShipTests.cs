/*
 * Drives the main ship scene through xUnit facts. Each fact starts the game with Boot, moves the
 * player object by setting its position, and advances frames or seconds. It then checks the player
 * data, the scene objects that Mmc holds, and the text, sprites and visibility of named UI
 * objects. Two helpers set up a known state first: PastTutorial reaches the point after the
 * tutorial and its first help popup, and ReachChapter jumps the clock to the first second of a
 * chapter. Every fact calls Boot.Start before anything else, either directly or through
 * PastTutorial.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Boot;

public class ShipTests
{
    /// <summary>
    /// Found again on every use instead of being kept in a field, so it reads the controller of the
    /// scene that the latest Boot.Start built.
    /// </summary>
    static MainManageController Mmc
    {
        get { return GameObject.Find("MainManageController").GetComponent<MainManageController>(); }
    }

    static UIManageView Ui
    {
        get { return Boot.Get<UIManageView>("CanvasUI"); }
    }

    /// <summary>
    /// Puts the player at height 1 on the given x and z, then runs one frame so that room entry and
    /// walk distance react to the new position before the caller checks anything.
    /// </summary>
    static void Move(float x, float z)
    {
        Mmc.playerObj.transform.position = new Vector3(x, 1f, z);
        Boot.Frame();
    }

    /// <summary>
    /// Name of the clip last played as a one-shot on the attached sound-effect source, which facts
    /// compare with the clip they expect.
    /// </summary>
    static string LastSE()
    {
        return SingletonMonoBehaviour<AudioManager>.Instance.AttachSESource.lastOneShot.name;
    }

    /// <summary>
    /// The light taken, room 2 left for room 6 (the gallery), the enemy's help closed.
    /// </summary>
    static void PastTutorial(bool muteki = true)
    {
        Boot.Start();
        NewGame();
        Send("Room_2/Item_1", "OnMouseDown");
        // Leaving room 2 for (4, -5) is the step that ends the tutorial, as the first fact checks.
        Move(4f, -5f);
        // The first enemy help popup appears between 4.5 and 5.1 seconds after the tutorial ends,
        // so after this wait it is up and can be closed.
        Boot.Wait(5.1f);
        Send("PopupTutorialHelp", "ClickCloseButton");
        // Set only after the popup is closed; facts that test being caught by an enemy pass false.
        Boot.Player.debugMuteki = muteki;
    }

    /// <summary>
    /// Play time set just before a chapter's start, and the second that starts it.
    /// </summary>
    static void ReachChapter(int ch)
    {
        // A chapter lasts 600 play seconds. For chapter 3 this sets 1199, and the one-second wait
        // lands on 1200, the first second of chapter 3, so that chapter's start events run. The
        // time is set outright, so chapters can be skipped, as the clock fact does when it goes
        // from 3 to 5.
        Boot.Player.playTime = (ch - 1) * 600 - 1;
        Boot.Wait(1f);
    }

    [Fact]
    public void TakingTheLightAndLeavingTheEntranceEndsTheTutorial()
    {
        Boot.Start();
        NewGame();
        // Before the light is taken, neither the light button nor the clock is shown.
        Assert.False(Boot.Shown("CanvasUI/LightButton"));
        Assert.False(Boot.Shown("CanvasUI/Header/TimeText"));

        // The tap hides the item, gives item 1 with a count of 1, and switches the battery, light
        // button and item menu to their new states.
        Send("Room_2/Item_1", "OnMouseDown");
        Assert.False(Boot.Shown("Room_2/Item_1"));
        Assert.True(Boot.Player.CheckHasItem(1));
        Assert.Equal(1, Boot.Player.GetMagCount(1));
        Assert.Equal("1", Text("CanvasUI/MagaButton/Count"));
        Assert.Equal("game_battery_light_off", Sprite("CanvasUI/LightButton"));
        Assert.True(Boot.Shown("CanvasUI/Battery"));
        Assert.Equal("game_menu_item_new", Sprite("CanvasUI/Center/ItemButton"));
        Assert.StartsWith("アイテムと", Text("CanvasUI/NewMsg/Text"));

        // At (12, -2) the tutorial is still on. Only at (4, -5) does it end; there the clock
        // starts at 00:00, the first quest is set, Enemy_1 is created and the arrow button is
        // disabled.
        Move(12f, -2f);
        Assert.True(Boot.Player.tutorialSts);
        Move(4f, -5f);
        Assert.False(Boot.Player.tutorialSts);
        Assert.Equal("00:00", Text("CanvasUI/Header/TimeText"));
        Assert.Equal("01:00 までにアイテムを４個入手\nあと            個", Text("CanvasUI/Header/QuestText"));
        Assert.Equal("Enemy_1", Mmc.enemyObj.name);
        Assert.NotNull(Mmc.enemyObj.GetComponent<EnemyNormalController>());
        Assert.False(Boot.Get<Button>("CanvasUI/ArrowButton").interactable);

        // The help popup is still hidden 4.5 seconds later and is up 0.6 seconds after that.
        Boot.Wait(4.5f);
        Assert.False(Boot.Shown("PopupTutorialHelp"));
        Boot.Wait(0.6f);
        Assert.Equal("グーリアンとの遭遇", Text("PopupTutorialHelp/Frame/Title"));
    }

    [Fact]
    public void SkippingTheTutorialAfterADeathEndsItFromTheSkipPoint()
    {
        // The skip option needs a death recorded in the save. A death count of 1 is saved to a
        // fresh folder, and the game is started again on that folder before the new game.
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        Boot.Player.SetTotalDeath(1);
        SaveLoadController.GetInstance().NoDeleteDataSave();
        Boot.Start(saves);
        NewGame();

        Assert.True(Boot.Shown("CanvasUI/SkipTuto"));
        // Skipping puts the player at (-19, 1, -7) in room 16 with the light already taken, Item_1
        // gone from room 2, and the timer and quest shown. This is the state the normal tutorial
        // path leads to.
        Ui.ClickSkipTutorialText();
        Boot.Frame();
        Assert.False(Boot.Shown("CanvasUI/SkipTuto"));
        Assert.Equal(new Vector3(-19f, 1f, -7f), Mmc.playerObj.transform.position);
        Assert.True(Boot.Player.CheckHasItem(1));
        Assert.True(Mmc.roomObjList[2].transform.FindChild("Item_1") == null);
        Assert.Equal("1", Text("CanvasUI/MagaButton/Count"));
        Assert.Equal(16, Boot.Player.GetCurrentRoom());
        Assert.False(Boot.Player.tutorialSts);
        Assert.True(Boot.Shown("CanvasUI/Header/TimeText"));
        Assert.True(Boot.Shown("CanvasUI/Header/QuestText"));
        Assert.Equal("Enemy_1", Mmc.enemyObj.name);
        // The same help popup follows 5.1 seconds after the skip, as it does after the normal
        // tutorial.
        Boot.Wait(5.1f);
        Assert.Equal("グーリアンとの遭遇", Text("PopupTutorialHelp/Frame/Title"));
    }

    [Fact]
    public void LightAndTransceiverDrawTheBatteryWhileOnAndGoOffWhenItRunsOut()
    {
        PastTutorial();
        // Chapter 3 places Item_2 in room 4, and taking it from (-20, 5) gives the transceiver
        // button.
        ReachChapter(3);
        Move(-20f, 5f);
        Send("Room_4/Item_2", "OnMouseDown");
        Assert.Equal("game_battery_voice_off", Sprite("CanvasUI/TransButton"));
        AudioSource trans = SingletonMonoBehaviour<AudioManager>.Instance.AttachTransSource;

        Ui.ClickLightButtun();
        Ui.ClickTransButtun();
        Boot.Frame();
        Assert.True(Mmc.lightObj.GetComponent<Light>().enabled);
        Assert.Equal("game_battery_light_on", Sprite("CanvasUI/LightButton"));
        Assert.Equal("game_battery_voice_on", Sprite("CanvasUI/TransButton"));
        Assert.True(trans.isPlaying);
        // With both switched on, the battery drops 2 per second, so 10 seconds take 20. The slider
        // shows the level divided by the 200 maximum.
        float before = Boot.Player.BatteryGet();
        Boot.Wait(10f);
        Assert.Equal(before - 20f, Boot.Player.BatteryGet());
        Assert.Equal(Boot.Player.BatteryGet() / 200f, Boot.Get<Slider>("CanvasUI/Battery").value);

        // With both off, the battery recovers 2 per second, so 5 seconds bring it from before - 20
        // back to before - 10.
        Ui.ClickLightButtun();
        Ui.ClickTransButtun();
        Assert.False(trans.isPlaying);
        Boot.Wait(5f);
        Assert.Equal(before - 10f, Boot.Player.BatteryGet());

        // At 2 units, one second with both on empties the battery. Reaching 0 switches both off,
        // and the next second already recovers it to 2, so the slider reads 2 / 200 = 0.01.
        Boot.Player.BatterySet(2f);
        Ui.ClickLightButtun();
        Ui.ClickTransButtun();
        Boot.Wait(1f);
        Assert.Equal(0f, Boot.Player.BatteryGet());
        Assert.False(Boot.Player.statusLight);
        Assert.False(Boot.Player.statusTrans);
        Boot.Wait(1f);
        Assert.Equal(2f, Boot.Player.BatteryGet());
        Assert.False(Mmc.lightObj.GetComponent<Light>().enabled);
        Assert.Equal("game_battery_light_off", Sprite("CanvasUI/LightButton"));
        Assert.Equal("game_battery_voice_off", Sprite("CanvasUI/TransButton"));
        Assert.False(trans.isPlaying);
        Assert.Equal(0.01f, Boot.Get<Slider>("CanvasUI/Battery").value);
    }

    [Fact]
    public void EnteringARoomShowsItAndItsNeighboursAndDoorsAndShuttersAnswerTaps()
    {
        PastTutorial();
        // Entering room 5 at (-10, 5) lights that room and rooms 3, 4, 7 and 9, while the other
        // rooms checked stay dark.
        Move(-10f, 5f);
        Assert.Equal(5, Boot.Player.GetCurrentRoom());
        Assert.Equal("キッチン", Text("CanvasUI/Header/PopupRoomName/Text"));
        foreach (int r in new[] { 5, 3, 4, 7, 9 }) Assert.True(Boot.Shown("Room_" + r + "/Light"), "room " + r);
        foreach (int r in new[] { 1, 2, 6, 8, 16 }) Assert.False(Boot.Shown("Room_" + r + "/Light"), "room " + r);
        Assert.True(Boot.Shown("Room_2/Door"));

        // Room 4's door has lock state 3, so it only shows the locked message and keeps its panel.
        // Room 7's door opens, hides its panel and plays its sound.
        Send("Room_4/Door", "OnMouseDown");
        Assert.Equal("鍵がかかっている", Text("CanvasUI/Center/PopupEventMsg"));
        Assert.True(Boot.Shown("Room_4/Door/Panel"));
        Send("Room_7/Door", "OnMouseDown");
        Assert.False(Boot.Shown("Room_7/Door/Panel"));
        Assert.Equal("23", LastSE());

        // A shutter that is not open only answers with a message.
        Send("Room_2/Shutter", "OnMouseDown");
        Assert.Equal("鍵はかかっていないようだが開きそうにない・・", Text("CanvasUI/Center/PopupEventMsg"));
    }

    [Fact]
    public void TheClockRunsInPlayAndEachChapterStartRunsItsEventsUpToTheEnding()
    {
        PastTutorial();
        // Ten play seconds make one clock minute, so 10 seconds read 00:01.
        Boot.Wait(10f);
        Assert.Equal("00:01", Text("CanvasUI/Header/TimeText"));
        int t = Boot.Player.playTime;
        // The debug pause toggle stops play time from advancing until it is toggled back.
        Send("DebugUI", "ClickPauseSts");
        Boot.Wait(5f);
        Assert.Equal(t, Boot.Player.playTime);
        Send("DebugUI", "ClickPauseSts");

        // Chapter 2 turns off room 3's light and sets room 13's door lock to 0, which opens it,
        // and the quest deadline moves to 02:00.
        ReachChapter(2);
        Assert.Equal("ダイニングの電気が消えました\n船内にメモリーアイテムが出現しました\n\n", Text("CanvasUI/Center/PopupEventMsg"));
        Assert.Equal("リフレッシュルームの扉が開きました", Text("CanvasUI/NewMsg/Text"));
        Assert.False(Mmc.roomObjList[3].transform.FindChild("Light").GetComponent<Light>().enabled);
        Assert.Equal(0, Mmc.roomObjList[13].transform.FindChild("Door").GetComponent<DoorObjectView>().lockSts);
        Assert.Equal("02:00 までにアイテムを４個入手\nあと            個", Text("CanvasUI/Header/QuestText"));

        // Chapter 3 opens room 6's shutter and places Item_2 in room 4.
        ReachChapter(3);
        Assert.Contains("シャッターが開きました", Text("CanvasUI/NewMsg/Text"));
        Assert.True(Mmc.roomObjList[6].transform.FindChild("Shutter").GetComponent<ShutterObjectView>().isOpen);
        Assert.NotNull(Mmc.roomObjList[4].transform.FindChild("Item_2"));

        // Chapter 5 marks room 11 as prohibited and, 5.1 seconds later, shows another help popup,
        // which is closed twice in a row.
        ReachChapter(5);
        Assert.Contains("待合室に死体が現れました", Text("CanvasUI/Center/PopupEventMsg"));
        Assert.True(Mmc.roomObjList[11].GetComponent<RoomObjectView>()._isProhibition);
        Boot.Wait(5.1f);
        Assert.Equal("危険なグーリアン", Text("PopupTutorialHelp/Frame/Title"));
        Send("PopupTutorialHelp", "ClickCloseButton");
        Send("PopupTutorialHelp", "ClickCloseButton");
        // The debug memory-item button runs before chapter 7. Reaching chapter 7 then sets
        // clearSts, removes the enemy, changes the quest and disables saving.
        Send("DebugUI", "ClickMemoryItem22");
        ReachChapter(7);
        Assert.True(Boot.Player.clearSts);
        Assert.True(Mmc.enemyObj == null);
        Assert.Equal("甲板から脱出する", Text("CanvasUI/Header/QuestText"));
        Assert.False(Boot.Get<Button>("CanvasUI/Center/SaveButton").interactable);
        // Moving to (10, 5) after the clear starts the ending message.
        Move(10f, 5f);
        Assert.Equal("なんとか甲板までたどり着いた。", Text("CanvasOpeningEnding/Ending/Message"));
    }

    [Fact]
    public void TakingMemoryItemsAndBatteriesAndReadingTheRedBook()
    {
        Boot.Start();
        NewGame();
        // The red book in room 2 can be read before the tutorial is done, and its close button
        // hides it.
        Send("Room_2/File", "OnMouseDown");
        Assert.Equal("赤い本", Text("PopupFileDetail/Frame/Title"));
        Assert.Equal("この船は夜ごとに明かりを失っていく。\n夜明けまで生き延びた者だけが甲板に出られる。", Text("PopupFileDetail/Frame/Text"));
        Send("PopupFileDetail", "ClickCloseButton");
        Assert.False(Boot.Shown("PopupFileDetail"));

        Boot.Player.debugMuteki = true;
        Send("Room_2/Item_1", "OnMouseDown");
        // After the move to (-19, -7) and one second, the drop table gives item 4's room and
        // position for the position indices stored in the player data.
        Move(-19f, -7f);
        Boot.Wait(1f);
        ExcelGameData.ItemDropInfo drop = ExcelDataController.GetInstance()
            .GetItemDropByItemAndIdx(4, Boot.Player.GetItemPosIdxList(4));
        // Taking a memory item also adds one to item 1's count, lowers the quest's remaining
        // number from 4 to 3 and shows a help popup.
        Move(drop.pos.x, drop.pos.z);
        Send("Room_" + drop.roomId + "/Item_4", "OnMouseDown");
        Assert.True(Boot.Player.CheckHasItem(4));
        Assert.Equal(2, Boot.Player.GetMagCount(1));
        Assert.Equal("13", LastSE());
        Assert.Equal("3", Text("CanvasUI/Header/QuestText/Number"));
        Assert.Equal("メモリーアイテムとは", Text("PopupTutorialHelp/Frame/Title"));
        Send("PopupTutorialHelp", "ClickCloseButton");
        Send("PopupTutorialHelp", "ClickCloseButton");

        Move(-19f, -7f);
        // A battery pickup refills to 200 from any level and leaves the item-1 count unchanged.
        Boot.Player.BatterySet(50f);
        Send("Room_16/ItemBattery_1", "OnMouseDown");
        Assert.Equal(200f, Boot.Player.BatteryGet());
        Assert.Equal(2, Boot.Player.GetMagCount(1));
        Assert.False(Boot.Shown("Room_16/ItemBattery_1"));
    }

    [Fact]
    public void AnEnemyWalksToThePlayerAndReachingItEndsInTheGameOverPopup()
    {
        PastTutorial(false);
        // The enemy is placed 6 units to the right and covers 1.5 units in the first second. The
        // danger screen shows between 1 and 1.5 seconds, and the game-over popup within 2 seconds
        // more, counting one death.
        Vector3 p = Mmc.playerObj.transform.position;
        Mmc.enemyObj.transform.position = p + new Vector3(6f, 0f, 0f);
        Boot.Wait(1f);
        Assert.Equal(p.x + 4.5f, Mmc.enemyObj.transform.position.x, 1);
        Assert.False(Boot.Shown("CanvasUI/DangerScreen"));
        Boot.Wait(0.5f);
        Assert.True(Boot.Shown("CanvasUI/DangerScreen"));
        Assert.False(Boot.Shown("PopupGameOver"));
        Boot.Wait(2f);
        Assert.True(Boot.Shown("PopupGameOver"));
        Assert.Equal(1, Boot.Player.GetTotalDeath());
    }

    [Fact]
    public void WithInvincibilityTheEnemyLeavesAfterItsTimeAndTheNextComesLater()
    {
        PastTutorial(false);
        // ClickMutekiSts turns debugMuteki on, since PastTutorial(false) left it off.
        Send("DebugUI", "ClickMutekiSts");
        Boot.Wait(20f);
        Assert.True(Boot.Shown("CanvasUI/DangerScreen"));
        Assert.False(Boot.Shown("PopupGameOver"));
        // Counts whole seconds from 20 until the enemy is gone; it must leave between 50 and 56
        // seconds in, and the arrow button becomes usable again.
        int s = 20;
        while (Mmc.enemyObj != null) { Boot.Wait(1f); s++; }
        Assert.InRange(s, 50, 56);
        Assert.False(Boot.Shown("CanvasUI/DangerScreen"));
        Assert.True(Boot.Get<Button>("CanvasUI/ArrowButton").interactable);
        // The next enemy is still absent 48 seconds after the last one left and is present 3
        // seconds after that.
        Boot.Wait(48f);
        Assert.True(Mmc.enemyObj == null);
        Boot.Wait(3f);
        Assert.True(Mmc.enemyObj != null);
    }

    [Fact]
    public void TheLightLoverWalksOnlyInLightAndTheStealthOneShowsOnlyToTheTransceiver()
    {
        PastTutorial();
        // Enemy 2 keeps its position while the light is off and moves once the light is on.
        Mmc.CreateEnemy(2);
        Vector3 at = Mmc.enemyObj.transform.position;
        Boot.Wait(1f);
        Assert.Equal(at, Mmc.enemyObj.transform.position);
        Ui.ClickLightButtun();
        Boot.Wait(1f);
        Assert.NotEqual(at, Mmc.enemyObj.transform.position);

        // Enemy 3 keeps its Body hidden until the transceiver is switched on.
        Mmc.CreateEnemy(3);
        Boot.Frame();
        Assert.NotNull(Mmc.enemyObj.GetComponent<EnemyStealthController>());
        Assert.False(Boot.Shown("Enemy_3/Body"));
        Ui.ClickTransButtun();
        Boot.Frame();
        Assert.True(Boot.Shown("Enemy_3/Body"));
    }

    [Fact]
    public void AProhibitedRoomBringsTheDeathEnemyUnlessLeftInTime()
    {
        PastTutorial();
        // At chapter 4, no enemy is present once the help popup is closed.
        ReachChapter(4);
        Boot.Wait(5.1f);
        Send("PopupTutorialHelp", "ClickCloseButton");
        Assert.True(Mmc.enemyObj == null);

        // Standing at (-10, -5) shows room 3's prohibition mark. Leaving after 2 seconds and
        // waiting 3 more spawns nothing, while staying 3.1 seconds brings Enemy_4 with the death
        // controller.
        Move(-10f, -5f);
        Assert.True(Boot.Shown("Room_3/Prohibition"));
        Boot.Wait(2f);
        Move(0f, -5f);
        Boot.Wait(3f);
        Assert.True(Mmc.enemyObj == null);

        Move(-10f, -5f);
        Boot.Wait(3.1f);
        Assert.Equal("Enemy_4", Mmc.enemyObj.name);
        Assert.NotNull(Mmc.enemyObj.GetComponent<EnemyDeathController>());
    }

    [Fact]
    public void WalkedDistanceCountsAndTheMovieButtonComesBackAfterItsRecovery()
    {
        PastTutorial();
        // Moving from (4, -5) to (4, -2) adds 3 units, shown with two decimals.
        float d = Boot.Player.GetWalkDist();
        Move(4f, -2f);
        Assert.Equal((d + 3f).ToString("F2"), Text("CanvasUI/Header/DistText/Number"));

        // The movie button disables itself. Setting the recovery time 600 seconds in the past
        // makes the next frame re-enable it, show the recovery message and clear movieFlg.
        Ui.ClickMovieButton();
        Boot.Wait(0.5f);
        Assert.False(Boot.Get<Button>("CanvasUI/MovieButton").interactable);
        Assert.False(Boot.Shown("CanvasUI/RecoverMsg"));
        Boot.Player.movieRecovTime = DateTime.Now.AddSeconds(-600);
        Boot.Frame();
        Assert.True(Boot.Get<Button>("CanvasUI/MovieButton").interactable);
        Assert.True(Boot.Shown("CanvasUI/RecoverMsg"));
        Assert.False(Boot.Player.movieFlg);
    }

    [Fact]
    public void ChapterFollowsPlayTimeAndTheClockReadsAnHourAChapter()
    {
        Boot.Start();
        TimeManageController tmc = Mmc.GetComponent<TimeManageController>();
        // Chapter is play time / 600 + 1, capped at 7. For example, 599 is still chapter 1, 1800
        // gives 4, and 3600 or any later time gives 7.
        var expected = new Dictionary<int, int> { { 0, 1 }, { 599, 1 }, { 600, 2 }, { 1800, 4 }, { 3599, 6 }, { 3600, 7 }, { 9000, 7 } };
        foreach (KeyValuePair<int, int> e in expected)
        {
            Boot.Player.playTime = e.Key;
            Assert.Equal(e.Value, tmc.GetChapter());
        }
        // GetPlayTime reads 600 units as one hour and 10 units as a minute, dropping any
        // remainder: 9 gives 00:00 and 3599 gives 05:59.
        Assert.Equal("00:00", tmc.GetPlayTime(9));
        Assert.Equal("01:00", tmc.GetPlayTime(600));
        Assert.Equal("05:59", tmc.GetPlayTime(3599));
    }

    [Fact]
    public void DoorsOpenByTheirLockState()
    {
        PastTutorial();
        Dictionary<int, int> locks = new Dictionary<int, int>();
        // Reads every room's door lock state once. Room 4 needs item 3, room 13 starts at 98, and
        // rooms 2 and 5 start open at 0.
        foreach (var r in Mmc.roomObjList) locks[r.Key] = r.Value.transform.FindChild("Door").GetComponent<DoorObjectView>().lockSts;
        Assert.Equal(3, locks[4]);
        Assert.Equal(98, locks[13]);
        Assert.Equal(0, locks[5]);
        Assert.Equal(0, locks[2]);

        // Lock state 3 opens once the player has item 3, and CloseDoor shows the panel again.
        DoorObjectView door = Mmc.roomObjList[4].transform.FindChild("Door").GetComponent<DoorObjectView>();
        Send("Room_4/Door", "OnMouseDown");
        Assert.False(door.isOpen);
        Boot.Player.GetItem(3);
        Send("Room_4/Door", "OnMouseDown");
        Assert.True(door.isOpen);
        door.CloseDoor();
        Assert.True(Boot.Shown("Room_4/Door/Panel"));

        // Lock state 98 stays shut even with item 98, and setting it to 0 lets the door open.
        door.SetLockSts(98);
        Boot.Player.GetItem(98);
        Send("Room_4/Door", "OnMouseDown");
        Assert.False(door.isOpen);
        door.SetLockSts(0);
        Send("Room_4/Door", "OnMouseDown");
        Assert.True(door.isOpen);
    }

    [Fact]
    public void TheBatteryStaysBetweenEmptyAndFull()
    {
        Boot.Start();
        PlayerDataController pd = Boot.Player;
        // BatteryPlus and BatteryReduce clamp the level to 200 and 0 and return the clamped value.
        // At 0, neither switch turns on.
        pd.BatterySet(190f);
        Assert.Equal(200f, pd.BatteryPlus(20f));
        Assert.Equal(0f, pd.BatteryReduce(250f));
        pd.SwitchLightStatus();
        pd.SwitchTransStatus();
        Assert.False(pd.statusLight);
        Assert.False(pd.statusTrans);
        // Item 99 refills the battery to 200, and recovery stops at 200 even when it runs for 2
        // seconds from 199.
        pd.GetItem(99);
        Assert.Equal(200f, pd.BatteryGet());
        pd.BatterySet(199f);
        Boot.Wait(2f);
        Assert.Equal(200f, pd.BatteryGet());
    }

    [Fact]
    public void AnEnemyNeverComesFromTheRespawnPointNearestThePlayer()
    {
        PastTutorial();
        // From (13, -1) in room 2, all five spawns of enemy 1 come at (0, 1, -5). From (6, -8),
        // the spawn comes at (10, 1, 5) instead.
        Move(13f, -1f);
        Assert.Equal(2, Boot.Player.GetCurrentRoom());
        for (int i = 0; i < 5; i++)
        {
            Mmc.CreateEnemy(1);
            Assert.Equal(new Vector3(0f, 1f, -5f), Mmc.enemyObj.transform.position);
        }
        Move(6f, -8f);
        Mmc.CreateEnemy(1);
        Assert.Equal(new Vector3(10f, 1f, 5f), Mmc.enemyObj.transform.position);
    }
}
