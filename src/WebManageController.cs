/*
 * Singleton, kept across scenes, that posts forms to the game server. Every request builds a
 * WWWForm, which carries the user id and login hash for all calls except account creation, and
 * runs CoroutinePost on the base URL plus a path. On success the body is parsed into a dictionary
 * and passed to the receiver, if there is one. On failure the error is only logged and the
 * receiver is not called. CreateAccountSuccess is one such receiver: it stores the new credentials
 * and saves them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// ゲームサーバー通信管理
/// 各APIへWWWFormでPOSTし、JSONの応答を辞書にしてレシーバーへ渡す
/// </summary>
public class WebManageController : MonoBehaviour {

	/* サーバーのベースURL */
	[SerializeField]
	private string _baseUrl = Define.BASE_URL;

	/* 応答を受け取るデリゲート */
	public delegate void Receiver(IDictionary response);

	#region singleton
	static WebManageController instance = null;

	void Awake(){
		// The first instance is kept and any later duplicate destroys its whole GameObject.
		if(null == instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	// returns instance of an object to access functions from different class
	public static WebManageController GetInstance() {
		return instance;
	}
	#endregion

	/// <summary>
	/// アカウント作成
	/// </summary>
	public void CreateAccount(Receiver receiver)
	{
		WWWForm form = new WWWForm();
		// Sends an empty form, since there are no credentials before the account exists.
		StartCoroutine(CoroutinePost("user/create", form, receiver));
	}

	/// <summary>
	/// アカウント作成成功：ユーザーidと認証キーを保持して保存
	/// </summary>
	public void CreateAccountSuccess(IDictionary response)
	{
		// Through IDictionary a missing key gives null, which fails the comparison. A status that
		// is not a string throws on the cast.
		if ((string)response["status"] == "OK") {
			// int.Parse throws when user_id is not a whole number.
			PlayerDataController.GetInstance().userId = int.Parse(response["user_id"].ToString());
			PlayerDataController.GetInstance().loginHash = response["login_hash"].ToString();
			SaveLoadController.GetInstance().NoDeleteDataSave();
		}
	}

	/// <summary>
	/// 有料マガタマ数の送信
	/// </summary>
	public void SetMagatamaCount(string magatama, Receiver receiver)
	{
		WWWForm form = CreateUserForm();
		form.AddField("magatama", magatama);
		StartCoroutine(CoroutinePost("user/magatama", form, receiver));
	}

	/// <summary>
	/// 広告非表示フラグの送信（"1"/"0"）
	/// </summary>
	public void SetAdsData(string ads, Receiver receiver)
	{
		WWWForm form = CreateUserForm();
		form.AddField("ads", ads);
		StartCoroutine(CoroutinePost("user/ads", form, receiver));
	}

	/// <summary>
	/// iOS購入レシートの送信
	/// </summary>
	public void CreateAppPurchaseData(string productId, string receipt, Receiver receiver)
	{
		WWWForm form = CreateUserForm();
		form.AddField("product_id", productId);
		form.AddField("receipt", receipt);
		StartCoroutine(CoroutinePost("purchase/app", form, receiver));
	}

	/// <summary>
	/// Android購入データの送信
	/// </summary>
	public void CreateGooglePurchaseData(string sku, string orderId, string signature, string json, Receiver receiver)
	{
		WWWForm form = CreateUserForm();
		form.AddField("sku", sku);
		form.AddField("order_id", orderId);
		form.AddField("signature", signature);
		form.AddField("json", json);
		StartCoroutine(CoroutinePost("purchase/google", form, receiver));
	}

	/// <summary>
	/// ハンドシェイク（応答はログのみ）
	/// </summary>
	public void RetryHandShake()
	{
		WWWForm form = CreateUserForm();
		// The null receiver means the answer only reaches the log.
		StartCoroutine(CoroutinePost("user/handshake", form, null));
	}

	/// <summary>
	/// ユーザーidと認証キーを入れたフォーム
	/// </summary>
	private WWWForm CreateUserForm()
	{
		WWWForm form = new WWWForm();
		form.AddField("user_id", PlayerDataController.GetInstance().userId);
		form.AddField("login_hash", PlayerDataController.GetInstance().loginHash);
		return form;
	}

	/// <summary>
	/// POST送信して応答をレシーバーへ
	/// </summary>
	private IEnumerator CoroutinePost(string path, WWWForm form, Receiver receiver)
	{
		// The path is appended directly, so _baseUrl must end with a slash.
		WWW www = new WWW(_baseUrl + path, form);
		yield return www;

		if (null == www.error) {
			Debug.Log("web " + path + " : " + www.text);
			// A body that is not a JSON object throws inside the coroutine, which ends it without
			// calling the receiver.
			IDictionary response = JsonConvert.DeserializeObject<Dictionary<string, object>>(www.text);
			if (null != receiver) {
				receiver(response);
			}
		} else {
			Debug.Log("web " + path + " error : " + www.error);
		}
	}
}
