using UnityEngine;

/// <summary>
/// Builds an enemy from the template "Enemy" + its id loaded from Resources at prePath, as
/// PopupMainFactory does for popups.
/// </summary>
public class EnemyFactory : MonoBehaviour {

	/// <summary>
	/// Prefabのあるパス
	/// </summary>
	private string prePath = "Prefabs/Enemy/";


	public EnemyFactory () {
	}

	public GameObject CreateEnemyObject ( int eneId ) {
		string goName = "Enemy" + eneId;
		GameObject obj = (GameObject)Instantiate(Resources.Load(prePath+goName), new Vector3(1f,1f,1f), Quaternion.identity);
		obj.name = goName;
		return obj;
	}
}
