/*
 * Lazily fetches the ad client singleton and applies editor-testing settings on first access.
 */
using UnityEngine;



public static class AndroidAdMob  {

	private static GoogleMobileAdInterface _Client = null;
	
	public static GoogleMobileAdInterface Client {
		get  {
			if(_Client == null) {
				_Client = SA.Pattern.Singleton<AndroidAdMobController>.Instance;
				// Settings are read only once here, so later changes to them are not reapplied.
				_Client.InitEditorTesting (AndroidNativeSettings.Instance.Is_Ad_EditorTestingEnabled,  AndroidNativeSettings.Instance.Ad_EditorFillRate);
			}
			
			return _Client;
		}
	} 



}
