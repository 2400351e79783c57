using UnityEngine;

/**
 * ゲームオーバー確認ポップアップ（タイトルへ戻る・最初から）
 */
public class PopupGameOverConfirmView : PopupBaseView {

    /* 確認タイプ 1:タイトルへ戻る 2:最初から */
    private int _confirmType;
    /* MainManageController */
    private MainManageController _mmc;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(int ty) {
        _confirmType = ty;
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
    }

    /**
     * OK
     */
    public void ClickCommit() {
        switch (_confirmType) {
            case 1:
                // BackTitleScreen clears the popups itself.
                _mmc.BackTitleScreen(true);
                break;
            case 2:
                // The game-over popups go first: the tips that StartGameRestart shows on the same
                // canvas must stay.
                foreach (Transform child in transform.parent) {
                    Destroy(child.gameObject);
                }
                _mmc.StartGameRestart();
                PlayerDataController.GetInstance().currentScene = Define.SCENE_MAIN;
                PlayerDataController.GetInstance().pauseSts = false;
                PlayerDataController.GetInstance().deathFlg = false;
                break;
        }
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
