/*
 * The popup shows the player's combined magatama count and, on OK, either continues play or hands
 * off to the purchase callback. InitDisp must run before ClickCommit, since it stores the callback
 * and MainManageController. With fewer than CONTINUE_MAG_COUNT magatama, the popup closes itself
 * and calls the purchase callback. Otherwise it clears every popup on its canvas and calls
 * StartContinue.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * コンティニュー確認ポップアップ
 */
public class PopupContinueView : PopupBaseView {

    /* マガタマ所持数 */
    [SerializeField]
    private GameObject _count;
    /* MainManageController */
    private MainManageController _mmc;

    /* callback */
    public MagatamaPurchaseCallBack magatamaPurchaseMethod;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(MagatamaPurchaseCallBack cb) {
        magatamaPurchaseMethod = cb;
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();

        _count = transform.FindChild("Frame/Count").gameObject;
        _count.GetComponent<Text>().text = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH).ToString();
    }

    /**
     * OK
     */
    public void ClickCommit() {
        // マガタマが足りない場合は購入画面へ
        if (Define.CONTINUE_MAG_COUNT > PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH)) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
            // As in PopupSaveView, this popup goes before the next one opens; the game-over popup
            // stays beneath.
            Destroy(this.gameObject);
            // The callback still runs on this frame, since Unity removes the destroyed object only
            // at frame end.
            magatamaPurchaseMethod();
            return;
        }

        // ゲームオーバー関連のポップアップを全て閉じる
        foreach (Transform child in transform.parent) {
            Destroy(child.gameObject);
        }
        // The popups, this one included, are removed only at frame end, so StartContinue runs
        // while they still exist.
        _mmc.StartContinue();
    }

    /**
     * 画面を閉じる（ゲームオーバー画面に戻る）
     */
    public override void ClickCloseButton() {
        // The game-over popup beneath keeps play paused.
        Destroy(this.gameObject);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }

    public delegate void MagatamaPurchaseCallBack();
}
