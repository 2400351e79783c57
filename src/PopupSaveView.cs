/*
 * Offers a manual save while the player has saves left; otherwise it shows the last manual save
 * time with the save button disabled. InitDisp stores two callbacks, which the history and
 * purchase buttons invoke after destroying this popup. InitDisp also picks the Ok or Ng text block
 * from the current save count. ClickSave spends one save, refreshes the HUD counter and then
 * writes the manual save.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * セーブ確認ポップアップ
 */
public class PopupSaveView : PopupBaseView {

    /* セーブボイスボタン */
    [SerializeField]
    private GameObject _saveBtnObj;
    /* 残りセーブ回数 */
    [SerializeField]
    private GameObject _saveNumber;
    /* セーブ時刻 */
    [SerializeField]
    private GameObject _saveTime;
    /* TimeManageController */
    private TimeManageController _tmc;

    /* event log */
    public EventLogCallBack eventHistoryMethod;
    /// <summary>
    /// ClickPurchaseSave calls this after destroying the popup; it is set from InitDisp's second
    /// argument.
    /// </summary>
    public PurchaseSaveCallBack savePurchaseMethod;

    /// <summary>
    /// Pause the game while the popup is open. Closing resets pauseSts to false; the history and
    /// purchase buttons leave it to the popup they open, whose close resets it.
    /// </summary>
    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(EventLogCallBack cb, PurchaseSaveCallBack cb2) {
        _saveBtnObj = transform.FindChild("Frame/SaveButton").gameObject;
        _tmc = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
        eventHistoryMethod = cb;
        savePurchaseMethod = cb2;

        // With zero or fewer saves, the Ng block is shown and the save button loses its Button
        // component and turns gray, so it can no longer be clicked.
        if (0 >= PlayerDataController.GetInstance().SaveCountGet()) {
            transform.FindChild("Frame/NgText").gameObject.SetActive(true);
            _saveTime = transform.FindChild("Frame/NgText/SaveTime").gameObject;
            _saveBtnObj.RemoveComponent<Button>();
            _saveBtnObj.GetComponent<Image>().color = Color.gray;

            // Both branches show the play time of the last manual save, formatted by
            // TimeManageController.
            _saveTime.GetComponent<Text>().text = _tmc.GetPlayTime(SaveLoadController.GetInstance().GetManualSaveTime());
        } else {
            transform.FindChild("Frame/OkText").gameObject.SetActive(true);
            _saveNumber = transform.FindChild("Frame/OkText/SaveNumber").gameObject;
            _saveTime = transform.FindChild("Frame/OkText/SaveTime").gameObject;
            
            // For example, with 2 saves left the Ok block shows 2.
            _saveNumber.GetComponent<Text>().text = PlayerDataController.GetInstance().SaveCountGet().ToString();
            _saveTime.GetComponent<Text>().text = _tmc.GetPlayTime(SaveLoadController.GetInstance().GetManualSaveTime());
        }
    }

    /**
     * イベントログ閲覧画面を表示
     */
    public void ClickEventHistory() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        Destroy(this.gameObject);
        // The callback runs after Destroy is requested, and Unity defers that to the end of the
        // frame, so this object still exists while the callback runs.
        eventHistoryMethod();
    }
    /**
     * セーブ購入確認画面を表示
     */
    public void ClickPurchaseSave() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        Destroy(this.gameObject);
        savePurchaseMethod();
    }
    /**
     * セーブ
     */
    public void ClickSave() {
        // This repeats the InitDisp check, so a save is never spent when the count is zero or
        // below.
        if (0 >= PlayerDataController.GetInstance().SaveCountGet()) {
            return;
        }

        // The count is reduced and the HUD refreshed before ManualSave runs.
        PlayerDataController.GetInstance().SaveCountReduce(1);
        MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        mmc.canvasUI.GetComponent<UIManageView>().InitSaveCount();
        SaveLoadController.GetInstance().ManualSave();

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_FILE);
        ClickCloseButton();
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }

    /// <summary>
    /// Parameterless callbacks through which the opener decides what to show next.
    /// </summary>
    public delegate void EventLogCallBack();
    public delegate void PurchaseSaveCallBack();
}
