/*
 * Holds game data tables in a ScriptableObject asset, with one serializable list per table. Each
 * nested class describes the columns of one row type, and several row types carry a room id and a
 * Vector3 position. The lists are public fields with no lookup or validation logic, so they keep
 * whatever entries and order were stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExcelGameData : ScriptableObject
{
	/// <summary>
	/// Serializable is needed on each row class so Unity saves its fields inside the asset; a row
	/// class without it would not be stored in its list.
	/// </summary>
	[Serializable]
	public class ItemInfo
	{
		public int itemId;
		public string name;
		public int roomId;
		public Vector3 pos;
		public string description;
		public string imageName;
		public int getEvent;
	}

	[Serializable]
	public class ItemDropInfo
	{
		public int itemId;
		public string itemName;
		public int roomId;
		public Vector3 pos;
	}

	[Serializable]
	public class EnemyInfo
	{
		public int enemyId;
		public string name;
		public float speed;
		public float alive;
		public string description;
	}

	[Serializable]
	public class FileInfo
	{
		public int fileId;
		public string name;
		public int page;
		public string dispType;
		public int roomId;
		public Vector3 pos;
		public string description;
	}

	[Serializable]
	public class RoomInfo
	{
		public int roomId;
		public string name;
		public int floor;
	}

	[Serializable]
	public class EventInfo
	{
		public int eventId;
		public string type;
		public string eventName;
		public int effectId;
	}

	[Serializable]
	public class RespawnInfo
	{
		public int roomId;
		public string roomName;
		public Vector3 pos;
	}

	[Serializable]
	public class RoomMngInfo
	{
		public int roomId;
		public string roomName;
		public int dispId;
		public string dispName;
	}

	[Serializable]
	public class BatteryInfo
	{
		public int eventId;
		public string roomName;
		public int roomId;
		public Vector3 pos;
	}

	/// <summary>
	/// Nothing enforces uniqueness, so several rows may share an event id and differ only by page.
	/// </summary>
	[Serializable]
	public class FullScreenInfo
	{
		public string eventType;
		public int eventId;
		public int page;
		public string eventName;
		public string message;
		public string image;
		public string atlasName;
	}

	[Serializable]
	public class TipsInfo
	{
		public int tipsId;
		public string tipsName;
	}

	/// <summary>
	/// Every list starts empty rather than null, so code reading a freshly created asset can
	/// iterate without null checks.
	/// </summary>
	public List<ItemInfo> itemList = new List<ItemInfo>();
	public List<ItemDropInfo> itemDropList = new List<ItemDropInfo>();
	public List<EnemyInfo> enemyList = new List<EnemyInfo>();
	public List<FileInfo> fileList = new List<FileInfo>();
	public List<RoomInfo> roomList = new List<RoomInfo>();
	public List<EventInfo> eventList = new List<EventInfo>();
	public List<RespawnInfo> respawnList = new List<RespawnInfo>();
	public List<RoomMngInfo> roomMngList = new List<RoomMngInfo>();
	public List<BatteryInfo> batteryList = new List<BatteryInfo>();
	public List<FullScreenInfo> fullScreenList = new List<FullScreenInfo>();
	public List<TipsInfo> tipsList = new List<TipsInfo>();
}
