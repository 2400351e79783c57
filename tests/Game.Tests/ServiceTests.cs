/*
 * Tests the game's online and platform services: account creation and handshake against the local
 * server Boot starts, in-app purchases, ads, share links, achievements, analytics and screen
 * recording. Tests call view methods directly and read back what the platform classes record, such
 * as the last opened address, banner and interstitial state, analytics hits and recording state,
 * or what the game prints to the console. Log and Purchases capture output and purchase results
 * only while their action runs, restoring in finally. CreateAccount must run before anything
 * needing a user id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Kayac.Lobi.SDK;
using Newtonsoft.Json;
using SA.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Store page address appended to every share message, checked in the share tests.
    /// </summary>
    const string Store = "https://studio.example/panic/hp/store.php";

    static TitleScreenView Title(string saves = null)
    {
        // Boot.Start with the given folder (a fresh one when null), then five seconds until the
        // title shows.
        Boot.Start(saves);
        return Boot.Title();
    }

    static UIManageView Play()
    {
        TitleScreenView title = Title();
        // The fade-end handler is called at once instead of waiting for the animation; the extra
        // frame lets play start.
        title.ClickContinue();
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        return Boot.Get<UIManageView>("CanvasUI");
    }

    static PopupPurchaseMagatamaView Shop(UIManageView ui)
    {
        ui.ClickMagatamaButton();
        Boot.Get<PopupMagatamaView>("PopupMagatama").ClickMagatama();
        Boot.Frame();
        return Boot.Get<PopupPurchaseMagatamaView>("PopupPurchaseMagatama");
    }

    static PurchaseMagatamaView Item(int i)
    {
        return Boot.Get<PurchaseMagatamaView>("PopupPurchaseMagatama/Frame/Item" + i);
    }

    // The first shop tap with no account makes one on the server.
    static void CreateAccount(UIManageView ui)
    {
        // With userId 0, the first buy tap creates the account on the server instead of starting a
        // purchase, as the first test checks.
        Shop(ui);
        Item(1).ClickBuyItem();
        Boot.Frame();
        Boot.Get<PopupPurchaseMagatamaView>("PopupPurchaseMagatama").ClickCloseButton();
        Boot.Frame();
    }

    // What the game prints while the action runs.
    static string Log(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        // Console.Out is process-wide; the finally puts the old writer back even when the action
        // throws.
        Console.SetOut(log);
        try {
            action();
        } finally {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    // The store's answers to purchases, while the action runs.
    static List<BillingResult> Purchases(Action action)
    {
        List<BillingResult> results = new List<BillingResult>();
        Action<BillingResult> listen = r => results.Add(r);
        // Unsubscribed in finally because the event is static and would keep collecting results in
        // later tests.
        AndroidInAppPurchaseManager.ActionProductPurchased += listen;
        try {
            action();
        } finally {
            AndroidInAppPurchaseManager.ActionProductPurchased -= listen;
        }
        return results;
    }

    static void BackToTitleFromConfig(UIManageView ui)
    {
        ui.ClickConfigButton();
        Boot.Frame();
        // Config, back to title, confirm, then the fade's end called directly so the title shows
        // within one frame.
        Boot.Get<PopupConfigView>("PopupConfig").ClickTitleScreen();
        Boot.Get<PopupConfirmBackTopView>("PopupConfirmBackTop").ClickCommit();
        Boot.Get<PopupConfigView>("PopupConfig").FinishedAnimationBlackFadeIn();
        Boot.Frame();
    }

    static AdfurikunUtility Ads
    {
        get { return AdfurikunManageController.GetInstance()._au; }
    }

    static List<string> Unlocked()
    {
        // Ids of every unlocked achievement, in the manager's order; the tests compare them as
        // ordered lists.
        return Singleton<GooglePlayManager>.Instance.Achievements
            .Where(a => a.State == GPAchievementState.STATE_UNLOCKED).Select(a => a.Id).ToList();
    }

    static string Magatama()
    {
        return Boot.Text("CanvasUI/MagaButton/Count");
    }

    [Fact]
    public void TheFirstShopTapCreatesAnAccountAndTheTitleShowsItsNumber()
    {
        string saves = Boot.NewSaveFolder();
        Title(saves).ClickContinue();
        UIManageView ui = Boot.Get<UIManageView>("CanvasUI");
        Shop(ui);
        // No account yet, so userId is still 0 before the tap.
        Assert.Equal(0, Boot.Player.userId);

        List<BillingResult> bought = Purchases(() => { Item(1).ClickBuyItem(); Boot.Frame(); });

        // The tap produced no purchase result but an account with a positive id and a login hash;
        // a reboot on the same folder shows that id on the title.
        Assert.Empty(bought);
        int id = Boot.Player.userId;
        Assert.True(id > 0);
        Assert.False(string.IsNullOrEmpty(Boot.Player.loginHash));
        Title(saves);
        Assert.Equal("No: " + id, Boot.Get<Text>("CanvasOpeningEnding/TitleScreen/UserId").text);
    }

    [Fact]
    public void AShopTapWithAnAccountIsAnsweredUnpaidAndGrantsNothing()
    {
        UIManageView ui = Play();
        CreateAccount(ui);
        Shop(ui);

        List<BillingResult> bought = Purchases(() => { Item(2).ClickBuyItem(); Boot.Frame(); });

        // With an account, the tap reaches the store, which answers once, unpaid, for the second
        // item's SKU; a second later nothing has been granted.
        Assert.Single(bought);
        Assert.False(bought[0].IsSuccess);
        Assert.Equal("panic_magatama_2", bought[0].Purchase.SKU);
        Boot.Wait(1);
        Assert.Equal(0, Boot.Player.GetMagCount(0));
        Assert.False(Boot.Player.adsSts);
        Boot.Get<PopupPurchaseMagatamaView>("PopupPurchaseMagatama").ClickCloseButton();
        Assert.Equal("0", Magatama());
    }

    [Fact]
    public void RestoreFindsNothingToRestore()
    {
        TitleScreenView title = Title();
        // Cleared first so that any message the restore shows would be seen.
        AndroidMessage.lastTitle = null;

        title.ClickRestore();
        Boot.Wait(0.5f);

        Assert.Null(AndroidMessage.lastTitle);
        Assert.False(Boot.Player.adsSts);
        // Nothing is owned, so no message appears and ads stay on.
        Assert.True(Ads.bannerShown);
    }

    [Fact]
    public void TheDebugPanelCancelsTheNoAdsPurchase()
    {
        // The owned item is put in the store inventory before boot; the finally removes it because
        // the inventory outlives this test.
        AndroidInAppPurchaseManager.Client.Inventory.AddPurchase("panic_no_ads");
        try {
            // the owned ad removal is restored when the store answers at boot
            TitleScreenView title = Title();
            // The answer at boot restores the ad removal, shows the restore message and hides the
            // banner.
            Assert.Equal("復元成功", AndroidMessage.lastTitle);
            Assert.True(Boot.Player.adsSts);
            Assert.False(Ads.bannerShown);

            Boot.Get<DebugUIView>("DebugUI").ClickCancelNoAds();

            Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("panic_no_ads"));
            Assert.False(Boot.Player.adsSts);
            title.ClickContinue();
            title.FinishedAnimationBlackFadeIn();
            Boot.Frame();
            // Once cancelled, the banner comes back on the next return to the title.
            BackToTitleFromConfig(Boot.Get<UIManageView>("CanvasUI"));
            Assert.True(Ads.bannerShown);
        } finally {
            AndroidInAppPurchaseManager.Client.Inventory.RemovePurchase("panic_no_ads");
        }
    }

    [Fact]
    public void APaidMagatamaSpentIsToldToTheServer()
    {
        UIManageView ui = Play();
        CreateAccount(ui);
        // Three paid magatama and a half battery, so the refill spends a paid one.
        Boot.Player.SetMagCount(2, 3);
        Boot.Player.BatterySet(100f);
        ui.ClickMagatamaButton();
        Boot.Get<PopupMagatamaView>("PopupMagatama").ClickBattery();
        Boot.Frame();

        string log = Log(() => { Boot.Get<PopupPurchaseBatteryView>("PopupPurchaseBattery").ClickRecoverBattery(); Boot.Frame(); });

        Assert.Equal(2, Boot.Player.GetMagCount(2));
        // The spend is sent to the server, whose reply of 2 is printed; the later handshake also
        // reports 2, so the server kept the count.
        Assert.Contains("web user/magatama : {\"status\":\"OK\",\"magatama\":2}", log);
        log = Log(() => { WebManageController.GetInstance().RetryHandShake(); Boot.Frame(); });
        Assert.Contains("\"magatama\":2", log);
    }

    [Fact]
    public void TheMovieGivesOneFreeMagatamaAndLocksTheButtonUntilItsRecovery()
    {
        UIManageView ui = Play();
        Button movie = Boot.Get<Button>("CanvasUI/MovieButton");

        ui.ClickMovieButton();

        // The block layer and pause last while the movie plays, one frame here, then the free
        // magatama is granted.
        Assert.True(Boot.Shown("CanvasOpeningEnding/BlockLayer"));
        Assert.True(Boot.Player.pauseSts);
        Boot.Frame();
        Assert.False(Boot.Shown("CanvasOpeningEnding/BlockLayer"));
        Assert.False(Boot.Player.pauseSts);
        Assert.Equal(1, Boot.Player.GetMagCount(1));
        Assert.Equal("1", Magatama());
        Assert.False(movie.interactable);
        Boot.Wait(5);
        // The button stays locked for five seconds and more; setting the recovery time 600 seconds
        // in the past unlocks it on the next frame and shows the recovery message.
        Assert.False(movie.interactable);

        Boot.Player.movieRecovTime = DateTime.Now.AddSeconds(-600);
        Boot.Frame();
        Assert.True(movie.interactable);
        Assert.True(Boot.Shown("CanvasUI/RecoverMsg"));
    }

    [Fact]
    public void TheTitleShowsTheBannerAndInterstitialUnlessAdsWereRemoved()
    {
        TitleScreenView title = Title();
        Assert.True(Ads.bannerShown);
        // Booting to the title shows the banner and one interstitial.
        Assert.Equal(1, Ads.interstitialCount);

        title.ClickContinue();
        Assert.False(Ads.bannerShown);
        title.FinishedAnimationBlackFadeIn();
        // Ads are marked removed during play, so the return to the title shows neither banner nor
        // another interstitial.
        Boot.Player.adsSts = true;
        BackToTitleFromConfig(Boot.Get<UIManageView>("CanvasUI"));

        Assert.True(Boot.Shown("CanvasOpeningEnding/TitleScreen"));
        Assert.False(Ads.bannerShown);
        Assert.Equal(1, Ads.interstitialCount);
    }

    [Fact]
    public void TheInterstitialShowsWhenTheAppComesBackToPlay()
    {
        TitleScreenView title = Title();
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        // Resuming on the title does not show an interstitial; in play it shows on resume, not on
        // pause, and not at all once ads are removed.
        Assert.Equal(1, Ads.interstitialCount);

        title.ClickContinue();
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Engine.ApplicationPause(true);
        Assert.Equal(1, Ads.interstitialCount);
        Engine.ApplicationPause(false);
        Assert.Equal(2, Ads.interstitialCount);

        Boot.Player.adsSts = true;
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.Equal(2, Ads.interstitialCount);
    }

    [Fact]
    public void SharingFromTheTitleOpensTheAddressWithTheMessage()
    {
        TitleScreenView title = Title();

        title.ClickTwitter();
        string url = Application.lastOpenedURL;
        Assert.StartsWith("https://twitter.com/intent/tweet?text=", url);
        // The share text is escaped as a whole, message and store address together.
        Assert.Contains(Uri.EscapeDataString("夜の船から脱出するホラーゲームを遊んでいます\n" + Store), url);

        title.ClickLine();
        Assert.StartsWith("http://line.me/R/msg/text/?", Application.lastOpenedURL);
        // The LINE address ends with the same escaped text the Twitter address carries after its
        // first '='.
        Assert.EndsWith(url.Substring(url.IndexOf('=') + 1), Application.lastOpenedURL);
    }

    [Fact]
    public void SharingFromTheResultScreenCarriesTheItemCountAndDistance()
    {
        Play();
        // Two items held and a distance of 1234.5, which the message shows with two decimals as
        // "1234.50m".
        Boot.Player.GetItem(4);
        Boot.Player.GetItem(5);
        Boot.Get<DebugUIView>("DebugUI").ChangeDist(1234.5f);
        Boot.Get<DebugUIView>("DebugUI").ClickDispEnding(2);
        Boot.Frame();
        // Each click pages the ending text until the ending object is hidden and the result screen
        // shows.
        while (Boot.Shown("CanvasOpeningEnding/Ending")) {
            Boot.Get<AnimItweenEndingText>("CanvasOpeningEnding/Ending/Message").ClickText();
            Boot.Frame();
        }
        EndingResultView result = Boot.Get<EndingResultView>("CanvasOpeningEnding/EndingResult");
        Assert.Equal("2", Boot.Get<Text>("EndingResult/Frame/ItemCount").text);

        result.ClickTwitter();
        string message = "夜の船から脱出した！ 思い出のアイテム 2個 / 移動距離 1234.50m\n" + Store;
        Assert.Equal("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(message), Application.lastOpenedURL);
        result.ClickLine();
        Assert.Equal("http://line.me/R/msg/text/?" + Uri.EscapeDataString(message), Application.lastOpenedURL);
    }

    [Fact]
    public void The10th30thAnd50thDeathsUnlockTheirAchievements()
    {
        Play();
        MainManageController mmc = Boot.Get<MainManageController>("MainManageController");
        DebugUIView debug = Boot.Get<DebugUIView>("DebugUI");
        var expected = new List<string>();
        foreach (int deaths in new[] { 8, 9, 10, 29, 49 }) {
            // StartGameOver adds one death: from 9, 29 and 49 the totals 10, 30 and 50 unlock
            // achievements 8, 9 and 10, while 9 and 11 unlock none.
            debug.ChangeTotalDeath(deaths);
            mmc.StartGameOver();
            Boot.Frame();
            if (deaths == 9) expected.Add("ACHIEVEMENT_ID_8");
            if (deaths == 29) expected.Add("ACHIEVEMENT_ID_9");
            if (deaths == 49) expected.Add("ACHIEVEMENT_ID_10");
            Assert.Equal(deaths + 1, Boot.Player.GetTotalDeath());
            Assert.Equal(expected, Unlocked());
        }
    }

    [Fact]
    public void EachEndingAndTheResultDistanceUnlockTheirAchievements()
    {
        Play();
        OpEdManageController oped = Boot.Get<OpEdManageController>("CanvasOpeningEnding");
        // Each case unlocks only what is new: ending 1 at 1500 gives 1 and 4, 3499 does not reach
        // 6 but 3500 does, 5000 gives 7. Except drops ids already expected, since ending 1
        // repeats.
        var cases = new[] {
            (ed: 1, dist: 1500f, got: new[] { 1, 4 }),
            (ed: 2, dist: 1500.5f, got: new[] { 2 }),
            (ed: 3, dist: 3499f, got: new[] { 3 }),
            (ed: 1, dist: 3500f, got: new[] { 6 }),
            (ed: 1, dist: 5000f, got: new[] { 7 }),
        };
        var expected = new List<string>();
        foreach (var c in cases) {
            Boot.Player.SetWalkDist(c.dist);
            oped.CreateResultScene(c.ed, "end");
            Boot.Frame();
            expected.AddRange(c.got.Select(n => "ACHIEVEMENT_ID_" + n).Except(expected));
            Assert.Equal(expected, Unlocked());
        }
    }

    [Fact]
    public void TheAchievementListShowsWhatIsUnlockedAndTheDebugPanelResetsIt()
    {
        TitleScreenView title = Title();
        AchieveManageController.GetInstance().SubmitAchievement(2);

        // The list printed on the title shows each achievement with its state.
        Assert.Contains("ACHIEVEMENT_ID_2 STATE_UNLOCKED", Log(title.ClickAchievement));

        Boot.Get<DebugUIView>("DebugUI").ClickResetAchievement();
        Assert.Empty(Unlocked());
        // After the reset nothing is unlocked, and achievement 2 is listed as revealed.
        Assert.Contains("ACHIEVEMENT_ID_2 STATE_REVEALED", Log(title.ClickAchievement));
    }

    [Fact]
    public void AnalyticsKeepTheHitsWhereTheCodeLogsThem()
    {
        TitleScreenView title = Title();
        GoogleAnalyticsV4 analytics = Boot.Get<GoogleAnalyticsV4>("GAv4");
        title.ClickTwitter();
        title.ClickLine();
        title.ClickContinue();
        title.FinishedAnimationBlackFadeIn();
        Boot.Frame();
        Boot.Get<UIManageView>("CanvasUI").ClickSkipTutorialText();
        Boot.Frame();
        AchieveManageController.GetInstance().SubmitAchievement(3);

        Assert.Equal(new[] { "Twitter-Op", "LINE-Op", "Game", "GET_SPOTLIGHT", "TUTORIAL_END", "panic_3" },
            analytics.hits.Select(h => h is EventHitBuilder e ? e.GetEventLabel() : ((AppViewHitBuilder)h).GetScreenName()));
    }

    [Fact]
    public void GoingBackToTheTitleRetriesTheHandshake()
    {
        UIManageView ui = Play();
        CreateAccount(ui);

        string log = Log(() => BackToTitleFromConfig(ui));

        Assert.True(Boot.Shown("CanvasOpeningEnding/TitleScreen"));
        // The return to the title prints the server's handshake reply for the new account: no
        // magatama, ads on.
        Assert.Contains("web user/handshake : {\"status\":\"OK\",\"magatama\":0,\"ads\":false}", log);
    }

    [Fact]
    public void RecordingStartsStopsWithThePostDialogAndStopsInTheBackground()
    {
        UIManageView ui = Play();
        ui.ClickSkipTutorialText();
        Image rec = Boot.Get<Image>("CanvasUI/RecButton");
        // Cleared so that only a post dialog opened by this test is seen.
        LobiRecBridge.lastPostTitle = null;

        ui.ClickRecoding();
        Assert.True(LobiRecBridge.isCapturing);
        Assert.Equal("game_rec_stop", rec.sprite.name);
        ui.ClickRecoding();
        // Stopping by hand shows the post dialog; a stop caused by the app pausing resets the
        // button but opens no dialog.
        Assert.False(LobiRecBridge.isCapturing);
        Assert.Equal("game_rec_start", rec.sprite.name);
        Assert.NotNull(LobiRecBridge.lastPostTitle);

        LobiRecBridge.lastPostTitle = null;
        ui.ClickRecoding();
        Engine.ApplicationPause(true);
        Assert.False(LobiRecBridge.isCapturing);
        Assert.Equal("game_rec_start", rec.sprite.name);
        Assert.Null(LobiRecBridge.lastPostTitle);
        Engine.ApplicationPause(false);
        ui.ClickRecoding();
        Assert.True(LobiRecBridge.isCapturing);
        // Ends the capture started after the resume.
        ui.ClickRecoding();
    }

    [Fact]
    public void TheRecordButtonShowsOnlyOutsideTheTutorial()
    {
        UIManageView ui = Play();
        Assert.True(Boot.Player.tutorialSts);
        // Play continues with a fresh folder, so the tutorial is on and the record button hidden
        // until it is skipped.
        Assert.False(Boot.Shown("CanvasUI/RecButton"));

        ui.ClickSkipTutorialText();
        Boot.Frame();
        Assert.True(Boot.Shown("CanvasUI/RecButton"));

        BackToTitleFromConfig(ui);
        Boot.Get<TitleScreenView>("CanvasOpeningEnding/TitleScreen").ClickRestart();
        // Restarting from the title puts the tutorial back and hides the button again.
        Assert.False(Boot.Shown("CanvasUI/RecButton"));
    }

    [Fact]
    public void TheServersAnswerOverridesTheLocalMagatamaAndAds()
    {
        UIManageView ui = Play();
        InAppPurchaseController iap = InAppPurchaseController.GetInstance();
        Boot.Player.SetMagCount(2, 10);

        // An OK answer sets the paid count to the server's 12 rather than adding the plus of 5 to
        // the local 10, and applies the ads flag.
        iap.CreateAppPurchaseDataSuccess(Answer("{\"status\":\"OK\",\"item_type\":\"magatama\",\"plus\":5,\"magatama\":12,\"ads\":true}"));
        Assert.Equal(12, Boot.Player.GetMagCount(2));
        Assert.True(Boot.Player.adsSts);
        Assert.Equal("12", Magatama());

        // An NG answer changes neither count nor ads.
        iap.CreateAppPurchaseDataSuccess(Answer("{\"status\":\"NG\",\"magatama\":40,\"ads\":false}"));
        Assert.Equal(12, Boot.Player.GetMagCount(2));
        Assert.True(Boot.Player.adsSts);

        Boot.Player.adsSts = false;
        Shop(ui);
        AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
        // An ads answer hides the banner shown just before and marks the ad removal item sold out
        // in the open shop.
        iap.CreateAppPurchaseDataSuccess(Answer("{\"status\":\"OK\",\"item_type\":\"ads\",\"magatama\":12,\"ads\":true}"));
        Assert.True(Boot.Player.adsSts);
        Assert.False(Ads.bannerShown);
        Assert.False(Item(4).GetComponent<Button>().interactable);
        Assert.True(Boot.Get<Text>("PopupPurchaseMagatama/Frame/Item4/Soldout").enabled);

        // The server's values win even when lower: paid 12 becomes 3, ads go back on.
        iap.CreateAppPurchaseDataSuccess(Answer("{\"status\":\"OK\",\"item_type\":\"magatama\",\"plus\":1,\"magatama\":3,\"ads\":false}"));
        Assert.Equal(3, Boot.Player.GetMagCount(2));
        Assert.False(Boot.Player.adsSts);
    }

    [Fact]
    public void APendingPurchaseBlocksAnotherUntilTheServerAnswers()
    {
        UIManageView ui = Play();
        CreateAccount(ui);
        InAppPurchaseController iap = InAppPurchaseController.GetInstance();
        // The private handler is invoked directly to deliver a paid result for the first magatama
        // item.
        MethodInfo purchased = typeof(InAppPurchaseController).GetMethod("OnProductPurchased", BindingFlags.Instance | BindingFlags.NonPublic);
        Action paid = () => purchased.Invoke(iap, new object[] {
            new BillingResult(BillingResult.OK, "paid", new GooglePurchaseTemplate { SKU = "panic_magatama_1" }) });

        string log = Log(() => {
            paid();
            Assert.Empty(Purchases(() => iap.PurchaseItem("panic_magatama_2")));
            paid();
            Boot.Frame();
        });

        // Only the first paid result sends its receipt; while that check is pending, the second is
        // ignored and PurchaseItem returns nothing.
        Assert.Single(log.Split("web purchase/google").Skip(1));
        Assert.Contains("receipt not verified", log);
        Assert.Equal(0, Boot.Player.GetMagCount(2));
        // The server rejects the receipt and grants nothing, and afterwards purchases go through
        // again.
        Assert.Single(Purchases(() => iap.PurchaseItem("panic_magatama_2")));
    }

    static System.Collections.IDictionary Answer(string json)
    {
        // Json.NET fills the object values with longs for whole numbers and bools for true and
        // false.
        return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
    }
}
