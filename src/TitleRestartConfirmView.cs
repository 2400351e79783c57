/*
 * Confirms starting over from the title screen. OK calls TitleScreenView.ClickRestart, which
 * removes the manual save data; close dismisses the dialog.
 */
using UnityEngine;

public class TitleRestartConfirmView : MonoBehaviour {

    /* TitleScreenView */
    private TitleScreenView _tsView;

    void Start() {

    }

    /**
     * 画面初期化
     */
    public void InitDisp(TitleScreenView obj) {
        _tsView = obj;
    }

    /**
     * OK
     */
    public void ClickCommit() {
        _tsView.ClickRestart();
    }
    /**
     * 閉じる
     */
    public void ClickCloseBtn() {
        Destroy(this.gameObject);
    }

}
