using UnityEngine;

/**
 * チュートリアル確認ポップアップ
 */
public class PopupTutorialView : PopupBaseView {

    // MainManageController
    private MainManageController _mmc;
    // Analytics
    private GoogleAnalyticsV4 _analytics;
    /* ポップアップ表示の有無 */
    private bool _popupDisp;

    void Start() {
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
    }

    /// <summary>
    /// True when the popup is shown again from the config, so the first-play guidance and the tips
    /// are skipped on close.
    /// </summary>
    public void InitDisp(bool popupDisp) {
        _popupDisp = popupDisp;
    }

    /**
     * 画面を閉じるボタン押下
     */
    public override void ClickCloseButton() {

        Destroy(this.gameObject);
        // This logs that the opening has finished, once per close.
        _analytics.LogEvent(
                new EventHitBuilder().SetEventCategory("EVENT")
                .SetEventAction("PROGRESS")
                .SetEventLabel("OPENING_END")
                .SetEventValue(1));

        if (!_popupDisp) {
            // Players who have never died get the movement and red book guidance. Everyone else
            // gets a random tip.
            if (0 == PlayerDataController.GetInstance().GetTotalDeath()) {
                _mmc.canvasUI.GetComponent<UIManageView>().SetDispEvent(Define.MESSAGE_MINI_TUTORIAL);
            } else {
                _mmc.canvasUI.GetComponent<UIManageView>().SetDispTips();
            }
        }
            
    }

}
