/*
 * Tests the title side of the game: the notice screen, the title buttons that depend on which
 * saves exist, new game, continue, load, the config popup, the endings and the debug panel. Facts
 * that need saves start Boot with a fresh folder and write saves through SaveLoadController, then
 * start again on that folder so the next boot reads them. Fades are finished by calling their
 * FinishedAnimationBlackFadeIn handlers directly rather than by waiting for the animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Boot;

public class StartTests
{
    const string TitlePath = "CanvasOpeningEnding/TitleScreen";
    /// <summary>
    /// Scene numbers compared with the player's currentScene.
    /// </summary>
    const int SceneTitle = 1, SceneMain = 3;

    /// <summary>
    /// Found again on every use, so it reads the controller of the scene the latest Boot.Start
    /// built.
    /// </summary>
    static MainManageController Mmc
    {
        get { return Boot.Get<MainManageController>("MainManageController"); }
    }

    [Fact]
    public void BootShowsTheNoticeThenTheTitleWithTheButtonsTheSavesAllow()
    {
        // The notice shows first, and the title replaces it between 4.8 and 5.1 seconds. On a
        // fresh folder the title is paused, with neither Continue nor Load and with user id 0.
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        Assert.True(Boot.Shown("CanvasOpeningEnding/NoticeScreen"));
        Boot.Wait(4.8f);
        Assert.False(Boot.Shown(TitlePath));
        Boot.Wait(0.3f);
        Assert.False(Boot.Shown("CanvasOpeningEnding/NoticeScreen"));
        Assert.True(Boot.Shown(TitlePath));
        Assert.False(Boot.Shown(TitlePath + "/ContinueBtn"));
        Assert.False(Boot.Shown(TitlePath + "/LoadGameBtn"));
        Assert.Equal("No: 0", Text(TitlePath + "/UserId"));
        Assert.Equal(SceneTitle, Boot.Player.currentScene);
        Assert.True(Boot.Player.pauseSts);

        // After an automatic save, the next boot shows Continue and the saved user id 12.
        Boot.Player.userId = 12;
        SaveLoadController.GetInstance().NoDeleteDataSave();
        SaveLoadController.GetInstance().AutoSave();
        Boot.Start(saves);
        Title();
        Assert.True(Boot.Shown(TitlePath + "/ContinueBtn"));
        Assert.False(Boot.Shown(TitlePath + "/LoadGameBtn"));
        Assert.Equal("No: 12", Text(TitlePath + "/UserId"));

        // With only a manual save left, Load shows and Continue is hidden.
        SaveLoadController.GetInstance().ManualSave();
        SaveLoadController.GetInstance().RemoveAutoData();
        Boot.Start(saves);
        Title();
        Assert.False(Boot.Shown(TitlePath + "/ContinueBtn"));
        Assert.True(Boot.Shown(TitlePath + "/LoadGameBtn"));
    }

    [Fact]
    public void NewGameFadesPagesTheOpeningThenShowsTheTutorialAndTheFirstMessage()
    {
        Boot.Start();
        TitleScreenView title = Title();
        // Restart starts the black fade and sets the animator flag, with no banner or tips popup.
        // Finishing the fade hides the title.
        title.ClickRestart();
        Boot.Frame();
        Assert.True(Boot.Shown(TitlePath + "/BlackImage"));
        Assert.True(title.GetComponent<Animator>().GetBool("flg"));
        Assert.False(AdfurikunManageController.GetInstance()._au.bannerShown);
        Assert.False(Boot.Shown("CanvasMainPopup/PopupTips"));
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath));

        // Opening 0 has three pages. After each tap the test waits 1.6 seconds, and the game stays
        // paused with the tutorial popup hidden until every page has passed. After page 1, the
        // opening image is fully transparent.
        List<ExcelGameData.FullScreenInfo> pages = ExcelDataController.GetInstance().GetOpEdListById(0);
        Assert.Equal(3, pages.Count);
        foreach (ExcelGameData.FullScreenInfo page in pages)
        {
            Assert.Equal(page.message, Text("Opening/Message"));
            Assert.True(Boot.Player.pauseSts);
            Assert.False(Boot.Shown("CanvasMainPopup/PopupTutorial"));
            Boot.Get<AnimItweenOpeningText>("Opening/Message").ClickText();
            Boot.Wait(1.6f);
            if (page.page == 1)
            {
                Assert.Equal(0f, Boot.Get<Image>("Opening").color.a);
            }
        }
        // Once the last page is done, play is unpaused in the main scene.
        Assert.False(Boot.Shown("Opening"));
        Assert.False(Boot.Player.pauseSts);
        Assert.Equal(SceneMain, Boot.Player.currentScene);

        // Closing the tutorial popup brings up the first event message.
        Boot.Get<PopupTutorialView>("CanvasMainPopup/PopupTutorial").ClickCloseButton();
        Boot.Frame();
        Assert.False(Boot.Shown("CanvasMainPopup/PopupTutorial"));
        Assert.StartsWith("まずは移動とカメラ操作に慣れましょう", Text("PopupEventMsg"));
    }

    [Fact]
    public void NewGameOverAManualSaveAsksFirstAndThenDropsTheSave()
    {
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        SaveLoadController.GetInstance().ManualSave();
        Boot.Start(saves);
        TitleScreenView title = Title();

        // With a manual save, restart asks first. Closing the question keeps the save and shows no
        // opening.
        title.ClickRestartConfirm();
        Boot.Frame();
        Boot.Get<TitleRestartConfirmView>(TitlePath + "/TitleRestartConfirm").ClickCloseBtn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath + "/TitleRestartConfirm"));
        Assert.False(Boot.Shown("Opening"));
        Assert.True(SaveLoadController.GetInstance().CheckManualData());

        // Committing deletes the manual save and shows the opening even before the title fade is
        // finished.
        title.ClickRestartConfirm();
        Boot.Frame();
        Boot.Get<TitleRestartConfirmView>(TitlePath + "/TitleRestartConfirm").ClickCommit();
        Boot.Frame();
        Assert.True(Boot.Shown("CanvasOpeningEnding/Opening"));
        Assert.False(SaveLoadController.GetInstance().CheckManualData());
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath));
    }

    [Fact]
    public void ContinueResumesTheAutomaticSave()
    {
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        // A saved play time of 130 reads 00:13 after continuing, and 10 seconds later it is 140,
        // or 00:14.
        Boot.Player.tutorialSts = false;
        Boot.Player.playTime = 130;
        SaveLoadController.GetInstance().AutoSave();
        Boot.Start(saves);
        TitleScreenView title = Title();

        title.ClickContinue();
        Boot.Frame();
        Assert.True(title.GetComponent<Animator>().GetBool("flg"));
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath));
        Assert.Equal(SceneMain, Boot.Player.currentScene);
        Assert.Equal("00:13", Text("CanvasUI/Header/TimeText"));
        Boot.Wait(10f);
        Assert.Equal(140, Boot.Player.playTime);
        Assert.Equal("00:14", Text("CanvasUI/Header/TimeText"));
    }

    [Fact]
    public void LoadAsksWithTheSavesTimeThenPlaysFromTheManualSave()
    {
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        // A play time of 700, room 5 and a position are saved manually.
        Boot.Player.tutorialSts = false;
        Boot.Player.playTime = 700;
        Boot.Player.SetCurrentRoom(5);
        Mmc.playerObj.transform.position = new Vector3(-10f, 1f, 5f);
        SaveLoadController.GetInstance().ManualSave();
        Boot.Start(saves);
        TitleScreenView title = Title();

        // The confirm shows the saved time (700 reads 01:10). Closing it loads nothing, so play
        // time stays 0.
        title.ClickLoadConfirm();
        Boot.Frame();
        Assert.Equal("01:10", Text(TitlePath + "/TitleLoadConfirm/Frame/SaveTime"));
        Boot.Get<TitleLoadConfirmView>(TitlePath + "/TitleLoadConfirm").ClickCloseBtn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath + "/TitleLoadConfirm"));
        Assert.Equal(0, Boot.Player.playTime);

        title.ClickLoadConfirm();
        Boot.Frame();
        // After commit and fade, the position comes back with y 2 although it was saved at 1, and
        // the clock runs on from 700 with the tutorial off.
        Boot.Get<TitleLoadConfirmView>(TitlePath + "/TitleLoadConfirm").ClickCommit();
        Boot.Frame();
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Assert.False(Boot.Shown(TitlePath));
        Assert.Equal(new Vector3(-10f, 2f, 5f), Mmc.playerObj.transform.position);
        Assert.Equal("01:10", Text("CanvasUI/Header/TimeText"));
        Boot.Wait(1f);
        Assert.Equal(701, Boot.Player.playTime);
        Assert.False(Boot.Player.tutorialSts);
    }

    [Fact]
    public void TheTitlesConfigLinkAndReview()
    {
        Boot.Start();
        TitleScreenView title = Title();
        // At the title, the back-to-title button is disabled and the control button hidden. Config
        // slot 1, shown on the BGM button, toggles from ON to OFF.
        title.ClickConfig();
        Boot.Frame();
        string config = TitlePath + "/PopupConfig";
        Assert.False(Boot.Get<Button>(config + "/Frame/TopButton").interactable);
        Assert.False(Boot.Shown(config + "/Frame/ControlButton"));
        Assert.Equal("ON", Text(config + "/Frame/BgmButton/Text"));
        Boot.Get<PopupConfigView>(config).ClickConfigButton(1);
        Assert.Equal("OFF", Text(config + "/Frame/BgmButton/Text"));
        Assert.Equal(false, Boot.Player.GetConfigData(1));
        // Closing the popup leaves the title paused.
        Boot.Get<PopupConfigView>(config).ClickCloseButton();
        Boot.Frame();
        Assert.False(Boot.Shown(config));
        Assert.True(Boot.Player.pauseSts);

        // Link and review each open a fixed address, read back from Application.lastOpenedURL.
        title.ClickLink();
        Assert.Equal("https://portal.example/portal/public/index/?from=panic", Application.lastOpenedURL);
        title.ClickReview();
        Assert.Equal("market://details?id=com.example.app", Application.lastOpenedURL);
    }

    [Fact]
    public void TheConfigPopupGoesBackToTheTitleAfterAnAutomaticSave()
    {
        Boot.Start();
        NewGame();
        // In play, the back-to-title button is enabled. Committing starts the config fade, but the
        // automatic save appears only once the fade is finished. Then the popup canvas has no
        // children, the title shows Continue, and the scene is the title.
        Boot.Get<UIManageView>("CanvasUI").ClickConfigButton();
        Boot.Frame();
        PopupConfigView config = Boot.Get<PopupConfigView>("CanvasMainPopup/PopupConfig");
        Assert.True(Boot.Get<Button>("CanvasMainPopup/PopupConfig/Frame/TopButton").interactable);
        config.ClickTitleScreen();
        Boot.Frame();
        Boot.Get<PopupConfirmBackTopView>("CanvasMainPopup/PopupConfirmBackTop").ClickCommit();
        Boot.Frame();
        Assert.False(Boot.Shown("CanvasMainPopup/PopupConfirmBackTop"));
        Assert.True(Boot.Shown("CanvasMainPopup/PopupConfig/BlackImage"));
        Assert.Equal("ConfigBlackFadeIn", config.GetComponent<Animator>().playingState);
        Assert.False(SaveLoadController.GetInstance().CheckAutoData());

        config.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Assert.True(SaveLoadController.GetInstance().CheckAutoData());
        Assert.Equal(0, GameObject.Find("CanvasMainPopup").transform.childCount);
        Assert.True(Boot.Shown(TitlePath + "/ContinueBtn"));
        Assert.Equal(SceneTitle, Boot.Player.currentScene);
    }

    [Fact]
    public void EachEndingIsPagedToTheResultAndBackToTheTitle()
    {
        Boot.Start();
        // Memory-item counts 22, 12 and 5 are paired with endings 1, 2 and 3. They are given as
        // item ids from 4 upward, plus item 1, before each clear.
        foreach (int ed in new[] { 1, 2, 3 })
        {
            NewGame();
            int memoryItems = ed == 1 ? 22 : ed == 2 ? 12 : 5;
            Boot.Player.GetItem(1);
            for (int id = 4; id < 4 + memoryItems; id++) Boot.Player.GetItem(id);
            Boot.Player.SetWalkDist(1234.5f);
            // A manual save is made before the clear, yet after going back to the title neither
            // Load nor Continue shows.
            SaveLoadController.GetInstance().ManualSave();
            Mmc.StartGameClear();

            List<ExcelGameData.FullScreenInfo> pages = ExcelDataController.GetInstance().GetOpEdListById(ed);
            Assert.True(pages.Count >= 4);
            // Each page shows its message, and its image unless the page's image is none. One tap
            // and one frame move to the next page.
            foreach (ExcelGameData.FullScreenInfo page in pages)
            {
                Assert.Equal(page.message, Text("CanvasOpeningEnding/Ending/Message"));
                Assert.Equal(page.image != "none", Boot.Shown("Ending/FullImage"));
                if (page.image != "none") Assert.Equal(page.image, Boot.Get<Image>("Ending/FullImage").sprite.name);
                Boot.Get<AnimItweenEndingText>("Ending/Message").ClickText();
                Boot.Frame();
            }
            // After the last page, the result shows the first page's event name, the memory-item
            // count and the distance with two decimals. For example, 1234.5 reads 1234.50.
            Assert.False(Boot.Shown("Ending"));
            string result = "CanvasOpeningEnding/EndingResult";
            Assert.Equal(pages[0].eventName, Text(result + "/Frame/Title"));
            Assert.Equal(memoryItems.ToString(), Text(result + "/Frame/ItemCount"));
            Assert.Equal("1234.50", Text(result + "/Frame/DistCount"));

            Boot.Get<EndingResultView>(result).ClickTitleScreen();
            Boot.Frame();
            Assert.True(Boot.Shown(result + "/BlackImage"));
            Boot.Get<EndingResultView>(result).FinishedAnimationBlackFadeIn();
            Boot.Frame();
            Assert.False(Boot.Shown(result));
            Assert.True(Boot.Shown(TitlePath));
            Assert.False(Boot.Shown(TitlePath + "/LoadGameBtn"));
            Assert.False(Boot.Shown(TitlePath + "/ContinueBtn"));
        }
    }

    [Fact]
    public void TheDebugPanelsButtonsDoWhatTheirHandlersSay()
    {
        Boot.Start();
        DebugUIView debug = Boot.Get<DebugUIView>("DebugUI");
        Transform panel = GameObject.Find("DebugUI/Panel").transform;
        Title();
        // The arrow button slides the panel to y 0 within 1.1 seconds, and HideAd slides it back
        // to -420 with no banner shown.
        debug.ClickArrowButton();
        Boot.Wait(1.1f);
        Assert.Equal(0f, panel.localPosition.y, 3);
        debug.ClickHideAd();
        Boot.Wait(1.1f);
        Assert.Equal(-420f, panel.localPosition.y, 3);
        Assert.False(AdfurikunManageController.GetInstance()._au.bannerShown);

        NewGame();
        PlayerDataController pd = Boot.Player;
        // ClickTutorialSts ends the tutorial and shows the clock. ChangePlayTime(3) sets 3 × 600 +
        // 1 = 1801, and pause holds that value still.
        debug.ClickTutorialSts();
        Assert.False(pd.tutorialSts);
        Assert.True(Boot.Shown("CanvasUI/Header/TimeText"));
        debug.ChangePlayTime(3);
        Assert.Equal(1801, pd.playTime);
        debug.ClickPauseSts();
        Boot.Wait(3f);
        Assert.Equal(1801, pd.playTime);
        debug.ClickPauseSts();
        Assert.False(pd.pauseSts);

        pd.BatterySet(50f);
        debug.ClickRecoveryBattery();
        Assert.Equal(200f, pd.BatteryGet());
        debug.ClickMutekiSts();
        Assert.True(pd.debugMuteki);
        debug.ChangeTotalDeath(9);
        Assert.Equal(9, pd.GetTotalDeath());
        // ClickMemoryItem22 leaves 20 entries in the memory-item data.
        debug.ClickMemoryItem22();
        Assert.Equal(20, pd.GetHasMemoryItemData().Count);
        debug.ChangeDist(55.5f);
        Assert.Equal(55.5f, pd.GetWalkDist());
        // Save records the current play time as the manual save time, and load restores it after
        // it is overwritten with 5.
        debug.ClickSave();
        Assert.Equal(pd.playTime, SaveLoadController.GetInstance().GetManualSaveTime());
        int saved = pd.playTime;
        pd.playTime = 5;
        debug.ClickLoad();
        Assert.Equal(saved, pd.playTime);

        pd.adsSts = true;
        debug.ClickCancelNoAds();
        Assert.False(pd.adsSts);
        // Resetting achievements returns the one unlocked just before to the revealed state.
        GooglePlayManager gp = SA.Pattern.Singleton<GooglePlayManager>.Instance;
        gp.UnlockAchievementById("a");
        debug.ClickResetAchievement();
        Assert.Equal(GPAchievementState.STATE_REVEALED, gp.Achievements.Find(a => a.Id == "a").State);

        // Cancelling game over removes the enemy and unpauses.
        Mmc.CreateEnemy(1);
        pd.pauseSts = true;
        debug.ClickCancelGameOver();
        Boot.Frame();
        Assert.True(Mmc.enemyObj == null);
        Assert.False(pd.pauseSts);

        // The opening and ending 2 each show their first page message.
        debug.ClickDispOpening();
        Boot.Frame();
        Assert.Equal(ExcelDataController.GetInstance().GetOpEdListById(0)[0].message, Text("Opening/Message"));
        debug.ClickDispEnding(2);
        Assert.Equal(ExcelDataController.GetInstance().GetOpEdListById(2)[0].message, Text("Ending/Message"));
    }
}
