/*
 * Moves player state between the PlayerDataController singleton and SaveData under three keys.
 * ManualPlayerData and AutoPlayerData both use PlayerDataClass, a snapshot of run state.
 * NoDeletePlayerData uses PlayerNoDeleteDataClass for account data, paid mags, total deaths, movie
 * fields, config and tutorial records, and only NoDeleteDataSave replaces it. Each save removes
 * its key, fills a record, stores it and calls SaveData.Save; each load calls SaveData.Load and
 * pushes the fields back through PlayerDataController's setters. Dictionaries are copied into
 * string-to-string form and wrapped in SaveData.Serialization before JsonUtility, which cannot
 * serialize a Dictionary directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤーセーブデータ
/// </summary>

public class SaveLoadController : MonoBehaviour
{

    private static SaveLoadController instance = null;

    void Awake()
    {
        // PlayerDataController.Awake loads through GetInstance, which returns null until this
        // assignment has run.
        if(null == instance) { //　初回起動時

            instance = this;

            //シーン切替時に破棄しない
            DontDestroyOnLoad(this.gameObject);
        } else { //　初回以降は破棄
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        
    }

	//アプリ中断時の処理
    private void OnApplicationPause(bool pauseStatus)
    {
        // Unity passes true when the app goes to the background and false when it returns; only
        // the true case acts. A dead player's auto record is removed instead of saved.
        Debug.Log("pause :" + pauseStatus);

        //バックグラウンドに入った
        if (pauseStatus) {
            //死んでいたらスルー
            if (!PlayerDataController.GetInstance().deathFlg) {
                //データの保存


                NoDeleteDataSave();
                AutoSave();
            } else {
                //前回データ削除(自動)
                RemoveAutoData();
            }
        }
    }


    public static SaveLoadController GetInstance()
    {
        return instance;
    }

    //マニュアル(チェックポイント)データ保存
    public void ManualSave()
    {
        // Also drops any stored ManualPlayerDataNoDelete entry.
        SaveData.Remove("ManualPlayerData");
        SaveData.Remove("ManualPlayerDataNoDelete");

        //セーブ時の時間を入れておく
        PlayerDataController.GetInstance().SetSaveTime(PlayerDataController.GetInstance().playTime);

        // Save time is set to playTime before the snapshot, so the record's saveTimeSec equals its
        // playTime; GetManualSaveTime reads it back.
        PlayerDataClass pd = new PlayerDataClass();
        pd.tutorialSts = PlayerDataController.GetInstance().tutorialSts; //チュートリアルフラグ
        pd.statusLight = PlayerDataController.GetInstance().statusLight; //ライトステータス
        pd.statusTrans = PlayerDataController.GetInstance().statusTrans; //透視ステータス
        pd.playTime = PlayerDataController.GetInstance().playTime; //プレイ時間(秒）
        pd.battery = PlayerDataController.GetInstance().BatteryGet(); //バッテリー残量
        pd.chapter = PlayerDataController.GetInstance().GetChapter(); //章
        pd.savePossible = PlayerDataController.GetInstance().SaveCountGet(); //セーブ可能回数
        pd.freeMag = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_FREE); //無料マグ所持数
        pd.saveTimeSec = PlayerDataController.GetInstance().GetSaveTime(); //セーブ時のプレイ時間（秒）
        pd.walkDist = PlayerDataController.GetInstance().GetWalkDist(); //移動距離
        pd.currentRoom = PlayerDataController.GetInstance().GetCurrentRoom(); //現在部屋
        // The live lists are assigned to the record, not copied.
        pd.hasItemData = PlayerDataController.GetInstance().GetHasItemData(); //所持アイテムリスト
        pd.alreadyItemData = PlayerDataController.GetInstance().GetAlreadyItemData(); //取得済みアイテムリスト

        Dictionary<int, int> dictTemp = PlayerDataController.GetInstance().GetItemPosIdxListAll();
        Dictionary<string, string> dictIdx = new Dictionary<string, string>();
        foreach (KeyValuePair<int, int> p in dictTemp)
        {
            // Both keys and values become strings; for example, entry 5 to 2 is stored as "5" to
            // "2", and ManualLoad parses them back with int.Parse.
            dictIdx.Add(p.Key.ToString(), p.Value.ToString());
        }

        SaveData.Serialization<string, string> serial = new SaveData.Serialization<string, string>(dictIdx);
        // Called explicitly before ToJson, mirroring the OnAfterDeserialize call made on load.
        serial.OnBeforeSerialize();
        string itemPos = JsonUtility.ToJson(serial);
        pd.itemPosIdxData = itemPos; //アイテムの位置情報

        //位置情報を取得し、保存
        MainManageController mainManage = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        if (null != mainManage) {
            pd.playerPos = mainManage.playerObj.transform.position;
        }

        //現在のプレイデータを保存
        SaveData.SetClass<PlayerDataClass>("ManualPlayerData", pd);
        SaveData.Save();
    }

    //マニュアルセーブのセーブ時間を取得
    public int GetManualSaveTime()
    {
        // Reads storage on every call, and returns 0 when no manual record exists.
        SaveData.Load();
        PlayerDataClass pd = SaveData.GetClass<PlayerDataClass>("ManualPlayerData");
        if (null == pd) {
            return 0;
        }

        return pd.saveTimeSec;
    }

    //マニュアル(チェックポイント)データ読込
    public void ManualLoad()
    {
        SaveData.Load();
        PlayerDataClass pd = SaveData.GetClass<PlayerDataClass>("ManualPlayerData");

        // With no record, the method leaves all state untouched.
        if (null == pd) {
            //データが無い
        } else {
            //データ保存
            PlayerDataController.GetInstance().tutorialSts = pd.tutorialSts; //チュートリアルフラグ
            PlayerDataController.GetInstance().statusLight = pd.statusLight; //ライトステータス
            PlayerDataController.GetInstance().statusTrans = pd.statusTrans; //透視ステータス
            PlayerDataController.GetInstance().playTime = pd.playTime; //プレイ時間(秒）
            PlayerDataController.GetInstance().BatterySet(pd.battery); //バッテリー残量
            // The chapter is set before LoadRoomObject below reads it back from
            // PlayerDataController.
            PlayerDataController.GetInstance().SetChapter(pd.chapter); //章
            PlayerDataController.GetInstance().SaveCountSet(pd.savePossible); //セーブ可能回数
            PlayerDataController.GetInstance().SetMagCount(Define.MAG_TYPE_FREE,pd.freeMag); //無料マグ所持数
            PlayerDataController.GetInstance().SetSaveTime(pd.saveTimeSec); //セーブ時のプレイ時間（秒）
            PlayerDataController.GetInstance().SetWalkDist(pd.walkDist); //移動距離
            PlayerDataController.GetInstance().SetCurrentRoom(pd.currentRoom); //現在部屋
            PlayerDataController.GetInstance().SetHasItemData(pd.hasItemData); //所持アイテムリスト
            PlayerDataController.GetInstance().SetAlreadyItemData(pd.alreadyItemData); //取得済みアイテムリスト

            SaveData.Serialization<string, string> serial = JsonUtility.FromJson<SaveData.Serialization<string, string>>(pd.itemPosIdxData);
            serial.OnAfterDeserialize();

            Dictionary<string, string> dictTemp = serial.ToDictionary();
            Dictionary<int, int> dictIdx = new Dictionary<int, int>();
            foreach(var p in dictTemp) {
                // int.Parse throws on a key or value that is not a number.
                dictIdx.Add(int.Parse(p.Key), int.Parse(p.Value));
            }
            PlayerDataController.GetInstance().SetItemPosIdxListAll(dictIdx); //アイテムの位置情報

            MainManageController mainManage = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
            if (null != mainManage) {
                // The player is placed 1.0 above the saved position, while beforePos below
                // receives the unshifted position; a saved y of 0.5 puts the player at 1.5.
                mainManage.playerObj.transform.position = new Vector3(pd.playerPos.x, pd.playerPos.y + 1.0f, pd.playerPos.z);
                mainManage.ShowObjectRoom(pd.currentRoom);
                mainManage.LoadRoomObject(PlayerDataController.GetInstance().GetChapter());
            }
            
            // TimeManageController is looked up on the same MainManageController object.
            TimeManageController timeManage = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
            if (null != timeManage) {
                timeManage.beforePos = pd.playerPos;
            }

        }
    }

    //------------------------------------------------------
    [SerializeField]
    public class PlayerDataClass
    {
        //メイン
        public bool tutorialSts; //チュートリアルフラグ
        public bool statusLight; //ライトステータス
        public bool statusTrans; //透視ステータス
        public int playTime; //プレイ時間(秒）

        public float battery; //バッテリー残量
        public int chapter; //章
        public int savePossible; //セーブ可能回数
        public int freeMag; //無料マグ所持数
        public int saveTimeSec; //セーブ時のプレイ時間（秒）
        public float walkDist; //移動距離
        public int currentRoom; //現在部屋

        public List<int> hasItemData; //所持アイテムリスト
        public List<int> alreadyItemData; //取得済みアイテムリスト
        /// <summary>
        /// Holds the JSON text of the item-position dictionary in string-to-string form, not the
        /// dictionary itself.
        /// </summary>
        public string itemPosIdxData; //アイテムの位置情報
        /// <summary>
        /// Stays the zero vector when no MainManageController component was found during the save.
        /// </summary>
        public Vector3 playerPos; //座標
    }

    //非削除データセーブ
    public void NoDeleteDataSave()
    {
        SaveData.Remove("NoDeletePlayerData");

        PlayerNoDeleteDataClass pd = new PlayerNoDeleteDataClass();
        pd.userId = PlayerDataController.GetInstance().userId; //ユーザーid
        pd.loginHash = PlayerDataController.GetInstance().loginHash; //ログイン認証キー
        pd.adsSts = PlayerDataController.GetInstance().adsSts; //広告フラグ
        pd.payMag = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_PAY); //有料マグ所持数
        pd.totalDeathCount = PlayerDataController.GetInstance().GetTotalDeath(); //累計死亡回数
        pd.movieFlg = PlayerDataController.GetInstance().movieFlg; // 動画フラグ
        // Stored as text to the second, so fractions of a second are lost; NoDeleteDataLoad parses
        // it back with DateTime.Parse.
        pd.movieRecovTimeStr = PlayerDataController.GetInstance().movieRecovTime.ToString("yyyy/MM/dd HH:mm:ss"); // 動画回復時間
        pd.tutorialData = PlayerDataController.GetInstance().GetTutorialDataAll(); //チュートリアルデータ
        Dictionary<int, object> dictTemp = PlayerDataController.GetInstance().GetConfigDataAll();
        Dictionary<string, string> dictConf = new Dictionary<string, string>();
        foreach (KeyValuePair<int, object> p in dictTemp) {
            // Each value goes through ToString, so bools become "True" or "False", which
            // bool.Parse accepts; the camera float is written in the current culture's number
            // format.
            dictConf.Add(p.Key.ToString(), p.Value.ToString());
        }

        SaveData.Serialization<string, string> serial = new SaveData.Serialization<string, string>(dictConf);
        serial.OnBeforeSerialize();
        string jsonTemp = JsonUtility.ToJson(serial);
        pd.configData = jsonTemp; //コンフィグデータ

        //セーブ
        SaveData.SetClass<PlayerNoDeleteDataClass>("NoDeletePlayerData", pd);
        SaveData.Save();
    }

    //非削除データロード
    public void NoDeleteDataLoad()
    {
        SaveData.Load();
        PlayerNoDeleteDataClass pd = SaveData.GetClass<PlayerNoDeleteDataClass>("NoDeletePlayerData");

        // With no record, every field keeps the defaults from InitPlayerData, including the config
        // defaults.
        if (null != pd) {

            //ユーザーデータ読込
            PlayerDataController.GetInstance().userId = pd.userId;
            PlayerDataController.GetInstance().loginHash = pd.loginHash;
            PlayerDataController.GetInstance().adsSts = pd.adsSts;
            PlayerDataController.GetInstance().SetMagCount(Define.MAG_TYPE_PAY, pd.payMag); //有料マグ所持数
            PlayerDataController.GetInstance().SetTotalDeath(pd.totalDeathCount); //累計死亡回数
            PlayerDataController.GetInstance().movieFlg = pd.movieFlg; // 動画フラグ
            // DateTime.Parse throws FormatException if the stored text cannot be parsed.
            PlayerDataController.GetInstance().movieRecovTime = System.DateTime.Parse(pd.movieRecovTimeStr); // 動画回復時間
            PlayerDataController.GetInstance().SetTutorialDataAll(pd.tutorialData); //チュートリアルデータ
            SaveData.Serialization<string, string> serial = JsonUtility.FromJson<SaveData.Serialization<string, string>>(pd.configData);
            serial.OnAfterDeserialize();
            Dictionary<string, string> dictConf = serial.ToDictionary();
            Dictionary<int, object> dictTemp = new Dictionary<int, object>();
            foreach (var p in dictConf)
            {
                // The camera setting is the only float; every other key is parsed as a bool, so a
                // new non-bool setting needs its own branch here.
                if(Define.CONFIG_KEY_CAMERA == int.Parse(p.Key)) {
                    float fValue = float.Parse(p.Value);
                    dictTemp.Add(int.Parse(p.Key), fValue);
                } else {
                    bool bValue = bool.Parse(p.Value);
                    dictTemp.Add(int.Parse(p.Key), bValue);
                }
            }
            // Replaces the whole config dictionary, so a key missing from the saved data is absent
            // afterwards and GetConfigData throws for it.
            PlayerDataController.GetInstance().SetConfigDataAll(dictTemp);
        }
    }

    //マニュアル(チェックポイント)データ削除
    public void RemoveManualData()
    {
        SaveData.Remove("ManualPlayerData");
        // Also zeroes the in-memory save time, so it no longer reflects the removed record.
        PlayerDataController.GetInstance().SetSaveTime(0);
        SaveData.Save();
    }

    //マニュアル(チェックポイント)データチェック
    public bool CheckManualData()
    {
        // Reports only whether a manual record exists, reading storage first.
        SaveData.Load();
        PlayerDataClass pd = SaveData.GetClass<PlayerDataClass>("ManualPlayerData");
        if (null == pd) {
            return false;
        } else {
            return true;
        }
    }

    // ---------------------------------
    //自動データセーブ
    public void AutoSave()
    {
        SaveData.Remove("AutoPlayerData");

        PlayerDataClass pd = new PlayerDataClass();
        pd.tutorialSts = PlayerDataController.GetInstance().tutorialSts; //チュートリアルフラグ
        pd.statusLight = PlayerDataController.GetInstance().statusLight; //ライトステータス
        pd.statusTrans = PlayerDataController.GetInstance().statusTrans; //透視ステータス
        pd.playTime = PlayerDataController.GetInstance().playTime; //プレイ時間(秒）
        pd.battery = PlayerDataController.GetInstance().BatteryGet(); //バッテリー残量
        pd.chapter = PlayerDataController.GetInstance().GetChapter(); //章
        pd.savePossible = PlayerDataController.GetInstance().SaveCountGet(); //セーブ可能回数
        pd.freeMag = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_FREE); //無料マグ所持数
        pd.saveTimeSec = PlayerDataController.GetInstance().GetSaveTime(); //セーブ時のプレイ時間（秒）
        pd.walkDist = PlayerDataController.GetInstance().GetWalkDist(); //移動距離
        // Unlike ManualSave, this does not copy currentRoom, so the auto record carries 0;
        // AutoLoad does not read it back.
        pd.hasItemData = PlayerDataController.GetInstance().GetHasItemData(); //所持アイテムリスト
        pd.alreadyItemData = PlayerDataController.GetInstance().GetAlreadyItemData(); //取得済みアイテムリスト

        Dictionary<int, int> dictTemp = PlayerDataController.GetInstance().GetItemPosIdxListAll();
        Dictionary<string, string> dictIdx = new Dictionary<string, string>();
        foreach (KeyValuePair<int, int> p in dictTemp)
        {
            dictIdx.Add(p.Key.ToString(), p.Value.ToString());
        }

        SaveData.Serialization<string, string> serial = new SaveData.Serialization<string, string>(dictIdx);
        serial.OnBeforeSerialize();
        string itemPos = JsonUtility.ToJson(serial);
        pd.itemPosIdxData = itemPos; //アイテムの位置情報

        //位置情報を取得し、保存
        MainManageController mainManage = GameObject.Find("MainManageController")?.gameObject.GetComponent<MainManageController>();
        if (null != mainManage) {
            pd.playerPos = mainManage.playerObj.transform.position;
        }

        //現在のプレイデータを保存
        SaveData.SetClass<PlayerDataClass>("AutoPlayerData", pd);
        SaveData.Save();
    }

    //自動データロード
    public void AutoLoad()
    {
        SaveData.Load();
        PlayerDataClass pd = SaveData.GetClass<PlayerDataClass>("AutoPlayerData");

        // A missing record leaves state unchanged.
        if (null == pd) {
            //データが無い
        } else {
            //データ保存
            PlayerDataController.GetInstance().tutorialSts = pd.tutorialSts; //チュートリアルフラグ
            PlayerDataController.GetInstance().statusLight = pd.statusLight; //ライトステータス
            PlayerDataController.GetInstance().statusTrans = pd.statusTrans; //透視ステータス
            PlayerDataController.GetInstance().playTime = pd.playTime; //プレイ時間(秒）
            PlayerDataController.GetInstance().BatterySet(pd.battery); //バッテリー残量
            PlayerDataController.GetInstance().SetChapter(pd.chapter); //章
            PlayerDataController.GetInstance().SaveCountSet(pd.savePossible); //セーブ可能回数
            PlayerDataController.GetInstance().SetMagCount(Define.MAG_TYPE_FREE, pd.freeMag); //無料マグ所持数
            PlayerDataController.GetInstance().SetSaveTime(pd.saveTimeSec); //セーブ時のプレイ時間（秒）
            PlayerDataController.GetInstance().SetWalkDist(pd.walkDist); //移動距離
            PlayerDataController.GetInstance().SetHasItemData(pd.hasItemData); //所持アイテムリスト
            PlayerDataController.GetInstance().SetAlreadyItemData(pd.alreadyItemData); //取得済みアイテムリスト

            SaveData.Serialization<string, string> serial = JsonUtility.FromJson<SaveData.Serialization<string, string>>(pd.itemPosIdxData);
            serial.OnAfterDeserialize();

            Dictionary<string, string> dictTemp = serial.ToDictionary();
            Dictionary<int, int> dictIdx = new Dictionary<int, int>();
            foreach (var p in dictTemp)
            {
                dictIdx.Add(int.Parse(p.Key), int.Parse(p.Value));
            }
            PlayerDataController.GetInstance().SetItemPosIdxListAll(dictIdx); //アイテムの位置情報

            // Unlike ManualLoad, this does not move the player or reload rooms; only beforePos
            // receives the saved position.
            TimeManageController timeManage = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
            if (null != timeManage) {
                timeManage.beforePos = pd.playerPos;
            }
        }
    }

    //自動(ロード専用)データ削除
    public void RemoveAutoData()
    {
        // OnApplicationPause calls this when the player is dead, so a resumed session finds no
        // auto record.
        SaveData.Remove("AutoPlayerData");
        SaveData.Save();
    }

    //自動(ロード専用)データチェック
    public bool CheckAutoData()
    {
        // Reads storage first, then reports whether an auto record exists.
        SaveData.Load();
        PlayerDataClass pd = SaveData.GetClass<PlayerDataClass>("AutoPlayerData");
        if (null == pd) {
            return false;
        } else {
            return true;
        }
    }


    /// <summary>
    /// Account-level record under NoDeletePlayerData; configData holds the config dictionary as
    /// JSON strings.
    /// </summary>
    [SerializeField]
    public class PlayerNoDeleteDataClass
    {
        //メイン
        public int userId; //ユーザーid
        public string loginHash;  //ログイン認証キー
        public bool adsSts; // 広告フラグ
        public int payMag; //有料マグ所持数
        public int totalDeathCount; //累計死亡回数
        public bool movieFlg; // 動画フラグ
        public string movieRecovTimeStr; // 動画回復時間
        public string configData; //コンフィグデータ
        public List<int> tutorialData; //チュートリアルデータ
    }
}
