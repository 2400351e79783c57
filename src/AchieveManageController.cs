/*
 * Connects to Google Play Games when it starts, maps achievement numbers 1 to 10 to platform
 * achievement keys, and unlocks achievements by number while logging a matching analytics event.
 * It runs as a single persistent instance that other classes reach through GetInstance. The
 * connection handlers are subscribed before the connect call, and the dictionary is filled at the
 * end of Start, so SubmitAchievement only finds a key after Start has finished.
 */
using UnityEngine;
using System;
using SA.Pattern;
using System.Collections.Generic;

/// <summary>
/// アチーブ管理
/// ゲーム内のイベントと連動してアチーブメント取得 
/// </summary>
public class AchieveManageController : MonoBehaviour {
	/// <summary>
	/// Stays null until Start runs, so SubmitAchievement called before then has no analytics
	/// component to log to.
	/// </summary>
	private GoogleAnalyticsV4 _analytics;

	// プラットフォーム毎のアチーブキーをもつ
	private Dictionary<int,string> _androidAchieveDic = new Dictionary<int, string>();

	#region singleton
	/// <summary>
	/// Shared by every copy of this component; the first one to run Awake claims it.
	/// </summary>
	static AchieveManageController instance = null;
	
	void Awake(){
		// Only the first instance is kept and carried across scene loads; any later copy destroys
		// its whole game object.
		if(null == instance) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}
	
	// returns instance of an object to access functions from different class
	public static AchieveManageController GetInstance() {
		// Returns null if no instance has run Awake yet.
		return instance;
	}
	#endregion

	// Use this for initialization
	void Start () {
		// Needs an active object named GAv4 that carries this component in the scene at Start;
		// otherwise the lookup chain fails here.
		_analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();

		//実行環境（androidの場合）
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		// Both handlers are attached before Connect so that a result raised during the connect
		// call is not missed.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		
		Singleton<GooglePlayConnection>.Instance.Connect();
		// Handles the case where the connection is already established by the time Start runs.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}

		// android用アチーブキー
		_androidAchieveDic.Add(1,"ACHIEVEMENT_ID_1");
		// Dictionary.Add throws on a duplicate key, so this block must run only once per instance.
		_androidAchieveDic.Add(2,"ACHIEVEMENT_ID_2");
		_androidAchieveDic.Add(3,"ACHIEVEMENT_ID_3");
		_androidAchieveDic.Add(4,"ACHIEVEMENT_ID_4");
		_androidAchieveDic.Add(5,"ACHIEVEMENT_ID_5");
		_androidAchieveDic.Add(6,"ACHIEVEMENT_ID_6");
		_androidAchieveDic.Add(7,"ACHIEVEMENT_ID_7");
		_androidAchieveDic.Add(8,"ACHIEVEMENT_ID_8");
		_androidAchieveDic.Add(9,"ACHIEVEMENT_ID_9");
		_androidAchieveDic.Add(10,"ACHIEVEMENT_ID_10");

	}

	/// <summary>
	/// アチーブメント一覧の表示
	/// </summary>
	public void ShowAchievementInfo ()
	{
		SA.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
	}

	/// <summary>
	/// Submits the achievement.
	/// 指定したアチーブ番号のアチーブを解除
	/// </summary>
	/// <param name="achieveNo">Achieve no.</param>
	public void SubmitAchievement (int achieveNo)
	{
		string key = string.Empty;

		// A number with no entry, such as 11, leaves the key as string.Empty, and the unlock call
		// and the analytics event below still go out.
		if(_androidAchieveDic.ContainsKey(achieveNo))
			key = _androidAchieveDic[achieveNo];

		SA.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (key);

		// For achieveNo 3 the event label is "panic_3" with value 1, so analytics records the
		// number even when no key was found.
		_analytics.LogEvent(new EventHitBuilder().SetEventCategory("EVENT").SetEventAction("ACHIEVEMENT").SetEventLabel("panic_" + achieveNo.ToString()).SetEventValue(1));
	}

	/// <summary>
	/// アチーブメント一覧のクリア
	/// </summary>
	public void ResetAchievement()
	{
		// Clears every achievement on the service, not only the numbered ones in the dictionary.
		SA.Pattern.Singleton<GooglePlayManager>.Instance.ResetAllAchievements ();
	}

	//--------------------------------------
	//  GooglePlayConnection
	//--------------------------------------

	private void OnPlayerConnected() {
	}

	/// <summary>
	/// Only logs the outcome; nothing here retries a failed connection.
	/// </summary>
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			Debug.Log("Connected!");
		} else {
			Debug.Log("Cnnection failed with code: " + result.code);
		}
	}
	
	//--------------------------------------
	//  GooglePlayManager
	//--------------------------------------
	private void OnAchievementsLoaded (GooglePlayResult result) {
		// Unsubscribes itself first, so each subscription handles exactly one load result.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		
		// Starts at 1 so that it lines up with the dictionary keys, and goes up by one for each
		// achievement returned.
		int count = 1;
		if(result.IsSucceeded) {
			foreach(GPAchievement a in SA.Pattern.Singleton<GooglePlayManager>.Instance.Achievements) {
				if(!_androidAchieveDic.ContainsKey(count)) {
				}
				count++;
				
				Debug.Log(a.Id);
				Debug.Log(a.Name);
				Debug.Log(a.Description);
				Debug.Log(a.Type);
				Debug.Log(a.State);
				Debug.Log(a.CurrentSteps);
				Debug.Log(a.TotalSteps);
			}
			Debug.Log("Total Achievements:" + SA.Pattern.Singleton<GooglePlayManager>.Instance.Achievements.Count);
		} else {
			Debug.Log("failed achieve load : " + result.Message);
		}
	}
}
