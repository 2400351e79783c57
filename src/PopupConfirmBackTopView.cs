using UnityEngine;

/**
 * タイトルに戻る確認ポップアップ（設定画面から）
 */
public class PopupConfirmBackTopView : PopupBaseView {

    /**
     * OK
     */
    public void ClickCommit() {
        // The open config popup fades to black and returns to the title when its fade ends.
        GameObject.Find("PopupConfig").gameObject.GetComponent<PopupConfigView>().ClickTitleScreenComplete();
        Destroy(this.gameObject);
    }

    // Close is PopupBaseView.ClickCloseButton: the config popup beneath keeps play paused.
}
