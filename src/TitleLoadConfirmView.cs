/*
 * Confirms loading the manual save from the title screen and shows that save's play time. OK hands
 * off to TitleScreenView.ClickLoadGame; close only removes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleLoadConfirmView : MonoBehaviour {

    /* TitleScreenView */
    private TitleScreenView _tsView;
    /* セーブ時刻 */
    [SerializeField]
    private GameObject _saveTime;
    /* TimeManageController */
    private TimeManageController _tmc;

    void Start() {

    }

    /**
     * 画面初期化
     */
    public void InitDisp(TitleScreenView obj) {
        _tsView = obj;
        _saveTime = transform.FindChild("Frame/SaveTime").gameObject;
        _tmc = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
        _saveTime.GetComponent<Text>().text = _tmc.GetPlayTime(SaveLoadController.GetInstance().GetManualSaveTime());
    }

    /**
     * OK
     */
    public void ClickCommit() {
        // The load runs in TitleScreenView, and this dialog does not destroy itself here.
        _tsView.ClickLoadGame();
    }
    /**
     * 閉じる
     */
    public void ClickCloseBtn() {
        Destroy(this.gameObject);
    }
}
