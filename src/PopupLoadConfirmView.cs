using UnityEngine;
using UnityEngine.UI;

/**
 * ロード確認ポップアップ（ゲームオーバーから）
 */
public class PopupLoadConfirmView : PopupBaseView {

    /* セーブ時刻 */
    [SerializeField]
    private GameObject _saveTime;
    /* TimeManageController */
    private TimeManageController _tmc;
    /* MainManageController */
    private MainManageController _mmc;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp() {
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _tmc = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
        _saveTime = transform.FindChild("Frame/SaveTime").gameObject;
        // マニュアルセーブ時のプレイ時間
        _saveTime.GetComponent<Text>().text = _tmc.GetPlayTime(SaveLoadController.GetInstance().GetManualSaveTime());
    }

    /**
     * OK
     */
    public void ClickCommit() {
        // The game-over popups go first: the tips that StartGameRestart shows on the same canvas
        // must stay.
        foreach (Transform child in transform.parent) {
            Destroy(child.gameObject);
        }

        // As TitleScreenView.ClickLoadGame: restart, then load the manual save over it, then
        // rebuild the UI from the loaded values.
        _mmc.StartGameRestart();
        SaveLoadController.GetInstance().ManualLoad();
        _mmc.canvasUI.GetComponent<UIManageView>().InitUserInterface();

        // プレイ再開
        PlayerDataController.GetInstance().currentScene = Define.SCENE_MAIN;
        PlayerDataController.GetInstance().pauseSts = false;
        PlayerDataController.GetInstance().deathFlg = false;
        _mmc.StartFieldBgm();
    }

    /**
     * 画面を閉じる（ゲームオーバー画面に戻る）
     */
    public override void ClickCloseButton() {
        // The game-over popup beneath keeps play paused.
        Destroy(this.gameObject);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
