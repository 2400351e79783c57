/*
 * Clones UI prefabs kept under a Resources folder and hands each new instance back to the caller.
 * Every method joins the prefix prePath with a fixed prefab name, loads that asset, instantiates
 * it at (1,1,1) with no rotation and no parent, renames the clone and returns it. The prefix is
 * the only shared state, so the methods are independent and can be called in any order.
 * CreatePopupPurchase differs only in picking one of three prefab names from an integer code.
 */
using UnityEngine;

public class PopupMainFactory : MonoBehaviour {

	/// <summary>
	/// Prefabのあるパス
	/// </summary>
	private string prePath = "Prefabs/UI/";


	public PopupMainFactory () {
	}
	
	public GameObject CreatePopupItemList () {
		string goName = "PopupItemList";
		// Resources.Load resolves the path relative to a Resources folder, here
		// "Prefabs/UI/PopupItemList"; if no asset exists there it returns null and Instantiate
		// throws, so the prefab name must match the asset exactly.
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		// Unity names clones "PopupItemList(Clone)"; resetting the name gives the instance the
		// plain prefab name instead.
		obj.name = goName;
		return obj;
	}


	public GameObject CreatePopupItemDetail () {
		string goName = "PopupItemDetail";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	public GameObject CreatePopupFileDetail () {
		string goName = "PopupFileDetail";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	

	public GameObject CreatePopupSave () {
		string goName = "PopupSave";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	

	public GameObject CreatePopupEventHistory () {
		string goName = "PopupEventHistory";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	public GameObject CreateEventLogText () {
		// Same pattern as the popups, but the asset name has no "Popup" prefix.
		string goName = "EventLogText";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	public GameObject CreateRoomName () {
		// The method name and the prefab name differ: this loads "PopupRoomName".
		string goName = "PopupRoomName";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	public GameObject CreatePopupEvent () {
		// The prefab loaded here is "PopupEventMsg", not "PopupEvent".
		string goName = "PopupEventMsg";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	

	public GameObject CreatePopupConfig () {
		string goName = "PopupConfig";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	

	public GameObject CreatePopupTutorial () {
		string goName = "PopupTutorial";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreatePopupMap () {
		string goName = "PopupMap";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreatePopupGameOver () {
		string goName = "PopupGameOver";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreatePopupContinue () {
		string goName = "PopupContinue";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreatePopupMagatama () {
		string goName = "PopupMagatama";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	/// <summary>
	/// ポップアップ（課金）を作成する
	/// ポップアップの種別によってパスを変える
	/// </summary>
	public GameObject CreatePopupPurchase ( int ty ) {
		
		
		// 曲玉か

		string goName = string.Empty;
		
		// Only codes 1, 2 and 3 are mapped to a prefab name; for example ty 2 gives the path
		// "Prefabs/UI/PopupPurchaseSave".
		if(ty == 1){
		
			goName = "PopupPurchaseMagatama";
		
		}
		// セーブか
		else if (ty == 2){
		
			goName = "PopupPurchaseSave";	
		}
		// 電池か
		else if (ty == 3){
		
			goName = "PopupPurchaseBattery";
		}
		
		
		// The clone is given the chosen purchase prefab name, so callers see
		// "PopupPurchaseMagatama", "PopupPurchaseSave" or "PopupPurchaseBattery" depending on ty.
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	public GameObject CreatePopupConfirmGameOver () {
		string goName = "PopupConfirmGameOver";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	public GameObject CreatePopupConfirmBackTop () {
		string goName = "PopupConfirmBackTop";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreateConfirmLoad () {
		// The method name has no "Popup", but the prefab it loads is "PopupConfirmLoad".
		string goName = "PopupConfirmLoad";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
	
	
	public GameObject CreatePopupTips () {
		string goName = "PopupTips";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}

	public GameObject CreatePopupTutorialHelp () {
		string goName = "PopupTutorialHelp";
		// Because no parent is passed to Instantiate, this clone, like the others, starts at the
		// scene root; attaching it under a canvas is left to the caller.
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


}
