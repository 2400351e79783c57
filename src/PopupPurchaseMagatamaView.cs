using UnityEngine;

/**
 * マガタマ購入ポップアップ
 */
public class PopupPurchaseMagatamaView : PopupBaseView {

    /* InitDispで渡されたフラグ（呼び出し元はすべてfalse） */
    private bool _initFlg;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(bool b) {
        _initFlg = b;

        // Frame/Item1..Item4 each carry a PurchaseMagatamaView whose product id is set in the
        // view; each is filled with the store data of its product.
        for (int i = 1; i <= 4; i++) {
            PurchaseMagatamaView pmv = transform.FindChild("Frame/Item" + i).gameObject.GetComponent<PurchaseMagatamaView>();
            pmv.InitPurchaseInfo(InAppPurchaseController.GetInstance().GetPurData(pmv.productId), this.gameObject);
        }
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        Destroy(this.gameObject);
        // This shop also opens over the game-over popups (from the continue popup), which keep
        // play paused; as in PopupConfigView, pause is released only while in play.
        if (PlayerDataController.GetInstance().currentScene == Define.SCENE_MAIN) {
            PlayerDataController.GetInstance().pauseSts = false;
        }
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
