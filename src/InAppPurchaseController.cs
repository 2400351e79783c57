/*
 * Handles in-app purchases through Android billing, with handlers for iOS StoreKit results as
 * well. Start connects to billing; on setup success the product details are fetched into the
 * static purList, owned consumables are consumed and a no-ads purchase is restored. A successful
 * purchase consumes every SKU except the no-ads one and sends the purchase data to the web server,
 * whose response in CreateAppPurchaseDataSuccess sets the currency count and ad state. _isPurchase
 * is set while a server request is pending and blocks new purchases until the response arrives.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アプリ内課金管理
/// アプリ内課金のコントロールデータ管理
/// クリックで該当のアイテムを購入（この時点で購入するだけで消費しない）
/// 消費時にマガタマ数をプラス
/// </summary>
public class InAppPurchaseController : MonoBehaviour {
	// 同一商品の複数課金を制御するためのフラグ
	private bool _isPurchase;
	
	// 同一商品の複数リストアを制御するためのフラグ
	private bool _isRetrieve;

	// ポップアップの取得用
	public GameObject canvasPopup;

	// UI取得用
	public GameObject canvasUI;
	
	#region singleton
	/// <summary>
	/// The first instance claims this; Awake destroys later copies together with their game
	/// objects.
	/// </summary>
	static InAppPurchaseController instance = null;
	
	void Awake()
	{
		if(null == instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}
	
	// returns instance of an object to access functions from different class
	public static InAppPurchaseController GetInstance() {
		return instance;
	}
	
	#endregion

	/// <summary>
	/// One entry per store product; magCount is not filled from store data and is set only through
	/// SetPurCountData.
	/// </summary>
	[Serializable]
	public class PurchaseDataClass
	{
		public string productId;
		public string displayName;
		public float price;
		public string localPrice;
		public int magCount;
	}
	[SerializeField]
	public static List<PurchaseDataClass> purList = new List<PurchaseDataClass>();

	/// <summary>
	/// Linear search that returns the first entry whose id matches, or null when none does.
	/// </summary>
	public PurchaseDataClass GetPurData(string productId)
	{
		foreach(PurchaseDataClass pur in purList)
		{
			if(pur.productId.Equals(productId))
			{
				return pur;
			}
		}
		return null;
	}

	/// <summary>
	/// Updates every entry with a matching id, not only the first.
	/// </summary>
	public void SetPurCountData(string pId, int cnt)
	{
		foreach(PurchaseDataClass pur in purList)
		{
			if(pur.productId.Equals(pId))
			{
				pur.magCount = cnt;
			}
		}
	}

	// Use this for initialization
	void Start () {
		_isPurchase = false;
		// Both canvases are looked up by name, so objects named CanvasMainPopup and CanvasUI must
		// exist when Start runs.
		canvasPopup = GameObject.Find("CanvasMainPopup").gameObject;
		canvasUI = GameObject.Find("CanvasUI").gameObject;

		//課金処理完了コールバック
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		//購入消費処理完了コールバック
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		//ビリングライブラリセットアップ終了コールバック
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		//コネクト
		AndroidInAppPurchaseManager.Client.Connect();
	}

	/// <summary>
	/// iOSでのストア接続リクエスト完了時アクションの関数
	/// </summary>
	/// <param name="result">Result.</param>
	private static void OnStoreKitInitComplete(ISN_Result result) {
		// Unsubscribes itself, so each subscription handles exactly one init result.
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;

		if(result.IsSucceeded) {
			Debug.Log("Inited successfully, Available products count: " + ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products.Count);

			// Rebuilt from scratch so that the list matches the store's current product set.
			purList.Clear();

			foreach(IOSProductTemplate tpl in ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products) {

				PurchaseDataClass pur = new PurchaseDataClass();
				pur.productId = tpl.Id;
				pur.displayName = tpl.DisplayName;
				pur.price = tpl.Price;
				pur.localPrice = tpl.LocalizedPrice;
				purList.Add (pur);
			}

			//復元処理の完了コールバックを登録
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// The restore handler is attached only on iPhone and only after a successful init.
				IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
			}

		} else {
			Debug.Log("StoreKit Init Failed.  Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
		}
	}

	/// <summary>
	/// iOS商品の購入/レストア成功時のアクションの関数
	/// </summary>
	/// <param name="response">Response.</param>
	private void OnTransactionComplete(IOSStoreKitResult response) {
		Debug.Log ("transaction Comp");
		//処理終了処理（ローカル保存処理）
		switch(response.State) {
		case InAppPurchaseState.Purchased:
		case InAppPurchaseState.Restored:
			// Ignores further completions while a server request is still pending; the flag is
			// cleared in CreateAppPurchaseDataSuccess.
			if(_isPurchase) return;
			WebManageController.GetInstance().CreateAppPurchaseData(response.ProductIdentifier ,response.Receipt, new WebManageController.Receiver(CreateAppPurchaseDataSuccess));
			_isPurchase = true;
			break;

		// Deferred and failed transactions change no state and leave the flag as it was.
		case InAppPurchaseState.Deferred:
			break;

		case InAppPurchaseState.Failed:
			break;
		}
	}

	/// <summary>
	/// iOSでのレシート情報からの課金履歴復旧の成功時のアクションの関数
	/// </summary>
	/// <param name="res">Res.</param>
	private static void OnRestoreComplete(IOSStoreKitRestoreResult res) {
		Debug.Log("restore completed " );
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("復元成功", "広告非表示購入データを\n復元しました");
			// A successful restore turns ads off locally, hides the banner ad, and reports "1" to
			// the server.
			PlayerDataController.GetInstance().adsSts = true;
			AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
			WebManageController.GetInstance().SetAdsData("1",null);
		} else {
			IOSNativePopUpManager.showMessage("復元失敗", "復元可能なデータはありません");
		}
	}

	/// <summary>
	/// アンドロイド商品の購入時アクションの関数
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnProductPurchased(BillingResult result) {
		if(result.IsSuccess) {

			// This early return also skips the log line at the end of the method.
			if(_isPurchase) return;
				GooglePurchaseTemplate tpl = result.Purchase;
				//広告非表示以外を消費
				if(!tpl.SKU.Equals("panic_no_ads"))
				{
					// Consumables are used up at once so they can be bought again; the no-ads item
					// stays owned so a later product fetch can restore it.
					AndroidInAppPurchaseManager.Client.Consume(tpl.SKU);
				}
				// The server receives the SKU, order id, signature and original JSON, and its
				// reply goes to CreateAppPurchaseDataSuccess.
				WebManageController.GetInstance().CreateGooglePurchaseData(tpl.SKU, tpl.OrderId , tpl.Signature, tpl.OriginalJson,new WebManageController.Receiver(CreateAppPurchaseDataSuccess));
				_isPurchase = true;
		}
		Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
	}

	/// <summary>
	/// アンドロイド商品の消費時アクションの関数
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnProductConsumed(BillingResult result) {
		Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
	}

	/// <summary>
	/// アンドロイドストア接続時のアクションの関数
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnBillingConnected(BillingResult result) {
		// One-shot: only the first setup result is handled.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.IsSuccess) {
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
			// The finished handler removes itself after each run, so every request subscribes it
			// again.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
	
		}
		Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
	}

	/// <summary>
	/// 購入商品情報取得完了アクションの関数
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if(result.IsSuccess) {
			purList.Clear();
			foreach(GoogleProductTemplate tpl in AndroidInAppPurchaseManager.Client.Inventory.Products) {
				Debug.Log(tpl.Title);
				PurchaseDataClass pur = new PurchaseDataClass();
				pur.productId = tpl.SKU;
				pur.displayName = tpl.Title;
				pur.price = tpl.Price;
				// The stored price shown to the player gets a "¥ " prefix in front of the store's
				// localized price.
				pur.localPrice = "¥ " + tpl.LocalizedPrice;
				purList.Add (pur);
				Debug.Log("title:" + tpl.Title + " product:" + tpl.SKU + " local price:" + tpl.LocalizedPrice + " price :" + tpl.Price.ToString("F1"));
				
				// Runs for each product the inventory reports as owned.
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(tpl.SKU)) {

				if(!tpl.SKU.Equals("panic_no_ads")){
								
						AndroidInAppPurchaseManager.Client.Consume(tpl.SKU);		
				}
				else
				{
					// Restores only while ads are still on, so fetching again does not repeat the
					// message or the server call.
					if(PlayerDataController.GetInstance().adsSts == false)
							{
							PlayerDataController.GetInstance().adsSts = true;
							AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
							WebManageController.GetInstance().SetAdsData("1",null);
							AndroidMessage.Create("復元成功", "購入データを復元しました");
							}
				}
			
				}
			}
		} 
		else
		{
				// _isRetrieve is false during the first fetch from startup, so the failure message
				// appears only on later fetches such as those started by ClickRestore.
				if(_isRetrieve)
					AndroidMessage.Create("復元失敗", "復元可能なデータありません");
		}

		// Set after every fetch, whether it succeeded or failed.
		_isRetrieve = true;
		Debug.Log ("Connection Response: " + result.Response.ToString() + " " + result.Message);
	}

	/// <summary>
	/// 商品購入開始関数
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void PurchaseItem(string productId)
	{
		// No new purchase starts while a server request from an earlier one is pending.
		if(_isPurchase) return;
		AndroidInAppPurchaseManager.Client.Purchase(productId);
	}

	/// <summary>
	/// 復元処理開始渡す
	/// </summary>
	public void ClickRestore()
	{
		// Restore runs the same product fetch as startup, so owned items are consumed or restored
		// by OnRetrieveProductsFinised.
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
	}

	/// <summary>
	/// マガタマデータ作成成功
	/// Webのレスポンスの成功時にマガタマの累計データをSHDに格納
	/// </summary>
	/// <param name="response">Response.</param>
	public void CreateAppPurchaseDataSuccess(System.Collections.IDictionary response)
	{
		Debug.Log("CreateAppPurchaseDataSuccess");
		// Any status other than "OK" only clears the pending flag, in the else branch.
		if((string)response["status"] == "OK")
		{
			string itemType = (string)response["item_type"];
			_isPurchase = false;

			if(itemType.Equals("magatama"))
			{
				// "plus" is parsed as an int and added to the paid currency count.
				PlayerDataController.GetInstance().PlusMagCount(Define.MAG_TYPE_PAY,int.Parse(response["plus"].ToString()));
			}
			else if(itemType.Equals("ads"))
			{
				// Marks the no-ads item as sold out only when that popup item exists.
				if(canvasPopup.transform.FindChild("PopupPurchaseMagatama/Frame/Item4"))
				{
					GameObject noAdsItem = canvasPopup.transform.FindChild("PopupPurchaseMagatama/Frame/Item4").gameObject;
					noAdsItem.GetComponent<UnityEngine.UI.Button>().interactable = false;
					noAdsItem.transform.FindChild("Soldout").gameObject.GetComponent<UnityEngine.UI.Text>().enabled = true;
				}

				PlayerDataController.GetInstance().adsSts = true;
				AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
			}

			// The server total wins; if local is 10 and the response says 15, the count is set to
			// 15.
			if(PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_PAY) != int.Parse(response["magatama"].ToString())){
				PlayerDataController.GetInstance().SetMagCount(Define.MAG_TYPE_PAY,int.Parse(response["magatama"].ToString()));
			}

			// The server's ads value overrides the local flag, including one set just above.
			if(PlayerDataController.GetInstance().adsSts != bool.Parse(response["ads"].ToString()))
			{
					PlayerDataController.GetInstance().adsSts = bool.Parse(response["ads"].ToString());
			}

			// Refreshes the displayed count, so CanvasUI must carry a UIManageView component.
			canvasUI.GetComponent<UIManageView>().InitMagCount();
		}
		else
		{
			_isPurchase = false;
			Debug.Log ("NGNGNGNGN!!!");
		}
	}
}
