using UnityEngine;


/// <summary>
/// スマホ用の外部機器コントロール
/// </summary>
public class MobileController : MonoBehaviour {
	
	#region singleton
	static MobileController instance = null;

	/// <summary>
	/// First instance is kept across scene loads; later copies destroy their GameObject.
	/// </summary>
	void Awake(){
		if(null == instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}
	
	// returns instance of an object to access functions from different class
	public static MobileController GetInstance() {
		return instance;
	}
	#endregion
		
	/// <summary>
	/// 振動を鳴らす
	/// </summary>
	public void StartVibration()
	{
		// Config setting 3 gates vibration; with it off the call does nothing.
		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_VIB))
		Handheld.Vibrate();
	}
}
