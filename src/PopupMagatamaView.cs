/*
 * The popup shows the combined magatama count and offers three buttons. Each button closes the
 * popup and hands control to one stored callback: magatama, save or battery purchase. InitDisp
 * must run first, since it stores the callbacks and fills the count. Only the close button clears
 * the pause that Start sets; the purchase buttons leave it on for the next popup.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * マガタマポップアップ
 */
public class PopupMagatamaView : PopupBaseView {

    /* マガタマ所持数 */
    [SerializeField]
    private GameObject _count;

    /* callbacks */
    public MagatamaPurchaseCallBack magatamaPurchaseMethod;
    public SavePurchaseCallBack savePurchaseMethod;
    public BatteryPurchaseCallBack batteryPurchaseMethod;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(MagatamaPurchaseCallBack cb, SavePurchaseCallBack cb2, BatteryPurchaseCallBack cb3) {
        magatamaPurchaseMethod = cb;
        savePurchaseMethod = cb2;
        batteryPurchaseMethod = cb3;

        _count = transform.FindChild("Frame/Count").gameObject;
        _count.GetComponent<Text>().text = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH).ToString();
    }

    /**
     * マガタマ購入画面を表示
     */
    public void ClickMagatama() {
        // As in PopupSaveView: this popup goes first and the pause is left on for the popup
        // that the callback opens, whose close releases it.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        Destroy(this.gameObject);
        magatamaPurchaseMethod();
    }

    /**
     * セーブ購入画面を表示
     */
    public void ClickSave() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        Destroy(this.gameObject);
        // As in ClickMagatama, Destroy only marks the popup for removal at frame end, so the
        // callback still runs.
        savePurchaseMethod();
    }

    /**
     * バッテリー購入画面を表示
     */
    public void ClickBattery() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        Destroy(this.gameObject);
        batteryPurchaseMethod();
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        Destroy(this.gameObject);
        // Closing resumes play directly, because no further popup opens from here.
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }

    public delegate void MagatamaPurchaseCallBack();
    public delegate void SavePurchaseCallBack();
    public delegate void BatteryPurchaseCallBack();
}
