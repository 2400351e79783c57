/*
 * Holds the player's runtime state in one component that persists across scenes: account fields,
 * play flags, battery, chapter, save allowance, free and paid mag counts, item lists, config
 * values and tutorial records. Awake keeps the first instance, resets fields to defaults, then
 * lets SaveLoadController overwrite them from stored records, so the defaults remain only where no
 * record exists. Start launches a coroutine that drains or recharges the battery once per second
 * from statusLight and statusTrans. Other code reaches the state through GetInstance and paired
 * Get/Set methods. The Set...All and Set...Data methods adopt the caller's collection object
 * itself, which is how loads replace whole lists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// プレイヤーデータ管理
/// </summary>

public class PlayerDataController : MonoBehaviour {

    [SerializeField] //インスペクタ
    private int _userId;    //ユーザーid
    [SerializeField] //インスペクタ
    private string _loginHash;  //ログイン認証キー
    [SerializeField] //インスペクタ
    private bool _adsSts; // 広告フラグ

    public int currentScene = 0; //現在のシーンNo
    public bool pauseSts = false; //ポーズフラグ
    public bool tutorialSts = true; //チュートリアルフラグ
    public bool clearSts = false; //クリアフラグ
    public bool statusLight = false;  //ライトステータス
    public bool statusTrans = false; //透視ステータス

    public int playTime = 0; //プレイ時間(秒）
    [SerializeField] //インスペクタ
    private float _battery = 0; //バッテリー残量
    [SerializeField] //インスペクタ
    private int _chapter = 0; //章
    /// <summary>
    /// Starts at Define.SAVE_COUNT. SaveCountReduce floors it at 0 and SaveCountPlus caps it at
    /// Define.MAX_SAVE_COUNT, while SaveCountSet writes any value unchecked; for example, 1 left
    /// minus 3 gives 0.
    /// </summary>
    private int _savePossible = Define.SAVE_COUNT; //セーブ可能回数
    [SerializeField] //インスペクタ
    private int _freeMag = 0; //無料マグ所持数
    [SerializeField] //インスペクタ
    private int _payMag = 0; //有料マグ所持数
    [SerializeField] //インスペクタ
    private int _saveTimeSec = 0; //セーブ時のプレイ時間（秒）
    private float _walkDist = 0; //移動距離
    [SerializeField] //インスペクタ
    private int _currentRoom = 1; //セーブ時の現在部屋
    private bool _deathFlg = false; //死亡フラグ

    [SerializeField] //インスペクタ
    private List<int> _hasItemData = new List<int>(); //所持アイテムリスト
    [SerializeField] //インスペクタ
    private List<int> _alreadyItemData = new List<int>(); //取得済みアイテムリスト
    [SerializeField] //インスペクタ
    private Dictionary<int, int> _itemPosIdxList = new Dictionary<int, int>(); //アイテムの位置情報
    /// <summary>
    /// Values are boxed: the camera key holds a float and every other default key a bool, so
    /// callers of GetConfigData must cast to the matching type, and NoDeleteDataLoad relies on the
    /// same split when parsing.
    /// </summary>
    [SerializeField] //インスペクタ
    private Dictionary<int, object> _configData = new Dictionary<int, object>() { //コンフィグデータ
        {Define.CONFIG_KEY_BGM,true},
        {Define.CONFIG_KEY_SE,true},
        {Define.CONFIG_KEY_VIB,true},
        {Define.CONFIG_KEY_INVERT,false},
        {Define.CONFIG_KEY_CAMERA,0.5f},
        {Define.CONFIG_KEY_RETICLE,true},
        {Define.CONFIG_KEY_BATTERY,false}
    };
    [SerializeField] //インスペクタ
    private List<int> _tutorialData = new List<int>(); //チュートリアルのリスト
    [SerializeField] //インスペクタ
    private int _totalDeathCount; // 累計死亡回数
    [SerializeField] //インスペクタ
    private bool _movieFlg; // 動画フラグ
    [SerializeField] //インスペクタ
    private DateTime _movieRecovTime; // 動画回復時間

    public bool debugMuteki;

    public int userId
    {
        get
        {
            return _userId;
        }

        set
        {
            _userId = value;
        }
    }

    public string loginHash
    {
        get
        {
            return _loginHash;
        }

        set
        {
            _loginHash = value;
        }
    }

    public bool adsSts
    {
        get
        {
            return _adsSts;
        }

        set
        {
            _adsSts = value;
        }
    }

    public bool deathFlg
    {
        get
        {
            return _deathFlg;
        }

        set
        {
            _deathFlg = value;
        }
    }

    public bool movieFlg
    {
        get
        {
            return _movieFlg;
        }

        set
        {
            _movieFlg = value;
        }
    }

    public DateTime movieRecovTime
    {
        get
        {
            return _movieRecovTime;
        }

        set
        {
            _movieRecovTime = value;
        }
    }

    /// <summary>
    /// Set by the first Awake; GetInstance returns null until that Awake has run.
    /// </summary>
    private static PlayerDataController instance = null;

    //起動時実行
    void Awake()
    {
        // The first instance survives scene changes and any later copy destroys its own
        // GameObject. Destroy is deferred to the end of the frame, so a duplicate still runs the
        // init and load calls below, and those loads write into the surviving instance through
        // GetInstance.
        if( null == instance ) { //　初回起動時

            instance = this;

            //シーン切替時に破棄しない
            DontDestroyOnLoad(this.gameObject);
        } else { //　初回以降は破棄
            Destroy(this.gameObject);
        }

        //初期化
        InitPlayerData();

        //セーブデータ初期化
        SaveLoadController.GetInstance().NoDeleteDataLoad();
        // Runs after InitPlayerData and NoDeleteDataLoad, so a stored auto record overrides the
        // defaults just set. Both loads need SaveLoadController's Awake to have run already,
        // because its GetInstance returns null before then.
        SaveLoadController.GetInstance().AutoLoad();



    }

    //最初の1回だけ実行
    void Start () {
        InitRoutine();
    }

    /// <summary>
    /// Starts the battery coroutine by method name with a 1.0-second interval. The string must
    /// match CoroutineMonitorBattery exactly, since a rename is not caught at compile time.
    /// </summary>
    private void InitRoutine()
    {
        //バッテリー監視コルーチンを起動
        StartCoroutine("CoroutineMonitorBattery", 1.0f);
    }

    public static PlayerDataController GetInstance()
    {
        return instance;
    }

    //ライトステータス切替
    public void SwitchLightStatus()
    {
        // ライトステータスがオンの場合
        if (statusLight) {
            // Turning off always succeeds. Turning on needs battery above 0; otherwise the flag
            // stays off and the caller gets no signal.
            statusLight = false;
        } else {
            // 0.1%以上のバッテリーが残っているか
            if (0.0f < _battery) {
                statusLight = true;
            }
        }
    }

    // 透視ステータス切替
    public void SwitchTransStatus()
    {
        // 透視ステータスがオンの場合
        if (statusTrans) {
            // Same rule as SwitchLightStatus: off always, on only with battery above 0.
            statusTrans = false;
        } else {
            // 0.1%以上のバッテリーが残っているか
            if (0.0f < _battery) {
                statusTrans = true;
            }
        }
    }

    //取得済みアイテムチェック
    public bool CheckAlreadyItem(int itemId)
    {
        return _alreadyItemData.Contains(itemId);
    }

    //取得済みアイテム更新(ライト、透視を除く)
    public void UpdateAlreadyItem(int itemId)
    {
        // Skips ids already recorded, so the list holds each id once.
        if (!CheckAlreadyItem(itemId)) {
            _alreadyItemData.Add(itemId);
        }
    }

    //取得済みアイテムリストを取得
    public List<int> GetAlreadyItemData()
    {
        return _alreadyItemData;
    }

    //取得済みアイテムリストを保存
    public void SetAlreadyItemData(List<int> rList)
    {
        // Adopts the caller's list object, so later changes through either reference affect the
        // same data.
        _alreadyItemData = rList;
    }

    //アイテムの位置情報を取得
    public int GetItemPosIdxList(int itemId)
    {
        // -1 marks an id with no stored index.
        int ret = -1;
        if (_itemPosIdxList.ContainsKey(itemId)) {
            ret = _itemPosIdxList[itemId];
        }

        return ret;
    }

    //アイテムの位置情報を保存
    public void SetItemPosIdxList(int itemId, int idx)
    {

        // The first write wins: a second call for the same id is ignored rather than overwriting.
        if (!_itemPosIdxList.ContainsKey(itemId)) {
            _itemPosIdxList.Add(itemId, idx);
        }
    }

    public Dictionary<int, int> GetItemPosIdxListAll()
    {
        return _itemPosIdxList;
    }

    public void SetItemPosIdxListAll(Dictionary<int, int> idxList)
    {
        _itemPosIdxList = idxList;
    }

    //所持アイテムチェック
    public bool CheckHasItem(int itemId)
    {
        return _hasItemData.Contains(itemId);
    }

    //アイテム取得
    public bool GetItem(int itemId)
    {
        //マグ(回復対象)は所持制限なし
        if (itemId == Define.ITEM_BATTERY) {
            // A battery pickup adds BATTERY_MAX, which BatteryPlus caps at the maximum, and is not
            // added to the held list. The method returns false for it, so true means only a newly
            // held item.
            BatteryPlus(Define.BATTERY_MAX);
        } else {
            //所持していなかったら所持アイテムに登録
            if (!CheckHasItem(itemId)) {
                _hasItemData.Add(itemId);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts how many ids in iList are currently held; an id repeated in iList is counted each
    /// time.
    /// </summary>
    public int GetHasItemCountByEventId(List<ExcelGameData.ItemInfo> iList)
    {
        int cnt = 0;

        foreach (ExcelGameData.ItemInfo item in iList) {
            if (CheckHasItem(item.itemId)) {
                cnt++;
            }
        }

        return cnt;
    }

    //新規所持アイテムチェック
    public int CheckNewItem()
    {
        // Returns the first held id, in list order, that is not in the already-obtained list. It
        // returns 0 when none qualifies, so 0 is the "nothing new" value.
        int ret = 0;
        foreach (int k in _hasItemData) {
            if (!CheckAlreadyItem(k)) {
                ret = k;
                break;
            }
        }

        return ret;
    }

    //所持アイテムリストを取得
    public List<int> GetHasItemData()
    {
        return _hasItemData;
    }

    // メモリーの所持アイテムリストを取得
    public List<int> GetHasMemoryItemData()
    {
        // Builds a fresh list, so callers can change the result without touching the held list;
        // the three Define ids below are left out.
        List<int> ret = new List<int>();

        // ローカルコピー
        foreach (int k in _hasItemData) {
            // 1,2,3(透視・ライト・マグ)以外のIDを対象リストにコピー
            if (Define.ITEM_SPOTLIGHT != k && Define.ITEM_TRANSCEIVER != k && Define.ITEM_STAFFROOM_KEY != k) {
                ret.Add(k);
            }
        }

        // 所持メモリーアイテムリスト
        return ret;
    }

    //所持アイテムリストを保存
    public void SetHasItemData(List<int> hasList)
    {
        _hasItemData = hasList;
    }

    //バッテリー値を減らす
    public float BatteryReduce(float v)
    {
        // Subtracts, then floors at 0; for example, battery 1.5 minus 2 gives 0, not -0.5.
        _battery = _battery - v;
        if(0 > _battery) {
            _battery = 0.0f;
        }

        return _battery;
    }

    //バッテリーチャージ
    public float BatteryPlus(float v)
    {
        _battery = _battery + v;
        // Caps at Define.BATTERY_MAX and returns the stored value after capping.
        if (Define.BATTERY_MAX < _battery) {
            _battery = Define.BATTERY_MAX;
        }

        return _battery;
    }

    //バッテリー値を取得
    public float BatteryGet()
    {
        return _battery;
    }

    //バッテリー値を設定(ロード用)
    public void BatterySet(float b)
    {
        // Writes the value without bounds, unlike BatteryReduce and BatteryPlus.
        _battery = b;
    }

    //章進行チェック
    public bool CheckChapter(int ch)
    {
        // Returns true and updates only when the chapter changes. At chapter 2, CheckChapter(3)
        // sets 3 and returns true; a second CheckChapter(3) returns false.
        if(_chapter == ch) {
            return false;
        }
        _chapter = ch;
        return true;
    }

    public int GetChapter()
    {
        return _chapter;
    }

    public void SetChapter(int ch)
    {
        _chapter = ch;
    }

    //セーブ回数を減らす
    public int SaveCountReduce(int s)
    {
        _savePossible = _savePossible - s;
        if (0 > _savePossible) {
            _savePossible = 0;
        }

        return _savePossible;
    }

    //セーブ回数を増やす
    public int SaveCountPlus(int s)
    {
        _savePossible = _savePossible + s;
        if (Define.MAX_SAVE_COUNT < _savePossible) {
            _savePossible = Define.MAX_SAVE_COUNT;
        }

        return _savePossible;
    }

    //セーブ可能回数を取得
    public int SaveCountGet()
    {
        return _savePossible;
    }

    //セーブ可能回数を設定(ロード用)
    public void SaveCountSet(int s)
    {
        _savePossible = s;
    }

    //プレイ時間
    public int GetSaveTime()
    {
        return _saveTimeSec;
    }

    public void SetSaveTime(int s)
    {
        _saveTimeSec = s;
    }

    //移動距離
    public float GetWalkDist()
    {
        return _walkDist;
    }

    public void SetWalkDist(float d)
    {
        _walkDist = d;
    }

    public void PlusWalkDist(float d)
    {
        _walkDist = _walkDist + d;
    }

    //現在部屋
    public void SetCurrentRoom(int cId)
    {
        _currentRoom = cId;
    }

    public int GetCurrentRoom()
    {
        return _currentRoom;
    }

    // 累計死亡回数
    public int GetTotalDeath()
    {
        return _totalDeathCount;
    }

    public void SetTotalDeath(int d)
    {
        _totalDeathCount = d;
    }

    public void PlusTotalDeath(int d)
    {
        _totalDeathCount = _totalDeathCount + d;
    }

    //マグ所持数
    public int GetMagCount(int type = 0)
    {
        // A type value that matches none of the three branches returns 0.
        int cnt = 0;
        //合計
        if (Define.MAG_TYPE_BOTH == type) {
            cnt = _freeMag + _payMag;
        //無料
        } else if (Define.MAG_TYPE_FREE == type) {
            cnt = _freeMag;
        //有料
        } else if(Define.MAG_TYPE_PAY == type) {
            cnt = _payMag;
        }
        return cnt;
    }

    //マグ数設定(ロード用)
    public void SetMagCount(int type, int cnt)
    {
        // Only the FREE and PAY types are written; any other type is ignored.
        if (Define.MAG_TYPE_FREE == type) {
            _freeMag = cnt;
        } else if (Define.MAG_TYPE_PAY == type) {
            _payMag = cnt;
        }
    }

    //マグ追加
    public void PlusMagCount(int type, int cnt)
    {
        if (Define.MAG_TYPE_FREE == type) {
            _freeMag = _freeMag + cnt;
            // If the combined total would exceed Define.MAX_MAG_COUNT, the whole addition is
            // undone rather than clamped. With free 3, paid 5 and a cap of 10, adding 4 free gives
            // 12, so free goes back to 3.
            if(_freeMag + _payMag > Define.MAX_MAG_COUNT) {
                _freeMag -= cnt;
            }
        } else if (Define.MAG_TYPE_PAY == type) {
            _payMag = _payMag + cnt;
            if (_freeMag + _payMag > Define.MAX_MAG_COUNT) {
                _payMag -= cnt;
            }
        }
    }

    //マグ減らす(無料優先)
    public void SubMagCount(int cnt)
    {
        int main_cnt = cnt;
        // Free mags are spent first. For example, with free 2, paid 10 and cnt 5, main_cnt becomes
        // 3, free becomes 0 and paid becomes 7.
        if (main_cnt <= _freeMag) {
            _freeMag = _freeMag - cnt;
        }
        else {
            main_cnt = main_cnt - _freeMag;
            _freeMag = 0;
            _payMag = _payMag - main_cnt;
            // Runs only when paid mags were spent, sending the new paid count as a string to
            // WebManageController; spending covered by free mags alone makes no call.
            WebManageController.GetInstance().SetMagatamaCount(_payMag.ToString(), null);
        }

    }

    // コンフィグデータ設定値 取得
    public object GetConfigData(int confKey)
    {
        // The Dictionary indexer throws KeyNotFoundException for a key that is not present.
        return _configData[confKey];
    }

    // コンフィグデータ設定値 設定
    public void SetConfigData(int confKey, object val)
    {
        // Adds the key if it is absent; otherwise replaces its value.
        _configData[confKey] = val;
    }

    // コンフィグデータ設定値 取得(Dict全て)
    public Dictionary<int, object> GetConfigDataAll()
    {
        return _configData;
    }

    // コンフィグデータ設定値 設定(ロード用)
    public void SetConfigDataAll(Dictionary<int, object> conDict)
    {
        _configData = conDict;
    }

    // チュートリアルデータ
    public int GetTutorialDataById(int tId)
    {
        // Returns tId itself when it is recorded and -1 otherwise, so callers test against -1.
        int ret = -1;

        if (_tutorialData.Contains(tId)) {
            ret = tId;
        }

        return ret;
    }

    public void SetTutorialDataById(int tId)
    {
        // Each tutorial id is stored once.
        if (!_tutorialData.Contains(tId)) {
            _tutorialData.Add(tId);
        }
    }

    public List<int> GetTutorialDataAll()
    {
        return _tutorialData;
    }

    public void SetTutorialDataAll(List<int> tutoList)
    {
        _tutorialData = tutoList;
    }

    //ステータスを初期化
    public void ResetPlayerData()
    {
        // Resets run state for a new game and refills the battery to Define.BATTERY_MAX. Account
        // fields, paid mags, total deaths, movie fields, currentScene, saveTimeSec, config and
        // tutorial records are left unchanged.
        pauseSts = false;
        tutorialSts = true;
        clearSts = false;
        statusLight = false;
        statusTrans = false;
        _battery = Define.BATTERY_MAX;
        _deathFlg = false;
        // Clear empties the list objects in place, so any reference handed out by the Get methods
        // is emptied too.
        _hasItemData.Clear();
        _alreadyItemData.Clear();
        _itemPosIdxList.Clear();
        _savePossible = Define.SAVE_COUNT;
        _freeMag = 0;
        _chapter = 0;
        _walkDist = 0.0f;
        _currentRoom = 1;
        playTime = 0;
    }

    //--------------------------------------------------
    private IEnumerator CoroutineMonitorBattery(float t)
    {
        while (true) {
            // Waits t seconds per tick (1.0 from InitRoutine); the loop ends only when the
            // coroutine is stopped or the object is destroyed.
            yield return new WaitForSeconds(t);

            //ポーズ中はストップ
            if (pauseSts) {
                // A paused tick changes nothing: no drain and no recharge.
                continue;
            }

            float consumption = 0.0f;

            float ba;
            // When idle, the battery recharges 2 per tick up to the cap. Otherwise each active
            // mode drains 1, so light and trans together drain 2 per tick.
            if (!statusLight && !statusTrans) {
                ba = BatteryPlus(2.0f);
            } else {
                if (statusLight) {
                    consumption++;
                }
                if (statusTrans) {
                    consumption++;
                }
                ba = BatteryReduce(consumption);
            }

            // At 0 both modes switch off. With both on and 3 left, one tick gives 1; the next
            // gives 1 minus 2, floored to 0, and both flags clear.
            if (0.0f >= ba) {
                statusLight = false;
                statusTrans = false;
            }
        }
    }

    //プレイヤーデータを初期化
    private void InitPlayerData()
    {

        //ユーザー情報 + 累積死亡回数
        _userId = 0;
        // Sets the defaults that the loads in Awake may then overwrite. The battery starts at the
        // literal 100 here, and item lists, config and tutorial data are not touched.
        _loginHash = string.Empty;
        _adsSts = false;
        _payMag = 0;
        _totalDeathCount = 0;
        _movieFlg = false;

        //それ以外
        currentScene = Define.SCENE_TITLE;
        pauseSts = false;
        tutorialSts = true;
        clearSts = false;
        statusLight = false;
        statusTrans = false;
        _battery = 100;
        _savePossible = Define.SAVE_COUNT;
        _freeMag = 0;
        _saveTimeSec = 0;
        _currentRoom = 1;
        _deathFlg = false;
    }

    //デバッグ用 プレイヤーデータを初期化
    private void DebugInitData()
    {

        //ユーザー情報
        _userId = 0;
        // Sets the same fields to the same values as InitPlayerData.
        _loginHash = string.Empty;
        _adsSts = false;

        //それ以外
        currentScene = Define.SCENE_TITLE;
        pauseSts = false;
        tutorialSts = true;
        clearSts = false;
        statusLight = false; 
        statusTrans = false;
        _battery = 100;
        _savePossible = Define.SAVE_COUNT;
        _freeMag = 0;
        _saveTimeSec = 0;
        _currentRoom = 1;
        _payMag = 0;
        _totalDeathCount = 0;
        _deathFlg = false;
        _movieFlg = false;
    }
}
