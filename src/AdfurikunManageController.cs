using UnityEngine;

/// <summary>
/// 広告（バナー・インタースティシャル）管理
/// </summary>
public class AdfurikunManageController : MonoBehaviour {

	/* 広告コンポーネント */
	public AdfurikunUtility _au;

	#region singleton
	static AdfurikunManageController instance = null;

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
	public static AdfurikunManageController GetInstance() {
		return instance;
	}
	#endregion

	/// <summary>
	/// インタースティシャル広告表示
	/// </summary>
	public void ShowAdfurikunInterAd(int id)
	{
		_au.ShowInterstitial(id);
	}

	/// <summary>
	/// バナー広告表示
	/// </summary>
	public void ShowAdfurikunBannerAd(int id)
	{
		_au.ShowBanner(id);
	}

	/// <summary>
	/// バナー広告非表示
	/// </summary>
	public void HideAdfurikunBannerAd(int id)
	{
		_au.HideBanner(id);
	}
}
