using UnityEngine;

/**
 * ゲームオーバーポップアップ
 */
public class PopupGameOverView : PopupBaseView {

    /* ロードボタン */
    [SerializeField]
    private GameObject _loadButton;

    /* callbacks */
    public ContinueCallBack continueMethod;
    public ConfirmCallBack confirmMethod;
    public LoadCallBack loadMethod;

    /// <summary>
    /// Play stops while the game-over popup is up: the scene becomes SCENE_GAMEOVER, which
    /// StartContinue (or a restart / load from here) sets back to SCENE_MAIN.
    /// </summary>
    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
        PlayerDataController.GetInstance().currentScene = Define.SCENE_GAMEOVER;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(ContinueCallBack cb, ConfirmCallBack cb2, LoadCallBack cb3) {
        continueMethod = cb;
        confirmMethod = cb2;
        loadMethod = cb3;

        // ロードはマニュアルセーブがある時だけ
        _loadButton = transform.FindChild("Frame/LoadButton").gameObject;
        _loadButton.SetActive(SaveLoadController.GetInstance().CheckManualData());
    }

    // The popups below open above this one, which stays in place until play goes on or the
    // title comes back.

    /**
     * つづける
     */
    public void ClickContinue() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        continueMethod();
    }

    /**
     * タイトルへ戻る
     */
    public void ClickBackTitle() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        confirmMethod(1);
    }

    /**
     * 最初から
     */
    public void ClickRestart() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        confirmMethod(2);
    }

    /**
     * ロード
     */
    public void ClickLoad() {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        loadMethod();
    }

    public delegate void ContinueCallBack();
    public delegate void ConfirmCallBack(int ty);
    public delegate void LoadCallBack();
}
