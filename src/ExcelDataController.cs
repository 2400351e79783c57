using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Excel・ゲームデータ管理
/// 起動時にDataPrefabにあるエクセルデータをセットする
/// </summary>
public class ExcelDataController : MonoBehaviour {
	/// <summary>
	/// Set in the inspector; every lookup reads it, so a null value makes any lookup throw.
	/// </summary>
	public ExcelGameData data;

	#region singleton
	static ExcelDataController instance = null;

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

	void Start(){
		if (data == null) {
			return;
		}
	}

	// returns instance of an object to access functions from different class
	public static ExcelDataController GetInstance() {
		return instance;
	}
	#endregion
		
	/// <summary>
	/// Gets the item by item identifier.
	/// ExcelGameDataの内アイテムのItemId(インベントリのアイテムを表示する方だけ)
	/// </summary>
	/// <returns>The item by item identifier.</returns>
	public ExcelGameData.ItemInfo GetItemByItemId(int iId)
	{
		// Returns the first match in list order, or null when no item has this id.
		foreach (ExcelGameData.ItemInfo item in data.itemList) {
			if (item.itemId == iId) {
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Gets the item list by get event.
	/// ExcelGameDataの内アイテムのGetEvent(そのイベントで取得できるアイテムをリスト化)
	/// </summary>
	/// <returns>The item list by get event.</returns>
	public List<ExcelGameData.ItemInfo> GetItemListByGetEvent(int eve)
	{
		// Collects every item with this getEvent in list order; the result is empty, never null,
		// when none match.
		List<ExcelGameData.ItemInfo> returnList= new List<ExcelGameData.ItemInfo>();
		
		foreach (ExcelGameData.ItemInfo item in data.itemList) {
			if (item.getEvent == eve) {
				returnList.Add(item);
			}
		}
		return returnList;
	}

	/// <summary>
	/// Gets the file list by file identifier.
	///	ExcelGameDataの内ファイルのFileId(インベントリのファイルを表示する方だけ)
	/// </summary>
	/// <returns>The file list by file identifier.</returns>
	public List<ExcelGameData.FileInfo> GetFileListByFileId(int fId)
	{
		// Several rows may share one fileId; all are returned in list order, or an empty list.
		List<ExcelGameData.FileInfo> returnList= new List<ExcelGameData.FileInfo>();
		
		foreach (ExcelGameData.FileInfo file in data.fileList) {
			if (file.fileId == fId) {
				returnList.Add(file);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the enemy by identifier.
	///	ExcelGameDataの内敵のId(バトルを発生させるイベントに使用)
	/// </summary>
	/// <returns>The enemy by identifier.</returns>
	public ExcelGameData.EnemyInfo GetEnemyById(int eId)
	{
		// First match in list order, or null when no enemy has this id.
		foreach (ExcelGameData.EnemyInfo enemy in data.enemyList) {
			if (enemy.enemyId == eId) {
				return enemy;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the event list by identifier.
	///	ExcelGameDataの内マップオブジェクトのイベントId(マップオブジェクトから呼び出して)
	/// </summary>
	/// <returns>The event list by identifier.</returns>
	public List<ExcelGameData.EventInfo> GetEventListById(int eId)
	{
		// All rows of one event id, in list order; an empty list when none.
		List<ExcelGameData.EventInfo> returnList= new List<ExcelGameData.EventInfo>();
		
		foreach (ExcelGameData.EventInfo ev in data.eventList) {
			if (ev.eventId == eId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}

	/// <summary>
	///	指定したイベントId以下のイベント情報を取得する（指定したイベントIdを含む）
	/// </summary>
	/// <returns>The already all event list by identifier.</returns>
	/// <param name="eId">E identifier.</param>
	public List<ExcelGameData.EventInfo> GetAlreadyAllEventListById(int eId)
	{
		List<ExcelGameData.EventInfo> returnList = new List<ExcelGameData.EventInfo>();
		
		foreach (ExcelGameData.EventInfo ev in data.eventList) {
			// Inclusive bound: eId 5 returns every row whose eventId is 5 or lower, in list order.
			if (ev.eventId <= eId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the respawn list by room identifier.
	///	ExcelGameDataのリスポーンデータId
	/// </summary>
	/// <returns>The respawn list of the room.</returns>
	public List<ExcelGameData.RespawnInfo> GetRespawnListByRoomId(int rId)
	{
		List<ExcelGameData.RespawnInfo> returnList= new List<ExcelGameData.RespawnInfo>();
		
		foreach (ExcelGameData.RespawnInfo ev in data.respawnList) {
			if (ev.roomId == rId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the room mng list by room identifier.
	///	ExcelGameDataのマップ管理
	/// マップ単位に履歴を保存するために必要
	/// </summary>
	/// <returns>The room mng list by room identifier.</returns>
	/// <param name="rId">R identifier.</param>
	public List<ExcelGameData.RoomMngInfo> GetRoomMngListByRoomId(int rId)
	{
		// All room-management rows for one room, in list order; empty when none.
		List<ExcelGameData.RoomMngInfo> returnList= new List<ExcelGameData.RoomMngInfo>();
		
		foreach (ExcelGameData.RoomMngInfo ev in data.roomMngList) {
			if (ev.roomId == rId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the battery list by identifier.
	/// ExcelGameDataのバッテリー格納データ取得
	/// </summary>
	/// <returns>The battery list by identifier.</returns>
	/// <param name="eId">E identifier.</param>
	public List<ExcelGameData.BatteryInfo> GetBatteryListById(int eId)
	{
		// Battery rows are matched on their eventId.
		List<ExcelGameData.BatteryInfo> returnList= new List<ExcelGameData.BatteryInfo>();
		
		foreach (ExcelGameData.BatteryInfo ev in data.batteryList) {
			if (ev.eventId == eId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the op ed list by identifier.
	/// ExcelGameDataのオープニング・エンディングデータ取得
	/// </summary>
	/// <returns>The op ed list by identifier.</returns>
	public List<ExcelGameData.FullScreenInfo> GetOpEdListById(int eId)
	{
		// Opening and ending rows are matched on their eventId; empty list when none.
		List<ExcelGameData.FullScreenInfo> returnList= new List<ExcelGameData.FullScreenInfo>();
		
		foreach (ExcelGameData.FullScreenInfo ev in data.fullScreenList) {
			if (ev.eventId == eId) {
				returnList.Add(ev);
			}
		}
		return returnList;
	}
	
	/// <summary>
	/// Gets the item drop list by index.
	/// ExcelGameDataのアイテム落下導線データ取得
	/// </summary>
	/// <returns>The item drop list by index.</returns>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="idx">Index.</param>
	public ExcelGameData.ItemDropInfo GetItemDropByItemAndIdx(int itemId, int idx)
	{
		// idx counts only the drops of this item, in list order; if its drops sit at list
		// positions 2, 5 and 9, idx 1 returns the one at 5.
		List<ExcelGameData.ItemDropInfo> returnList= new List<ExcelGameData.ItemDropInfo>();
		
		foreach (ExcelGameData.ItemDropInfo drop in data.itemDropList) {
			if (drop.itemId == itemId) {
				returnList.Add(drop);
			}
		}
		// A negative or too-large idx returns null instead of throwing.
		if (idx >= 0 && idx < returnList.Count && returnList[idx] != null) {
			return returnList[idx];
		}
		return null;
	}

	/// <summary>
	/// Gets the tips info by identifier.
	/// ExcelGameDataのTipsデータ取得
	/// </summary>
	/// <returns>The tips info by identifier.</returns>
	/// <param name="tId">T identifier.</param>
	public ExcelGameData.TipsInfo GetTipsInfoById(int tId)
	{
		// First match in list order, or null when no tip has this id.
		foreach (ExcelGameData.TipsInfo tInfo in data.tipsList) {
			if (tInfo.tipsId == tId) {
				return tInfo;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Gets the tips list count.
	/// ExcelGameDataのTips件数取得
	/// </summary>
	/// <returns>The tips list count.</returns>
	public int GetTipsListCount(){
		// Only the row count; it says nothing about which tipsId values exist.
		return data.tipsList.Count;
	}
}
