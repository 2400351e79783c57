/*
 * Confirmation popup that refills the battery in exchange for magatama. Start pauses play, and
 * InitDisp must run next: it finds the child UI objects, caches the magatama count and battery
 * level from PlayerDataController, shows the before and after values, and turns the button off
 * when the player cannot pay or the battery is already full. ClickRecoverBattery closes the popup
 * and, if those cached values still allow it, refills the battery, subtracts the cost and
 * refreshes the battery slider and magatama count on UIManageView. ClickCloseButton destroys the
 * popup and ends the pause.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * バッテリー購入確認ポップアップ
 */
public class PopupPurchaseBatteryView : PopupBaseView {

    /* バッテリー回復ボタン */
    [SerializeField]
    private GameObject _batteryBtn;
    /* マガタマ（現在） */
    [SerializeField]
    private GameObject _beforeMag;
    /* マガタマ（使用後） */
    [SerializeField]
    private GameObject _afterMag;
    /* バッテリー（現在） */
    [SerializeField]
    private GameObject _beforeBattery;
    /* バッテリー（回復後） */
    [SerializeField]
    private GameObject _afterBattery;
    /* 足りないメッセージ */
    [SerializeField]
    private GameObject _notEnough;

    /* マガタマの所持数 */
    private int _bMagCount;
    /* マガタマ使用後の所持数 */
    private int _aMagCount;
    /* バッテリー残量 */
    private float _bBattery;
    /* UIMananageView */
    private UIManageView _umView;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * ポップアップ初期化
     */
    public void InitDisp() {
        // GameObject.Find returns null when no active object has this name, and the chained member
        // access then throws.
        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
        // The inspector values of the serialized fields are replaced by these lookups, so the
        // children must sit at these paths under Frame.
        _batteryBtn = transform.FindChild("Frame/BatteryButton").gameObject;
        _beforeMag = transform.FindChild("Frame/MagatamaBefore").gameObject;
        _afterMag = transform.FindChild("Frame/MagatamaAfter").gameObject;
        _beforeBattery = transform.FindChild("Frame/BatteryBefore").gameObject;
        _afterBattery = transform.FindChild("Frame/BatteryAfter").gameObject;
        _notEnough = transform.FindChild("Frame/NotEnough").gameObject;

        // PURCHASE_MAG_BATTERY magatama fill the battery up to BATTERY_MAX.
        _bMagCount = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH);
        // This can go negative, which marks a shortfall: with 2 owned and a cost of 3 it is -1.
        _aMagCount = _bMagCount - Define.PURCHASE_MAG_BATTERY;
        _beforeMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _bMagCount.ToString();

        _bBattery = PlayerDataController.GetInstance().BatteryGet();
        // F0 rounds to a whole number, so a level of 37.6 shows as 38.
        _beforeBattery.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _bBattery.ToString("F0");

        // マガタマが足りない場合
        if (0 > _aMagCount) {
            // A shortfall shows 0 in red instead of the negative count.
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = 0.ToString();
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.red;
            _notEnough.SetActive(true);
            _batteryBtn.GetComponent<Button>().interactable = false;
        } else {
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _aMagCount.ToString();
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.white;
            _notEnough.SetActive(false);
            _batteryBtn.GetComponent<Button>().interactable = true;
        }

        // バッテリーが満タンの場合
        _afterBattery.transform.FindChild("Count").gameObject.GetComponent<Text>().text = Define.BATTERY_MAX.ToString("F0");
        // This runs after the magatama check and can only turn the button off, never back on, so
        // either refusal leaves it off.
        if (Define.BATTERY_MAX <= _bBattery) {
            _afterBattery.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.red;
            _batteryBtn.GetComponent<Button>().interactable = false;
        } else {
            _afterBattery.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.white;
        }
    }

    /**
     * バッテリー回復ボタン
     */
    public void ClickRecoverBattery() {
        // Unity's Destroy takes effect at the end of the frame, so the rest of this method still
        // runs after the popup is closed.
        ClickCloseButton();
        // Both refusals of InitDisp are checked again, so a press that bypasses the button state
        // buys nothing.
        if (0 > _aMagCount || Define.BATTERY_MAX <= _bBattery) {
            return;
        }

        // Adds the whole BATTERY_MAX rather than only the missing amount.
        PlayerDataController.GetInstance().BatteryPlus(Define.BATTERY_MAX);
        _umView.InitBatterySlider();
        // Each change is followed by a refresh of its own display on UIManageView.
        PlayerDataController.GetInstance().SubMagCount(Define.PURCHASE_MAG_BATTERY);
        _umView.InitMagCount();
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
