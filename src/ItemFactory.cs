using UnityEngine;

/// <summary>
/// Builds the room items and tap icons from templates loaded from Resources at prePath plus
/// their name, as PopupMainFactory does for popups.
/// </summary>
public class ItemFactory : MonoBehaviour {

	/// <summary>
	/// Prefabのあるパス
	/// </summary>
	private string prePath = "Prefabs/Item/";


	public ItemFactory () {
	}

	/// <summary>
	/// アイテム("Item_" + itemId)
	/// </summary>
	public GameObject CreateItemObject ( int itemId ) {
		string goName = "Item";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName + "_" + itemId;
		return obj;
	}


	/// <summary>
	/// アイテムのタップアイコン(1 小 / 2 大、同じビュー)
	/// </summary>
	public GameObject CreateTapIconItem ( int type ) {
		string goName = "TapIconItem";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}


	/// <summary>
	/// ファイルのタップアイコン
	/// </summary>
	public GameObject CreateTapIconFile () {
		string goName = "TapIconFile";
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
}
