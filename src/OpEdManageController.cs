/*
 * The title, opening, ending, result and two title confirm screens are all built from prefabs
 * under Prefabs/UI/ through CreateView. Title, opening and ending also set currentScene; the
 * result screen leaves it unchanged. The two confirm screens go under the stored title screen and
 * receive its TitleScreenView, so CreateTitleScreen must run before either of them.
 */
using UnityEngine;

/* -----------------------------------------------------
 * オープニング・エンディング管理クラス
 * タイトル、オープニング、エンディング、リザルト、タイトルの確認画面を作る
 * -----------------------------------------------------
 */
public class OpEdManageController : MonoBehaviour {

	/// <summary>
	/// Prefabのあるパス
	/// </summary>
	private string prePath = "Prefabs/UI/";

	/* タイトル画面 */
	private GameObject _titleScreen;

	/* -----------------------------------------------------
	 * タイトル画面
	 * -----------------------------------------------------
	 */
	public void CreateTitleScreen()
	{
		PlayerDataController.GetInstance().currentScene = Define.SCENE_TITLE;
		// Keeping this reference lets the confirm screens attach to this title screen; a later
		// call replaces it.
		_titleScreen = CreateView("TitleScreen", transform);
	}

	/* -----------------------------------------------------
	 * オープニング
	 * -----------------------------------------------------
	 */
	public void CreateOpeningScene()
	{
		PlayerDataController.GetInstance().currentScene = Define.SCENE_OP;
		CreateView("Opening", transform);
	}

	/* -----------------------------------------------------
	 * エンディング
	 * -----------------------------------------------------
	 */
	public void CreateEndingScene(int edNo)
	{
		PlayerDataController.GetInstance().currentScene = Define.SCENE_ED;
		GameObject obj = CreateView("Ending", transform);
		// The ending view receives edNo right after it is built, before its Start runs.
		obj.GetComponent<EndingView>().InitDisp(edNo);
	}

	/* -----------------------------------------------------
	 * リザルト
	 * -----------------------------------------------------
	 */
	public void CreateResultScene(int edType, string edStr)
	{
		GameObject obj = CreateView("EndingResult", transform);
		obj.GetComponent<EndingResultView>().InitDisp(edType, edStr);
	}

	/* -----------------------------------------------------
	 * 最初から確認（タイトル画面の上）
	 * -----------------------------------------------------
	 */
	public void CreateConfirmRestart()
	{
		// _titleScreen is null until CreateTitleScreen has run, so calling this first throws.
		GameObject obj = CreateView("TitleRestartConfirm", _titleScreen.transform);
		obj.GetComponent<TitleRestartConfirmView>().InitDisp(_titleScreen.GetComponent<TitleScreenView>());
	}

	/* -----------------------------------------------------
	 * ロード確認（タイトル画面の上）
	 * -----------------------------------------------------
	 */
	public void CreateConfirmLoad()
	{
		GameObject obj = CreateView("TitleLoadConfirm", _titleScreen.transform);
		obj.GetComponent<TitleLoadConfirmView>().InitDisp(_titleScreen.GetComponent<TitleScreenView>());
	}

	/// <summary>
	/// Resourcesから画面を作り、親の下に置く
	/// </summary>
	private GameObject CreateView(string goName, Transform parent)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + goName), new Vector3(1f, 1f, 1f), Quaternion.identity);
		// Passing false keeps the prefab's local layout under the parent instead of preserving its
		// world position.
		obj.transform.SetParent(parent, false);
		obj.name = goName;
		return obj;
	}
}
