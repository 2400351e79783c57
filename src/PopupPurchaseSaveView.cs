/*
 * Sells one extra save for magatama. InitDisp reads the current magatama and save counts from
 * PlayerDataController, shows before and after values, and disables the save button when either
 * after value is out of range. It keeps the after values in fields for ClickRecoverSave and caches
 * the UIManageView that ClickRecoverSave refreshes. InitDisp must therefore run before any click.
 * ClickRecoverSave and ClickCloseButton both destroy the popup and clear pauseSts.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * セーブ購入確認ポップアップ
 */
public class PopupPurchaseSaveView : PopupBaseView {

    /* セーブボタン */
    [SerializeField]
    private GameObject _saveBtn;
    /* マガタマ（現在） */
    [SerializeField]
    private GameObject _beforeMag;
    /* マガタマ（使用後） */
    [SerializeField]
    private GameObject _afterMag;
    /* セーブ回数（現在） */
    [SerializeField]
    private GameObject _beforeSave;
    /* セーブ回数（セーブ後） */
    [SerializeField]
    private GameObject _afterSave;
    /* 足りないメッセージ */
    [SerializeField]
    private GameObject _notEnough;

    /* マガタマの所持数 */
    private int _bMagCount;
    /* マガタマ使用後の所持数 */
    private int _aMagCount;
    /* セーブ回数所持数 */
    private int _bSaveCount;
    /* セーブ回数使用時所持数 */
    private int _aSaveCount;
    /* UIMananageView */
    private UIManageView _umView;

    protected override void Awake() {
        base.Awake();
    }
    /**
     * ポップアップ初期化
     */
    public void InitDisp() {
        // GameObject.Find returns null when no CanvasUI object exists, and this line then throws.
        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
        _saveBtn = transform.FindChild("Frame/SaveButton").gameObject;
        _beforeMag = transform.FindChild("Frame/MagatamaBefore").gameObject;
        _afterMag = transform.FindChild("Frame/MagatamaAfter").gameObject;
        _beforeSave = transform.FindChild("Frame/SaveBefore").gameObject;
        _afterSave = transform.FindChild("Frame/SaveAfter").gameObject;
        _notEnough = transform.FindChild("Frame/NotEnough").gameObject;

        _bMagCount = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH);
        // The preview assumes a cost of two. With 5 held the after value is 3; with 1 held it is
        // -1, which takes the shortfall branch below.
        _aMagCount = _bMagCount - 2;
        _beforeMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _bMagCount.ToString();

        _bSaveCount = PlayerDataController.GetInstance().SaveCountGet();
        // One save is added per purchase, so 3 saves previews as 4.
        _aSaveCount = _bSaveCount + 1;
        _beforeSave.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _bSaveCount.ToString();

        // マガタマが足りない場合
        if (0 > _aMagCount) {
            // On a shortfall, the after value is clamped to 0 and drawn in red, and the button is
            // disabled so the purchase cannot start.
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = 0.ToString();
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.red;
            _notEnough.SetActive(true);
            _saveBtn.GetComponent<Button>().interactable = false;
        } else {
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _aMagCount.ToString();
            _afterMag.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.white;
            _notEnough.SetActive(false);
            _saveBtn.GetComponent<Button>().interactable = true;
        }

        //　セーブ回数が満タンの場合
        if (Define.MAX_SAVE_COUNT < _aSaveCount) {
            // This check runs after the magatama check and has no re-enable branch, so a full save
            // count keeps the button disabled even when magatama suffice. The display is capped at
            // MAX_SAVE_COUNT in red.
            _afterSave.transform.FindChild("Count").gameObject.GetComponent<Text>().text = Define.MAX_SAVE_COUNT.ToString();
            _afterSave.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.red;
            _saveBtn.GetComponent<Button>().interactable = false;
        } else {
            _afterSave.transform.FindChild("Count").gameObject.GetComponent<Text>().text = _aSaveCount.ToString();
            _afterSave.transform.FindChild("Count").gameObject.GetComponent<Text>().color = Color.white;
        }
    }

    /**
     * セーブ回復ボタン
     */
    public void ClickRecoverSave() {
        // Unity defers Destroy to the end of the frame, so the rest of this method still runs
        // after the close.
        ClickCloseButton();
        // Only the magatama shortfall computed in InitDisp is checked again here. The save-count
        // ceiling is enforced only by the button state set in InitDisp.
        if (0 > _aMagCount) {
            return;
        }

        // Each count change is followed by a refresh of its HUD display through the UIManageView
        // cached in InitDisp.
        PlayerDataController.GetInstance().SaveCountPlus(1);
        _umView.InitSaveCount();
        PlayerDataController.GetInstance().SubMagCount(Define.PURCHASE_MAG_SAVE);
        _umView.InitMagCount();
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        // Clears pauseSts so play resumes, then plays the close sound.
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
