/*
 * Drives the in-game popups end to end on a freshly booted game: each test gets its own save
 * folder, plays past the tutorial, then presses buttons by sending messages to objects found by
 * hierarchy path and reads back texts, sprites, colors and player data. Play, EndTutorial, Die and
 * Enter put the player in a known state: in chapter 1, at the game-over popup, or inside a room.
 * Every Send runs one frame and fails on any engine error, so a press's effect is checked only
 * after that frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static Boot;

public class PopupTests
{
    /// <summary>
    /// Where the player stands after a continue from game over or a restart from the tutorial; the
    /// tests compare positions with exact Vector3 equality.
    /// </summary>
    static readonly Vector3 StartPoint = new Vector3(13.8f, 1f, -3.1f);

    // ... to the end of the tutorial: the light taken, room 2 left
    static MainManageController Play()
    {
        // With no folder given, Boot.Start makes a fresh one, so each test begins with no saves
        // and the starting counts of one magatama and three saves.
        Boot.Start();
        NewGame();
        return EndTutorial();
    }

    static MainManageController EndTutorial()
    {
        // Taking the item first matters: the tutorial ends only once the light is held and the
        // player has left room 2, so the move follows the pickup and two frames pass before
        // tutorialSts is checked.
        Send("Room_2/Item_1", "OnMouseDown");
        MainManageController mmc = Boot.Get<MainManageController>("MainManageController");
        mmc.playerObj.transform.position = new Vector3(4f, 1f, -5f);
        Boot.Frame();
        Boot.Frame();
        Assert.False(Boot.Player.tutorialSts);
        // the enemy that comes at the tutorial's end leaves; chapter 1 starts after a second
        mmc.enemyObj.GetComponent<EnemyController>().DestroyThis();
        // One and a half seconds covers the one-second delay before chapter 1, so the returned
        // controller is already in play.
        Boot.Wait(1.5f);
        return mmc;
    }

    // the enemy is put beside the player and reaches it
    static void Die(MainManageController mmc)
    {
        // After EndTutorial the enemy is destroyed, so one is made here; placing it on the player
        // makes it reach the player within a single frame, which must open the game-over popup.
        if (mmc.enemyObj == null) mmc.CreateEnemy(1);
        mmc.enemyObj.transform.position = mmc.playerObj.transform.position;
        Boot.Frame();
        Assert.True(Boot.Shown("CanvasMainPopup/PopupGameOver"));
    }

    static void Enter(MainManageController mmc, GameObject room)
    {
        Vector3 c = room.transform.position;
        // Keeps the room centre's x and z but uses height 1, the same height the other placements
        // use, and lets two frames pass so the room entry registers.
        mmc.playerObj.transform.position = new Vector3(c.x, 1f, c.z);
        Boot.Frame();
        Boot.Frame();
    }

    static List<GameObject> ItemsIn(GameObject room) =>
        room.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.tag == "Item").ToList();

    [Fact]
    public void ItemListShowsHeldItemsMarksNewOnesAndOpensTheirDetail()
    {
        MainManageController mmc = Play();
        // Taking the light marks the item button with the "new" sprite.
        Assert.Equal("game_menu_item_new", Sprite("CanvasUI/Center/ItemButton"));

        Send("CanvasUI", "ClickItemButton");
        // ItemIcon_1 is the held light, framed as new; ItemIcon_3 is not held, so its image is
        // hidden and its button disabled.
        GameObject light = GameObject.Find("PopupItemList/Frame/List/ItemIcon_1");
        Assert.Equal("game_popup_item_new", light.GetComponent<Image>().sprite.name);
        Assert.Equal("item_1", Sprite("ItemIcon_1/Image"));
        GameObject key = GameObject.Find("PopupItemList/Frame/List/ItemIcon_3");
        Assert.False(key.transform.FindChild("Image").gameObject.activeSelf);
        Assert.False(key.GetComponent<Button>().enabled);

        // Invokes the button's onClick listeners directly, then a frame, the same way a tap
        // reaches them.
        light.GetComponent<Button>().onClick.Invoke();
        Boot.Frame();
        Assert.Equal("懐中電灯", Text("PopupItemDetail/Frame/Name"));
        Assert.Equal("暗い場所を照らす懐中電灯。", Text("PopupItemDetail/Frame/Text"));
        Assert.Equal("item_1", Sprite("PopupItemDetail/Frame/Image"));
        // Opening the detail of the only new item clears the mark on the item button.
        Assert.Equal("game_menu_item", Sprite("CanvasUI/Center/ItemButton"));

        Send("PopupItemDetail", "ClickCloseButton");
        Send("PopupItemList", "ClickCloseButton");
        Assert.False(Boot.Player.pauseSts);
        Send("CanvasUI", "ClickItemButton");
        // On reopening, the icon frame has no sprite at all, so Sprite returns null through the
        // null-conditional: the new mark is gone.
        Assert.Null(Sprite("PopupItemList/Frame/List/ItemIcon_1"));
    }

    [Fact]
    public void MapMarksThePlayersRoomAndTheRoomsWithItemsLeft()
    {
        MainManageController mmc = Play();
        // The loop below compares roomObjList keys with this roomId, so the test depends on the
        // dictionary being keyed by the room's id.
        GameObject withItems = mmc.roomObjList.Values.First(r => ItemsIn(r).Count > 0);
        int rId = withItems.GetComponent<RoomObjectView>().rInfo.roomId;
        Enter(mmc, withItems);
        foreach (GameObject item in ItemsIn(withItems))
        {
            item.SendMessage("OnMouseDown");
            Boot.Frame();
            while (Boot.Shown("PopupTutorialHelp")) Send("PopupTutorialHelp", "ClickCloseButton");
        }

        Send("CanvasUI", "ClickMapButton");
        foreach (KeyValuePair<int, GameObject> room in mmc.roomObjList)
        {
            // Per room: the Player marker shows only in the room the player is in, and the Item
            // marker shows only where items remain.
            Assert.Equal(room.Key == rId, Boot.Shown("PopupMap/Frame/Map/Room_" + room.Key + "/Player"));
            Assert.Equal(ItemsIn(room.Value).Count > 0, Boot.Shown("PopupMap/Frame/Map/Room_" + room.Key + "/Item"));
        }
        // Together these keep the loop from passing vacuously: the emptied room shows no marker
        // and at least one other room still does.
        Assert.False(Boot.Shown("PopupMap/Frame/Map/Room_" + rId + "/Item"));
        Assert.Contains(mmc.roomObjList.Keys, k => Boot.Shown("PopupMap/Frame/Map/Room_" + k + "/Item"));
        Send("PopupMap", "ClickCloseButton");
        Assert.False(Boot.Player.pauseSts);
    }

    [Fact]
    public void SavingSpendsOneWritesTheManualSaveAndShowsTheHistory()
    {
        Play();
        Boot.Player.playTime = 130;
        Send("CanvasUI", "ClickSaveButton");
        // The popup shows the three saves left and the time of the last manual save; with none yet
        // it reads "00:00".
        Assert.Equal("3", Text("PopupSave/Frame/OkText/SaveNumber"));
        Assert.Equal("00:00", Text("PopupSave/Frame/OkText/SaveTime"));

        Send("PopupSave", "ClickSave");
        Assert.False(Boot.Player.pauseSts);
        Assert.Equal("2", Text("CanvasUI/Center/SaveButton/Count"));
        // Saving spends one save (3 to 2) and records the current playTime of 130 as the manual
        // save time.
        Assert.Equal(130, SaveLoadController.GetInstance().GetManualSaveTime());

        Send("CanvasUI", "ClickSaveButton");
        Assert.Equal("2", Text("PopupSave/Frame/OkText/SaveNumber"));
        // A stored time of 130 is shown as "00:13"; the load test shows 250 as "00:25".
        Assert.Equal("00:13", Text("PopupSave/Frame/OkText/SaveTime"));
        Send("PopupSave", "ClickEventHistory");
        Assert.False(Boot.Shown("PopupSave"));
        // The history lists chapter 1's already-seen events in order, one Text child of List each,
        // matching the event names from the data controller.
        Assert.Equal(ExcelDataController.GetInstance().GetAlreadyAllEventListById(1).Select(e => e.eventName), GameObject.Find("PopupEventHistory/Frame/List").transform.Cast<Transform>().Select(t => t.GetComponent<Text>().text));
    }

    [Fact]
    public void WithNoSavesLeftOneIsBoughtForTwoMagatama()
    {
        Play();
        Boot.Player.SaveCountSet(0);
        Send("CanvasUI", "ClickSaveButton");
        // With no saves left, the popup shows the NG text, the save button loses its Button
        // component entirely and is greyed.
        Assert.True(Boot.Shown("PopupSave/Frame/NgText"));
        Assert.Null(GameObject.Find("PopupSave/Frame/SaveButton").GetComponent<Button>());
        Assert.Equal(Color.gray, Boot.Get<Image>("PopupSave/Frame/SaveButton").color);

        Send("PopupSave", "ClickPurchaseSave");
        // Only the one magatama from the start is held, below the price of two: the buy button is
        // disabled, NotEnough shows and the after-count turns red, and the message sent anyway
        // changes neither count.
        Assert.False(Boot.Get<Button>("PopupPurchaseSave/Frame/SaveButton").interactable);
        Assert.True(Boot.Shown("PopupPurchaseSave/Frame/NotEnough"));
        Assert.Equal(Color.red, Boot.Get<Text>("PopupPurchaseSave/Frame/MagatamaAfter/Count").color);
        Send("PopupPurchaseSave", "ClickRecoverSave");
        Assert.Equal(0, Boot.Player.SaveCountGet());
        Assert.Equal(1, Boot.Player.GetMagCount());

        // Adding two free magatama makes three; buying a save costs two, leaving one, and raises
        // the save count from 0 to 1, both updated in the UI.
        Boot.Player.PlusMagCount(1, 2);
        Send("CanvasUI", "ClickSaveButton");
        Send("PopupSave", "ClickPurchaseSave");
        Assert.True(Boot.Get<Button>("PopupPurchaseSave/Frame/SaveButton").interactable);
        Assert.Equal("1", Text("PopupPurchaseSave/Frame/MagatamaAfter/Count"));
        Send("PopupPurchaseSave", "ClickRecoverSave");
        Assert.Equal(1, Boot.Player.SaveCountGet());
        Assert.Equal(1, Boot.Player.GetMagCount());
        Assert.Equal("1", Text("CanvasUI/Center/SaveButton/Count"));
        Assert.Equal("1", Text("CanvasUI/MagaButton/Count"));
    }

    [Fact]
    public void MagatamaOpensTheShopASaveOrAFullBattery()
    {
        Play();
        Send("CanvasUI", "ClickMagatamaButton");
        Assert.Equal("1", Text("PopupMagatama/Frame/Count"));
        Send("PopupMagatama", "ClickMagatama");
        // The shop's price label comes from the purchase data's localPrice for the first magatama
        // product.
        Assert.Equal(InAppPurchaseController.GetInstance().GetPurData("panic_magatama_1").localPrice,
            Text("PopupPurchaseMagatama/Frame/Item1/Price/Count"));
        Send("PopupPurchaseMagatama", "ClickCloseButton");

        Send("CanvasUI", "ClickMagatamaButton");
        Send("PopupMagatama", "ClickSave");
        // The save purchase popup opens with the starting count of three saves.
        Assert.Equal("3", Text("PopupPurchaseSave/Frame/SaveBefore/Count"));
        Send("PopupPurchaseSave", "ClickCloseButton");

        // full: refused
        Send("CanvasUI", "ClickMagatamaButton");
        Send("PopupMagatama", "ClickBattery");
        // The battery starts full at 200, so the purchase is refused and the magatama is kept.
        Assert.False(Boot.Get<Button>("PopupPurchaseBattery/Frame/BatteryButton").interactable);
        Assert.Equal(Color.red, Boot.Get<Text>("PopupPurchaseBattery/Frame/BatteryAfter/Count").color);
        Send("PopupPurchaseBattery", "ClickRecoverBattery");
        Assert.Equal(1, Boot.Player.GetMagCount());

        Boot.Player.BatterySet(50f);
        Send("CanvasUI", "ClickMagatamaButton");
        Send("PopupMagatama", "ClickBattery");
        // At 50 the purchase is allowed; it refills to 200 and spends the one magatama held, 1 to
        // 0.
        Assert.Equal("50", Text("PopupPurchaseBattery/Frame/BatteryBefore/Count"));
        Assert.True(Boot.Get<Button>("PopupPurchaseBattery/Frame/BatteryButton").interactable);
        Send("PopupPurchaseBattery", "ClickRecoverBattery");
        Assert.Equal(200f, Boot.Player.BatteryGet());
        Assert.Equal(0, Boot.Player.GetMagCount());
        Assert.Equal("0", Text("CanvasUI/MagaButton/Count"));

        // short: refused
        Boot.Player.BatterySet(50f);
        Send("CanvasUI", "ClickMagatamaButton");
        Send("PopupMagatama", "ClickBattery");
        // With no magatama left, the same half-empty battery cannot be refilled.
        Assert.True(Boot.Shown("PopupPurchaseBattery/Frame/NotEnough"));
        Assert.False(Boot.Get<Button>("PopupPurchaseBattery/Frame/BatteryButton").interactable);
        Send("PopupPurchaseBattery", "ClickRecoverBattery");
        Assert.True(Boot.Player.BatteryGet() < 200f);
    }

    [Fact]
    public void GameOverContinuesForFiveMagatamaOrOpensTheShop()
    {
        MainManageController mmc = Play();
        Die(mmc);
        // A fresh folder has no save to load, so the game-over popup has no load button.
        Assert.False(Boot.Shown("PopupGameOver/Frame/LoadButton"));
        Send("PopupGameOver", "ClickContinue");
        // One magatama is below the continue price of five, so committing opens the magatama shop;
        // closing it returns to game over, still paused.
        Assert.Equal("1", Text("PopupContinue/Frame/Count"));
        Send("PopupContinue", "ClickCommit");
        Assert.True(Boot.Shown("CanvasMainPopup/PopupPurchaseMagatama"));
        Send("PopupPurchaseMagatama", "ClickCloseButton");
        Assert.True(Boot.Shown("CanvasMainPopup/PopupGameOver"));
        Assert.True(Boot.Player.pauseSts);

        // Adding four free magatama makes five, exactly the price; the low battery and the absent
        // auto save show what the continue changes.
        Boot.Player.PlusMagCount(1, 4);
        Boot.Player.BatterySet(20f);
        Assert.False(SaveLoadController.GetInstance().CheckAutoData());
        Send("PopupGameOver", "ClickContinue");
        Send("PopupContinue", "ClickCommit");
        // A continue clears every popup, removes the enemy, returns the player to the start point,
        // refills the battery to 200, spends all five magatama, unpauses and writes an auto save.
        Assert.Empty(GameObject.Find("CanvasMainPopup").transform.Cast<Transform>());
        Assert.True(mmc.enemyObj == null);
        Assert.Equal(StartPoint, mmc.playerObj.transform.position);
        Assert.Equal(200f, Boot.Player.BatteryGet());
        Assert.Equal(0, Boot.Player.GetMagCount());
        Assert.Equal("0", Text("CanvasUI/MagaButton/Count"));
        Assert.False(Boot.Player.pauseSts);
        Assert.True(SaveLoadController.GetInstance().CheckAutoData());
    }

    [Fact]
    public void GameOverLoadsTheManualSaveStartsAgainOrGoesBackToTheTitle()
    {
        MainManageController mmc = Play();
        Boot.Player.playTime = 250;
        Send("CanvasUI", "ClickSaveButton");
        Send("PopupSave", "ClickSave");
        // Play time and position are changed after the manual save so that the load can be seen
        // restoring them.
        Boot.Player.playTime = 300;
        mmc.playerObj.transform.position = new Vector3(0f, 1f, 5f);
        Die(mmc);
        Send("PopupGameOver", "ClickLoad");
        Assert.Equal("00:25", Text("PopupConfirmLoad/Frame/SaveTime"));
        Send("PopupConfirmLoad", "ClickCommit");
        Assert.Equal(250, Boot.Player.playTime);
        // The expected position is the x and z EndTutorial set, with y 2 rather than the 1 it had.
        Assert.Equal(new Vector3(4f, 2f, -5f), mmc.playerObj.transform.position);
        Assert.False(Boot.Player.pauseSts);

        Die(mmc);
        Send("PopupGameOver", "ClickRestart");
        // Closing the confirmation goes back to the game-over popup; committing restarts from the
        // tutorial with play time zero, the light back in room 2 and a tips popup, since a death
        // has now been counted.
        Send("PopupConfirmGameOver", "ClickCloseButton");
        Assert.True(Boot.Shown("CanvasMainPopup/PopupGameOver"));
        Send("PopupGameOver", "ClickRestart");
        Send("PopupConfirmGameOver", "ClickCommit");
        Assert.False(Boot.Shown("PopupGameOver"));
        Assert.True(Boot.Player.tutorialSts);
        Assert.Equal(0, Boot.Player.playTime);
        Assert.Equal(StartPoint, mmc.playerObj.transform.position);
        Assert.True(Boot.Shown("Room_2/Item_1"));
        Assert.True(Boot.Shown("CanvasMainPopup/PopupTips"));
        Send("PopupTips", "ClickClose");
        Assert.False(Boot.Shown("PopupTips"));

        EndTutorial();
        // Pausing and resuming the app writes an auto save, and with it the game-over popup offers
        // the load button.
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.True(SaveLoadController.GetInstance().CheckAutoData());
        Die(mmc);
        Assert.True(Boot.Shown("PopupGameOver/Frame/LoadButton"));
        Send("PopupGameOver", "ClickBackTitle");
        // Going back to the title deletes the auto save, so the title has no continue button.
        Send("PopupConfirmGameOver", "ClickCommit");
        Assert.True(Boot.Shown("CanvasOpeningEnding/TitleScreen"));
        Assert.False(SaveLoadController.GetInstance().CheckAutoData());
        Assert.False(Boot.Shown("CanvasOpeningEnding/TitleScreen/ContinueBtn"));
    }

    [Fact]
    public void ConfigDuringPlaySwitchesEachSettingAndShowsHowToPlay()
    {
        MainManageController mmc = Play();
        Send("CanvasUI", "ClickConfigButton");
        Assert.True(Boot.Player.pauseSts);
        PopupConfigView config = Boot.Get<PopupConfigView>("PopupConfig");
        AudioManager audio = SingletonMonoBehaviour<AudioManager>.Instance;
        // Reads the player's mouse-look directly so that sensitivity and inversion can be checked
        // after the toggles.
        MouseLook look = mmc.playerObj.GetComponent<FirstPersonControllerEx>().m_MouseLook;
        Assert.Equal(60, Application.targetFrameRate);

        // Each listed setting is toggled once; key 5 is skipped because it is the sensitivity
        // slider, stored as config 5 below.
        foreach (int key in new[] { 1, 2, 3, 4, 6, 7 }) config.ClickConfigButton(key);
        Boot.Frame();
        foreach (string b in new[] { "Bgm", "Se", "Vib", "Reticle" })
            Assert.Equal("OFF", Text("PopupConfig/Frame/" + b + "Button/Text"));
        Assert.Equal("ON", Text("PopupConfig/Frame/InvertButton/Text"));
        Assert.Equal("ON", Text("PopupConfig/Frame/BatteryButton/Text"));
        // With sound off both sources are muted, yet PlayBGM still switches the clip, so the music
        // is silent rather than stopped.
        Assert.Equal(0f, audio.AttachBGMSource.volume);
        Assert.Equal(0f, audio.AttachSESource.volume);
        audio.PlayBGM("02");
        audio.PlayBGM("03");
        Boot.Frame();
        Assert.Equal("03", audio.AttachBGMSource.clip.name);
        Assert.Equal(0f, audio.AttachBGMSource.volume);
        // The test expects "16", played with a 1f argument, to be heard after "15": "15" is the
        // last one-shot after one frame, "16" only after a further second.
        audio.PlaySE("16", 1f);
        audio.PlaySE("15");
        Boot.Frame();
        Assert.Equal("15", audio.AttachSESource.lastOneShot.name);
        Boot.Wait(1f);
        Assert.Equal("16", audio.AttachSESource.lastOneShot.name);
        int vibrations = Handheld.vibrateCount;
        MobileController.GetInstance().StartVibration();
        // Vibration is off, so StartVibration does not reach the device counter.
        Assert.Equal(vibrations, Handheld.vibrateCount);
        Assert.True(look.YSensitivity < 0);
        Assert.False(Boot.Shown("CanvasUI/Reticle"));
        Assert.Equal(30, Application.targetFrameRate);

        Boot.Get<Slider>("PopupConfig/Frame/Slider").value = 0.8f;
        // A slider value of 0.8 is stored as config 5 and yields X sensitivity 4 (five times the
        // value) and Y 1.2 (one and a half times), negated because inversion is on.
        Assert.Equal(0.8f, (float)Boot.Player.GetConfigData(5));
        Assert.Equal(4f, look.XSensitivity, 3);
        Assert.Equal(-1.2f, look.YSensitivity, 3);

        Send("PopupConfig", "ClickHowTo");
        // How-to-play opens the tutorial popup over the config, and closing it leaves the config
        // open.
        Send("PopupTutorial", "ClickCloseButton");
        Assert.True(Boot.Shown("PopupConfig"));
    }

    [Fact]
    public void TipsFollowTheTutorialPopupAfterADeathAndGoAfterSixSeconds()
    {
        Boot.Start();
        // One earlier death is recorded before the new game; with it the tips popup follows the
        // tutorial popup, showing one of the tips from the data.
        Boot.Player.SetTotalDeath(1);
        NewGame();
        Assert.Contains(Text("CanvasMainPopup/PopupTips/Text"), ExcelDataController.GetInstance().data.tipsList.Select(t => t.tipsName));
        Boot.Wait(5.5f);
        // Still shown at 5.5 seconds and gone by 6.5, so the tips close after six seconds.
        Assert.True(Boot.Shown("PopupTips"));
        Boot.Wait(1f);
        Assert.False(Boot.Shown("PopupTips"));
    }

    [Fact]
    public void TheFirstMemoryItemBringsTheItemHelpThenTheSaveHelp()
    {
        MainManageController mmc = Play();
        // Memory items are those whose getEvent is 1 or more, across every room; the test needs at
        // least two.
        List<GameObject> memory = mmc.roomObjList.Values.SelectMany(ItemsIn)
            .Where(i => i.GetComponent<ItemObjectView>().itemInfo.getEvent >= 1).ToList();
        Enter(mmc, memory[0].transform.parent.gameObject);
        memory[0].SendMessage("OnMouseDown");
        Boot.Frame();
        // The first memory item opens two help popups in turn, both pausing play; closing the
        // second unpauses.
        Assert.Equal("メモリーアイテムとは", Text("PopupTutorialHelp/Frame/Title"));
        Assert.True(Boot.Player.pauseSts);
        Send("PopupTutorialHelp", "ClickCloseButton");
        Assert.Equal("セーブの重要性", Text("PopupTutorialHelp/Frame/Title"));
        Assert.True(Boot.Player.pauseSts);
        Send("PopupTutorialHelp", "ClickCloseButton");
        Assert.False(Boot.Shown("PopupTutorialHelp"));
        Assert.False(Boot.Player.pauseSts);

        Enter(mmc, memory[1].transform.parent.gameObject);
        memory[1].SendMessage("OnMouseDown");
        Boot.Frame();
        // A second memory item opens no help, so these helps show once.
        Assert.False(Boot.Shown("PopupTutorialHelp"));
    }

    [Fact]
    public void MagatamaIsSpentFreeBeforePaid()
    {
        MainManageController mmc = Play();
        // Six paid magatama plus the one free from the start show as seven.
        Boot.Player.SetMagCount(2, 6);
        Boot.Player.BatterySet(50f);
        Send("CanvasUI", "ClickMagatamaButton");
        Assert.Equal("7", Text("PopupMagatama/Frame/Count"));
        Send("PopupMagatama", "ClickBattery");
        Send("PopupPurchaseBattery", "ClickRecoverBattery");
        // The battery refill takes the free one first: free 1 to 0, paid stays at 6.
        Assert.Equal(0, Boot.Player.GetMagCount(1));
        Assert.Equal(6, Boot.Player.GetMagCount(2));

        Die(mmc);
        Send("PopupGameOver", "ClickContinue");
        Send("PopupContinue", "ClickCommit");
        Assert.Equal(0, Boot.Player.GetMagCount(1));
        // With no free ones left, the continue's five come from the paid ones: 6 to 1.
        Assert.Equal(1, Boot.Player.GetMagCount(2));
        Assert.Equal("1", Text("CanvasUI/MagaButton/Count"));
    }

    [Fact]
    public void MagatamaAndSavesStopAtNinetyNine()
    {
        Play();
        PlayerDataController pd = Boot.Player;
        // Paid 97 plus the free one is 98. Adding 5 free or 2 paid would pass 99, and each is
        // refused whole rather than capped: the total stays 98. Adding 1 reaches 99.
        pd.SetMagCount(2, 97);
        pd.PlusMagCount(1, 5);
        Assert.Equal(98, pd.GetMagCount());
        pd.PlusMagCount(2, 2);
        Assert.Equal(98, pd.GetMagCount());
        pd.PlusMagCount(1, 1);
        Assert.Equal(99, pd.GetMagCount());

        pd.SaveCountSet(98);
        // Saves are capped instead: 98 plus 3 returns 99.
        Assert.Equal(99, pd.SaveCountPlus(3));
        Send("CanvasUI", "ClickMagatamaButton");
        Send("PopupMagatama", "ClickSave");
        // At 99 saves a purchase would change nothing, so the after-count is red and the buy
        // button disabled.
        Assert.Equal("99", Text("PopupPurchaseSave/Frame/SaveAfter/Count"));
        Assert.Equal(Color.red, Boot.Get<Text>("PopupPurchaseSave/Frame/SaveAfter/Count").color);
        Assert.False(Boot.Get<Button>("PopupPurchaseSave/Frame/SaveButton").interactable);
    }

    [Fact]
    public void SavesStartAtThreeAreKeptInTheManualSaveAndNoneLeftSavesNothing()
    {
        // The folder is kept so that the second boot reads back the same saves.
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        NewGame();
        Assert.Equal("3", Text("CanvasUI/Center/SaveButton/Count"));
        // During the tutorial the save button is disabled even with three saves left.
        Assert.False(Boot.Get<Button>("CanvasUI/Center/SaveButton").interactable);
        MainManageController mmc = EndTutorial();
        Assert.True(Boot.Get<Button>("CanvasUI/Center/SaveButton").interactable);

        for (int i = 0; i < 3; i++)
        {
            // Three saves at play times 10, 20 and 30 use up the starting three.
            Boot.Player.playTime = 10 * (i + 1);
            Send("CanvasUI", "ClickSaveButton");
            Send("PopupSave", "ClickSave");
        }
        Assert.Equal(0, Boot.Player.SaveCountGet());
        Boot.Player.playTime = 99;
        Send("CanvasUI", "ClickSaveButton");
        Send("PopupSave", "ClickSave");
        // With none left, saving changes nothing: the count stays 0 and the manual save keeps time
        // 30, not 99.
        Assert.Equal(0, Boot.Player.SaveCountGet());
        Assert.Equal(30, SaveLoadController.GetInstance().GetManualSaveTime());

        // A new boot on the same folder, six seconds for the title, then loading shows the spent
        // count was kept.
        Boot.Start(saves);
        Boot.Wait(6);
        Boot.Get<TitleScreenView>("CanvasOpeningEnding/TitleScreen").ClickLoadGame();
        Boot.Frame();
        Assert.Equal(0, Boot.Player.SaveCountGet());
        Assert.Equal("0", Text("CanvasUI/Center/SaveButton/Count"));
    }
}
