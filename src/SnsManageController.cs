using UnityEngine;
using System;

/// <summary>
/// SNSシェア管理
/// シェア文とストアリンクを各SNSのシェアURLで開く
/// </summary>
public class SnsManageController : MonoBehaviour {

	/* 思い出アイテム取得数（クリア時） */
	public int itemCount;
	/* 移動距離（クリア時） */
	public float distEscape;

	/* シェアの種類 */
	public enum ShareType {
		TYPE_TITLE,
		TYPE_CLEAR
	}

	#region singleton
	static SnsManageController instance = null;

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
	public static SnsManageController GetInstance() {
		return instance;
	}
	#endregion

	/// <summary>
	/// Twitterでシェア
	/// </summary>
	public void ShareTwitter(ShareType type)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(CreateMessage(type)));
	}

	/// <summary>
	/// LINEでシェア
	/// </summary>
	public void ShareLine(ShareType type)
	{
		Application.OpenURL("http://line.me/R/msg/text/?" + Uri.EscapeDataString(CreateMessage(type)));
	}

	/// <summary>
	/// シェア文（ストアリンク付き）
	/// </summary>
	private string CreateMessage(ShareType type)
	{
		string msg;
		if (ShareType.TYPE_CLEAR == type) {
			msg = "夜の船から脱出した！ 思い出のアイテム " + itemCount + "個 / 移動距離 " + distEscape.ToString("F2") + "m";
		} else {
			msg = "夜の船から脱出するホラーゲームを遊んでいます";
		}
		return msg + "\n" + Define.STORE_REDIRECT_URL;
	}
}
