/*
 * Drives the title screen. On Start it pauses play, shows the continue and load buttons only when
 * auto or manual save data exists, and shows ads unless adsSts is set. Every way into the game
 * goes through ClickContents, which fades to black, sets the main scene and starts field music.
 * Continue, restart and load then differ in pause handling, opening scene and save data.
 * TitleRestartConfirmView and TitleLoadConfirmView call back into ClickRestart and ClickLoadGame,
 * and the remaining buttons hand off to share, config, restore, link and achievement handlers.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class TitleScreenView : MonoBehaviour {

	private OpEdManageController _oped;
    private MainManageController _mmc;

    /* つづけからボタン */
    [SerializeField]
    private GameObject _continue;
    /* ロードボタン */
    [SerializeField]
    private GameObject _loadGame;
    /* ユーザーナンバー */
    [SerializeField]
    private GameObject _userId;
    /* 戻すボタン */
    [SerializeField]
    private GameObject _restore;
    /* 黒背景 */
    [SerializeField]
    private GameObject _blackImage;

    // Analytics
    private GoogleAnalyticsV4 _analytics;

    void Start () {
        PlayerDataController.GetInstance().pauseSts = true;
        
		_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
		// The parent object must carry OpEdManageController, because the restart and confirm
		// buttons call its Create methods.
		_oped = transform.parent.gameObject.GetComponent<OpEdManageController>();
        _blackImage = transform.FindChild("BlackImage").gameObject;

        _userId = transform.FindChild("UserId").gameObject;
        _continue = transform.FindChild("ContinueBtn").gameObject;
        _loadGame = transform.FindChild("LoadGameBtn").gameObject;
        _restore = transform.FindChild("RestoreButton").gameObject;

        // つづきからボタン表示設定
        if (SaveLoadController.GetInstance().CheckAutoData()) {
            _continue.SetActive(true);
        } else {
            _continue.SetActive(false);
        }

        // ロードボタン表示設定
        if (SaveLoadController.GetInstance().CheckManualData()) {
            _loadGame.SetActive(true);
        } else {
            _loadGame.SetActive(false);
        }

        //　ユーザーナンバー設定
        _userId.GetComponent<Text>().text = "No: " + PlayerDataController.GetInstance().userId;

        _analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();

        GameObject.Find("CanvasOpeningEnding").gameObject.transform.FindChild("LoadingLayer").gameObject.SetActive(false);
        // The restore button starts hidden on every title screen visit.
        _restore.SetActive(false);

        // 広告ビューを破棄した時は抜ける
        if (!AdfurikunManageController.GetInstance()._au.enabled) {
            if (PlayerDataController.GetInstance().adsSts) {
                return;
            }

            AdfurikunManageController.GetInstance()._au.enabled = true;
        } else {
            if (PlayerDataController.GetInstance().adsSts) {
                return;
            }
            // bannerId: 0
            AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(0);
            AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
        }
    }

    /**
     * 黒背景フェードインアニメーション終了
     */
    public void FinishedAnimationBlackFadeOut() {
        _blackImage.SetActive(false);
    }

    /**
     * つづきからボタン押下
     */
    public void ClickContinue() {
        // Only continue clears pauseSts itself; restart and load do not clear it here.
        PlayerDataController.GetInstance().pauseSts = false;
        ClickContents();
    }

    /**
     * 最初からボタン押下
     */
    public void ClickRestart() {
        // ClickContents runs first, then the opening scene and the game restart; the manual save
        // data is removed last.
        ClickContents();
        _oped.CreateOpeningScene();
        _mmc.StartGameRestart();
        // マニュアルで保管しておしたデータを削除
        SaveLoadController.GetInstance().RemoveManualData();
    }

    /**
     * ロードボタン押下
     */
    public void ClickLoadGame() {
        // ManualLoad runs after StartGameRestart and before InitUserInterface, so the rebuilt UI
        // reflects whatever the load leaves.
        ClickContents();
        // ゲームスタート処理
        _mmc.StartGameRestart();
        // ロード処理
        SaveLoadController.GetInstance().ManualLoad();
        _mmc.canvasUI.GetComponent<UIManageView>().InitUserInterface();
    }

    /**
     * 最初からボタン押下マニュアルデータのある場合 
     */
    public void ClickRestartConfirm() {
        // TitleRestartConfirmView calls ClickRestart when its OK is pressed; the load confirm
        // below leads to ClickLoadGame the same way.
        _oped.CreateConfirmRestart();   
    }

    /**
     * ロードボタン押下マニュアルデータのある場合 
     */
    public void ClickLoadConfirm() {
        _oped.CreateConfirmLoad();
    }

    /**
     * ろーどの時
     */
    public void ClickContents() {
        // This is the shared entry path for continue, restart and load.
        _analytics.LogScreen(new AppViewHitBuilder().SetScreenName("Game"));
        // 広告を非表示
        AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
        Debug.Log("click contents:");
        // 画面暗転
        _blackImage.SetActive(true);
        // Setting flg on this object's Animator starts the transition. Without an Animator on the
        // title screen, anim is null and the next line throws.
        Animator anim = GetComponent<Animator>();
        anim.SetBool("flg", true);
        _mmc.canvasUI.GetComponent<UIManageView>().InitMagCount();
        // The current scene is marked as main before the field music starts.
        PlayerDataController.GetInstance().currentScene = Define.SCENE_MAIN;
        _mmc.StartFieldBgm();
    }

    /**
     * 黒背景フェードアウトアニメーション終了
     */
    public void FinishedAnimationBlackFadeIn() {
        // Destroying the title screen also destroys anything parented under it, such as the config
        // popup from ClickConfig.
        Destroy(this.gameObject);
    }

    /**
     * URLリンクボタン押下
     */
    public void ClickLink() {
        Application.OpenURL("https://portal.example/portal/public/index/?from=panic");
    }

    /**
     * googleレビュー押下
     */
    public void ClickReview() {
        string url = "market://details?id=com.example.app";
        Debug.Log("url:" + url);
        Application.OpenURL(url);
    }

    /**
     * tuitter押下
     */
    public void ClickTwitter() {
        // event log
        _analytics.LogEvent(
               new EventHitBuilder().SetEventCategory("SNS")
               .SetEventAction("Share")
               .SetEventLabel("Twitter-Op")
               .SetEventValue(1));
        // The share event is logged before sharing starts, and the LINE handler below follows the
        // same order.
        SnsManageController.GetInstance().ShareTwitter(SnsManageController.ShareType.TYPE_TITLE);
    }

    /**
     * line押下
     */
    public void ClickLine() {
        // event log
        _analytics.LogEvent(
               new EventHitBuilder().SetEventCategory("SNS")
               .SetEventAction("Share")
               .SetEventLabel("LINE-Op")
               .SetEventValue(1));
        SnsManageController.GetInstance().ShareLine(SnsManageController.ShareType.TYPE_TITLE);
    }

    /**
     * configボタン押下
     */
    public void ClickConfig() {
        PopupMainFactory obj = GameObject.Find("MainManageController").gameObject.GetComponent<PopupMainFactory>();
        GameObject config = obj.CreatePopupConfig();
        // Passing false for worldPositionStays keeps the popup's local layout from the prefab when
        // it is parented under the title screen.
        config.transform.SetParent(this.gameObject.transform, false);
        config.name = "PopupConfig";
        config.GetComponent<PopupConfigView>().InitDisp();
    }

    /**
     * restoreボタン押下
     */
    public void ClickRestore() {
        // Restore here and achievement display below are delegated entirely to their singleton
        // controllers.
        InAppPurchaseController.GetInstance().ClickRestore();
    }

    /**
     * 実績ボタン押下
     */
    public void ClickAchievement() {
        AchieveManageController.GetInstance().ShowAchievementInfo();
    }

}
