/*
 * Runs the main play scene. Awake indexes the Room-tagged children of rootScene by room id. Start
 * then replays the chapter events up to the saved chapter, which sets door locks, lights,
 * shutters, prohibition markers and item pickups in those rooms. Game state such as chapter,
 * pause, clear, death, tutorial and held items lives in the PlayerDataController singleton, which
 * this class reads and writes. UI goes through the UIManageView on canvasUI and sound goes through
 * AudioManager. Two one-second coroutines keep the light and interference effects in step with
 * status flags, and CreateEnemy keeps at most one enemy alive, spawning it away from the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SocialPlatforms;

/* -----------------------------------------------------
 * メイン管理クラス
 * -----------------------------------------------------
 */
public class MainManageController : MonoBehaviour {

    /// <summary>
    /// rootScene is the parent whose Room-tagged children Awake indexes and FindRoomObj scans, and
    /// it also becomes the parent of every spawned enemy.
    /// </summary>
    public GameObject     rootScene;
    /// <summary>
    /// canvasUI carries the UIManageView component that every popup, icon, message and menu call in
    /// this class goes through.
    /// </summary>
    public GameObject     canvasUI;
    /// <summary>
    /// playerObj must carry FirstPersonControllerEx (for camera sensitivity), a SphereCollider and
    /// a Rigidbody; its transform is moved by the two position reset methods.
    /// </summary>
    public GameObject     playerObj;
    /// <summary>
    /// lightObj holds the Light component that SwitchLight enables or disables on each monitor
    /// tick.
    /// </summary>
    public GameObject     lightObj;
    public GameObject     transObj;
    /// <summary>
    /// enemyObj holds the single live enemy. CreateEnemy destroys any previous enemy before
    /// assigning a new one. The null checks on it rely on Unity's overloaded equality, under which
    /// a destroyed object compares equal to null once destruction has happened.
    /// </summary>
    public GameObject     enemyObj;

    /// <summary>
    /// Maps room id to room GameObject and is filled once in Awake. The whole-map loops below
    /// iterate this dictionary, while single-room lookups go through FindRoomObj's hierarchy scan
    /// instead.
    /// </summary>
    public Dictionary<int, GameObject> roomObjList = new Dictionary<int, GameObject> ();

    /// <summary>
    /// Found by name in Start and used only by StartTutorialEnd to log the tutorial-end event.
    /// </summary>
    GoogleAnalyticsV4 _analytics;

    /// <summary>
    /// This pitch is passed to PlayTransBGM each time interference is switched on in the main
    /// scene.
    /// </summary>
    [SerializeField]float _hazardPitch;

    /// <summary>
    /// Both factories are taken from this same GameObject in Start; _itemFactory builds pickups and
    /// tap icons, and _eneFactory builds enemy objects.
    /// </summary>
    EnemyFactory _eneFactory;
    ItemFactory _itemFactory;

    /* -----------------------------------------------------
     * 初回起動呼び込み
     * -----------------------------------------------------
     */
    void Awake ()
    {

        // Awake runs before Start, so the dictionary is ready before LoadRoomObject replays
        // events. Each Room child needs a RoomObjectView with rInfo set, and each must carry a
        // distinct roomId, because Dictionary.Add throws ArgumentException on a repeated key.
        foreach (Transform child in rootScene.transform) {
            if(child.gameObject.tag.Equals("Room"))
            {
                int rId = child.gameObject.GetComponent<RoomObjectView>().rInfo.roomId;

                roomObjList.Add(rId, child.gameObject);
            }
        }
    }
    /* -----------------------------------------------------
     * ゲーム開始直後呼び込み
     * -----------------------------------------------------
     */
    void Start ()
    {
        // プレイヤー視点調整
        InitCameraSensitive ();

        // These are fetched before LoadRoomObject below, because its chapter replay creates items
        // through _itemFactory; moving them after that call would leave the factory unassigned
        // during the replay.
        _eneFactory  = GetComponent<EnemyFactory>();
        _itemFactory = GetComponent<ItemFactory>();

        // コルーチン生成
        StartCoroutine("CoroutineMonitorSpotLight" , 1.0f);
        // The string overload with an argument starts each monitor with t = 1.0f, so both poll
        // once per second. Their loops never exit, so they run for the lifetime of this object.
        StartCoroutine("CoroutineMonitorTransceiver" , 1.0f);

        // Rebuilds the map for the saved chapter without showing progress messages, because
        // LoadRoomObject calls StartChapterEvent with disp set to false.
        LoadRoomObject(PlayerDataController.GetInstance().GetChapter());

        // The sphere collider is switched on half a second after Start through Invoke rather than
        // during Start; the method name string must match InvokeActivePlayerCollider exactly.
        Invoke("InvokeActivePlayerCollider", 0.5f);

        // GameObject.Find matches by name, so a GameObject named GAv4 with a GoogleAnalyticsV4
        // component must exist in the scene when Start runs.
        _analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
    }

    // フォーカス状態監視
    void OnApplicationPause(bool pauseStatus) {

        // Unity passes true when the app goes to the background and false when it returns. Nothing
        // is done on pause.
        if(pauseStatus){
        } else {

            // An interstitial ad is shown only when the app resumes from pause, only if adsSts is
            // false, and only while currentScene is SCENE_MAIN.
            if(!PlayerDataController.GetInstance().adsSts && PlayerDataController.GetInstance().currentScene == Define.SCENE_MAIN)
            {
                //広告表示
                AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(1);
            }
        }
    }

    /* -----------------------------------------------------
     * プレイヤー視点調整初期化
     * -----------------------------------------------------
     */
    public void InitCameraSensitive()
    {
        // GetConfigData returns an object, so the stored value must really be a float here and a
        // bool for the invert key, or the unboxing cast throws InvalidCastException.
        float camSen = (float) PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_CAMERA);
        MouseLook cam = playerObj.GetComponent<FirstPersonControllerEx>().m_MouseLook;

        // Both axes are derived from the one stored value. For example, a stored 2.0 gives X = 2.0
        // × CONFIG_CAMERA_SENSE_DOUBLE_X and Y = 2.0 × CONFIG_CAMERA_SENSE_DOUBLE_Y.
        cam.XSensitivity = camSen * Define.CONFIG_CAMERA_SENSE_DOUBLE_X;
        cam.YSensitivity = camSen * Define.CONFIG_CAMERA_SENSE_DOUBLE_Y;

        if((bool) PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_INVERT))
        {
            // Inversion flips only the Y axis, so a Y sensitivity of s becomes -s. Y is recomputed
            // from the config just above before this negation, so calling this method repeatedly
            // does not toggle the sign back and forth.
            cam.YSensitivity = cam.YSensitivity * -1.0f;
        }
    }
    
    /* -----------------------------------------------------
     * プレイヤーコライダーアクティベート
     * -----------------------------------------------------
     */
    public void InvokeActivePlayerCollider()
    {
        // With isKinematic set to true, physics forces no longer move the rigidbody, while the
        // newly enabled sphere collider still takes part in collision and trigger detection.
        playerObj.GetComponent<SphereCollider>().enabled = true;
        playerObj.GetComponent<Rigidbody>().isKinematic = true;
    }

    /* -----------------------------------------------------
     * 敵ポップアップ表示呼び出し
     * -----------------------------------------------------
     */
    public void InvokeDispHelpEnemy()
    {
        // These three popup methods are Invoke targets that StartTutorialEnd and StartChapterEvent
        // call by name string with a 5-second delay. Renaming any of them breaks those delayed
        // calls without a compile error.
        canvasUI.GetComponent<UIManageView>().DispPopupHelpEnemy();
    }

    /* -----------------------------------------------------
     * 禁則ポップアップ表示呼び出し
     * -----------------------------------------------------
     */
    public void InvokeDispHelpProhibition()
    {
        canvasUI.GetComponent<UIManageView>().DispPopupHelpProhibition();
    }

    /* -----------------------------------------------------
     * ステルスポップアップ表示呼び出し
     * -----------------------------------------------------
     */
    public void InvokeDispHelpStealth()
    {
        canvasUI.GetComponent<UIManageView>().DispPopupHelpStealth();
    }

    /* -----------------------------------------------------
     * ルームオブジェクト呼び出し
     * -----------------------------------------------------
     */
    public void LoadRoomObject(int chapNo)
    {
        // チュートリアルキー位置調整
        if(PlayerDataController.GetInstance().tutorialSts && PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_SPOTLIGHT))
        {
            // During the tutorial, once the spotlight is held, every Item-tagged child of the
            // entrance room is destroyed so the pickup does not show again. The entrance room must
            // exist, because the result of FindRoomObj is used directly here.
            GameObject roomObj = FindRoomObj(Define.ROOM_ENTRANCE);
            
            foreach (Transform child in roomObj.transform) {
                if(child.gameObject.tag.Equals("Item"))
                {
                    Destroy(child.gameObject);
                }
            }
        }

        // The loop replays every chapter from 1 up to the saved one. For example, chapNo 3 calls
        // StartChapterEvent(1, false), then (2, false), then (3, false). Each call starts by
        // destroying Item-tagged room children, so those objects do not outlast the next call. A
        // chapNo of 0 replays nothing, and a chapNo of 7 ends in the game-finished path.
        for(int i = 1; i <= chapNo; i++)
        {
            StartChapterEvent(i, false);
        }
        
        // Clearing pauseSts after the replay lets both monitor coroutines resume applying the
        // light and interference status.
        PlayerDataController.GetInstance().pauseSts   = false;

        // 敵破棄
        if(null != enemyObj)
        {
            // Destroy does not set the field to null. Later null checks still see the enemy as
            // gone, because Unity's equality reports destroyed objects as null.
            Destroy(enemyObj);
        }
    }

    /* -----------------------------------------------------
     * ライトを点灯/消灯する
     * -----------------------------------------------------
     */
    public void SwitchLight(bool st)
    {
        // SwitchLight is called every second by CoroutineMonitorSpotLight while the game is not
        // paused, so the Light component keeps following statusLight.
        if(st)
        {
            lightObj.GetComponent<Light>().enabled = true;
        }
        else
        {
            lightObj.GetComponent<Light>().enabled = false;
        }

        // The icon refresh runs on every call, whichever branch was taken.
        canvasUI.GetComponent<UIManageView>().InitLightIcon();
    }

    /* -----------------------------------------------------
     * 電波干渉を点灯/消灯する
     * -----------------------------------------------------
     */
    public void SwitchTransceiver(bool st)
    {
        // 電波干渉可視化
        if(st)
        {
            // The interference music plays only while currentScene is SCENE_MAIN, but it is stopped
            // whatever the scene is.
            if(PlayerDataController.GetInstance().currentScene == Define.SCENE_MAIN)
            {
                // The monitor calls this once per second while statusTrans is true, so
                // PlayTransBGM is requested on each tick in the main scene.
                SingletonMonoBehaviour<AudioManager>.Instance.PlayTransBGM(_hazardPitch);
            }
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.StopTransBGM();
        }

        // The transceiver icon is refreshed on every call, whichever branch was taken.
        canvasUI.GetComponent<UIManageView>().InitTransIcon();
    }

    /* -----------------------------------------------------
     * 敵生成
     * -----------------------------------------------------
     */
    public void CreateEnemy(int eneId)
    {
        // clearSts is set by ExecGameFinished. This guard blocks every spawn after the game is
        // cleared, including the one the death countdown triggers.
        if(PlayerDataController.GetInstance().clearSts)
        {
            return;
        }

        if(null != enemyObj)
        {
            Destroy(enemyObj);
        }

        // The data row is looked up by the requested id, but the switch below branches on
        // eneInfo.enemyId from that row rather than on eneId.
        ExcelGameData.EnemyInfo eneInfo = ExcelDataController.GetInstance().GetEnemyById(eneId);

        enemyObj = _eneFactory.CreateEnemyObject(eneId);
        // SetParent with worldPositionStays set to false keeps the factory's local values, and the
        // scale is then forced to 1 so the parent's scale is not compounded.
        enemyObj.transform.SetParent (rootScene.transform, false);
        enemyObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

        enemyObj.name = "Enemy_" + eneId;

        // The respawn points come from the table rows for the room the player is in now.
        List<ExcelGameData.RespawnInfo> respawnInfo = ExcelDataController.GetInstance().GetRespawnListByRoomId(PlayerDataController.GetInstance().GetCurrentRoom());

        int dangorIdx = 0;
        // This search finds the respawn point nearest the player. Starting at 100 means a point
        // 100 or more away never replaces the default index 0. For example, distances of 40, 8 and
        // 25 select index 1, the point at 8.
        float dangorDis = 100f;
        for(int i = 0; i < respawnInfo.Count; i++) {
            float dis = Vector3.Distance (respawnInfo[i].pos, playerObj.transform.position);

            if(dangorDis > dis) {
                dangorIdx = i;
                dangorDis = dis;
            }
        }
        // Removing the nearest point keeps the enemy from appearing next to the player. The room
        // needs at least two respawn points so that one is left for the random pick below.
        respawnInfo.RemoveAt (dangorIdx);

        // Unity's int Random.Range excludes its maximum, so the index falls in 0 through Count-1
        // of the shortened list.
        enemyObj.transform.position = respawnInfo[UnityEngine.Random.Range (0, respawnInfo.Count)].pos;

        // Each enemy kind gets its own controller, which is then initialised with the same data
        // row. An enemyId that matches no case leaves the enemy with no controller.
        switch (eneInfo.enemyId)
        {
            case Define.ENEMY_1_NORMAL:
                enemyObj.AddComponent<EnemyNormalController>();
                enemyObj.GetComponent<EnemyNormalController>().InitEnemyData(eneInfo);
                break;
            case Define.ENEMY_2_LIGHT_LOVE:
                enemyObj.AddComponent<EnemyLightLoveController>();
                enemyObj.GetComponent<EnemyLightLoveController>().InitEnemyData(eneInfo);
                break;
            case Define.ENEMY_3_STEALTH:
                enemyObj.AddComponent<EnemyStealthController>();
                enemyObj.GetComponent<EnemyStealthController>().InitEnemyData(eneInfo);
                break;
            case Define.ENEMY_4_DEATH:
                enemyObj.AddComponent<EnemyDeathController>();
                enemyObj.GetComponent<EnemyDeathController>().InitEnemyData(eneInfo);
                break;
            default:
                break;
        }

        // The spawn switches to the enemy BGM with the fast fade, vibrates the device and hides
        // the menu.
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_ENEMY, AudioManager.BGM_FADE_SPEED_RATE_HIGH);

        MobileController.GetInstance().StartVibration();
        canvasUI.GetComponent<UIManageView>().HideMenu();
	}

    /* -----------------------------------------------------
     * ルームオブジェクト検索
     * -----------------------------------------------------
     */
    public GameObject FindRoomObj(int roomId)
    {
        // FindRoomObj scans the direct children of rootScene on each call and returns the first
        // Room child with a matching id. It returns null when there is no match, and the
        // single-room methods below check for that before use.
        GameObject rObj = null;

        foreach (Transform child in rootScene.transform) {
            if(child.gameObject.tag.Equals("Room"))
            {
                int rId = child.gameObject.GetComponent<RoomObjectView>().rInfo.roomId;

                if(rId == roomId)
                {
                    rObj = child.gameObject;
                    break;
                }
            }
        }

        return rObj;
    }
    
    /* -----------------------------------------------------
     * ルームオブジェクト全てのオブジェクト非表示にする
     * -----------------------------------------------------
     */
    public void HideObjectRoom(int roomId)
    {
        GameObject rObj = FindRoomObj(roomId);

        if(null == rObj)
        {
            return;
        }

        foreach(Transform child in rObj.transform)
        {
            // Door and Shutter children stay active, so hidden rooms still show their doors and
            // shutters. UpdateObjectRoom relies on this when it hides every room before showing
            // the visible ones.
            if(!child.gameObject.tag.Equals("Door") && !child.gameObject.tag.Equals("Shutter"))
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /* -----------------------------------------------------
     * ルームオブジェクト全てのオブジェクトドアのみ閉める
     * -----------------------------------------------------
     */
    public void CloseObjectRoomDoor(int roomId)
    {
        GameObject rObj = FindRoomObj(roomId);
        
        if(null == rObj)
        {
            return;
        }
        
        foreach(Transform child in rObj.transform)
        {
            // Every Door-tagged direct child of the room gets CloseDoor; children nested deeper
            // are not visited.
            if(child.gameObject.tag.Equals("Door"))
            {
                child.gameObject.GetComponent<DoorObjectView>().CloseDoor();
            }
        }
    }

    /* -----------------------------------------------------
     * ルームオブジェクト全てのオブジェクト表示にする
     * -----------------------------------------------------
     */
    public void ShowObjectRoom(int roomId)
    {
        GameObject rObj = FindRoomObj(roomId);

        if(null == rObj)
        {
            return;
        }

        foreach(Transform child in rObj.transform)
        {
            if(child.gameObject.tag.Equals("Prohibition"))
            {
                // Prohibition and Light children follow the room view's flags. StartChapterEvent
                // sets those flags for death-room and light events, and DefaultObjectRoom and
                // TurnOnLightAllRoom reset them.
                if(rObj.GetComponent<RoomObjectView>()._isProhibition)
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if(child.gameObject.tag.Equals("Light"))
            {
                if(rObj.GetComponent<RoomObjectView>()._isLight)
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
            else if(child.gameObject.tag.Equals("File"))
            {
                child.gameObject.SetActive(true);

                // FindChild looks only at direct children by name, so a tap icon is added once and
                // repeated ShowObjectRoom calls do not stack copies. This check finds the icon
                // only if the factory's object is named TapIconFile.
                if(null == child.gameObject.transform.FindChild("TapIconFile"))
                {
                    GameObject tapIconFile = _itemFactory.CreateTapIconFile();
                    tapIconFile.transform.SetParent(child.gameObject.transform, false);
                    // The icon sits 0.4 units toward local -Z of the file object and is rotated to
                    // match it.
                    tapIconFile.transform.localPosition = new Vector3(0.0f, 0.0f, -0.4f);
                    tapIconFile.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 270.0f);
                }
            }
            else if (child.gameObject.tag.Equals("Shutter") && 3 <= PlayerDataController.GetInstance().GetChapter())
            {
                child.gameObject.SetActive(false);
            }
            else if (child.gameObject.tag.Equals("Door"))
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    /* -----------------------------------------------------
     * 全ルームオブジェクトを初期状態に戻す
     * -----------------------------------------------------
     */
    public void DefaultObjectRoom()
    {
        foreach(KeyValuePair<int, GameObject> pair in roomObjList)
        {
            // These are the starting room flags: lights on and no prohibition markers, which
            // ShowObjectRoom reads later.
            pair.Value.GetComponent<RoomObjectView>()._isLight = true;
            pair.Value.GetComponent<RoomObjectView>()._isProhibition = false;

            // ドア通常開放
            foreach(Transform child in pair.Value.transform)
            {
                if(child.gameObject.tag.Equals("Door"))
                {
                    // Doors of the kitchen and the refresh room get lock state 98, the staff room's
                    // door opens with the staff room key, and all other doors are set to 0.
                    if(pair.Value.GetComponent<RoomObjectView>().rInfo.roomId == Define.ROOM_KITCHEN)
                    {
                        child.gameObject.GetComponent<DoorObjectView>().SetLockSts(98);
                    }
                    else if(pair.Value.GetComponent<RoomObjectView>().rInfo.roomId == Define.ROOM_REFLESH)
                    {
                        child.gameObject.GetComponent<DoorObjectView>().SetLockSts(98);
                    }
                    else if(pair.Value.GetComponent<RoomObjectView>().rInfo.roomId == Define.ROOM_STAFF)
                    {
                        child.gameObject.GetComponent<DoorObjectView>().SetLockSts(Define.ITEM_STAFFROOM_KEY);
                    }
                    else
                    {
                        // 全て開放
                        child.gameObject.GetComponent<DoorObjectView>().SetLockSts(0);
                    }
                }
            }
        }
    }

    /* -----------------------------------------------------
     * プレイヤーのいるルームオブジェクトを更新
     * -----------------------------------------------------
     */
    public void UpdateObjectRoom(int rId)
    {
        // The table rows for the player's current room list which other rooms' contents are
        // visible from it.
        List<ExcelGameData.RoomMngInfo> rmList = ExcelDataController.GetInstance().GetRoomMngListByRoomId(PlayerDataController.GetInstance().GetCurrentRoom());

        // The method acts only when the room passed in is the player's current room; any other id
        // returns without changing anything.
        if(rId != PlayerDataController.GetInstance().GetCurrentRoom())
        {
            return;
        }

        // The contents of every room are hidden first, then only the listed rooms are shown. For
        // example, if the current room is A and its rows list B and C, only A, B and C show their
        // contents. A dispId with no room object is skipped.
        foreach(KeyValuePair<int, GameObject> pair in roomObjList)
        {
            HideObjectRoom(pair.Value.GetComponent<RoomObjectView>().rInfo.roomId);
        }

        foreach(ExcelGameData.RoomMngInfo info in rmList)
        {
            if(null != FindRoomObj(info.dispId))
            {
                ShowObjectRoom(info.dispId);
            }
        }

        // The current room is shown last, even when its own id is not in the table rows.
        ShowObjectRoom(PlayerDataController.GetInstance().GetCurrentRoom());
    }

    /* -----------------------------------------------------
     * 敵生成
     * -----------------------------------------------------
     */
    public void SelectCreateEnemy()
    {
        // The candidate enemy kinds depend on the chapter. Chapters 3 and 4 give NORMAL or
        // LIGHT_LOVE, and chapters 5 and 6 give LIGHT_LOVE or STEALTH. Every other chapter, 0 and
        // 7 included, gives NORMAL only.
        List<int> eneKindsList = new List<int>();

        switch(PlayerDataController.GetInstance().GetChapter())
        {
            case 5:
            case 6:
                eneKindsList.Add(Define.ENEMY_2_LIGHT_LOVE);
                eneKindsList.Add(Define.ENEMY_3_STEALTH);
                break;
            case 3:
            case 4:
                eneKindsList.Add(Define.ENEMY_1_NORMAL);
                eneKindsList.Add(Define.ENEMY_2_LIGHT_LOVE);
                break;
            default:
                eneKindsList.Add(Define.ENEMY_1_NORMAL);
                break;
        }

        // The pick is uniform over the list. With two kinds, Random.Range(0, 2) returns 0 or 1.
        int rndEneId = eneKindsList[UnityEngine.Random.Range (0, eneKindsList.Count)];

        Debug.Log("enemy rand:" + rndEneId);

        CreateEnemy(rndEneId);
    }

    /* -----------------------------------------------------
     * ルームオブジェクト全てのアイテム破棄
     * -----------------------------------------------------
     */
    public void ResetRoomAllItem()
    {
        // The loop walks every indexed room. FindRoomObj looks the room up again by the same id
        // and returns the first Room child carrying it, which is pair.Value when ids are unique.
        foreach(KeyValuePair<int, GameObject> pair in roomObjList)
        {
            int rId = pair.Value.GetComponent<RoomObjectView>().rInfo.roomId;

            GameObject rObj = FindRoomObj(rId);

            if(null == rObj)
            {
                continue;
            }

            foreach(Transform child in rObj.transform)
            {
                if(child.gameObject.tag.Equals("Item"))
                {
                    // Unity's Destroy takes effect at the end of the frame, so a destroyed item
                    // stays in the hierarchy until then.
                    Destroy(child.gameObject);
                }
            }
        }
    }

    /* -----------------------------------------------------
     * 全ルームオブジェクトドア閉める
     * -----------------------------------------------------
     */
    public void CloseDoorAllRoom()
    {
        // Every Door-tagged direct child in every indexed room gets CloseDoor.
        foreach(KeyValuePair<int, GameObject> pair in roomObjList)
        {
            int rId = pair.Value.GetComponent<RoomObjectView>().rInfo.roomId;
            
            GameObject rObj = FindRoomObj(rId);
            
            if(null == rObj)
            {
                continue;
            }
            
            foreach(Transform child in rObj.transform)
            {
                if(child.gameObject.tag.Equals("Door"))
                {
                    child.gameObject.GetComponent<DoorObjectView>().CloseDoor();
                }
            }
        }
    }
    
    /* -----------------------------------------------------
     * ルームオブジェクトシャッター閉める
     * -----------------------------------------------------
     */
    public void CloseRoomShutter(int roomId)
    {
        GameObject rObj = FindRoomObj(roomId);

        if(null == rObj)
        {
            return;
        }

        foreach(Transform child in rObj.transform)
        {
            if(child.gameObject.tag.Equals("Shutter"))
            {
                // Each Shutter-tagged direct child must carry a ShutterObjectView.
                // StartGameRestart calls this for the entrance and the gallery.
                ShutterObjectView svc = child.gameObject.GetComponent<ShutterObjectView>();

                // 強制シャッター閉める
                svc.CloseShutter();
            }
        }
    }

    /* -----------------------------------------------------
     * ルームオブジェクト全てのライトを点灯する
     * -----------------------------------------------------
     */
    public void TurnOnLightAllRoom()
    {
        foreach(KeyValuePair<int, GameObject> pair in roomObjList)
        {
            int rId = pair.Value.GetComponent<RoomObjectView>().rInfo.roomId;
            
            GameObject rObj = FindRoomObj(rId);
            
            if(null == rObj)
            {
                continue;
            }

            // Setting _isLight keeps later ShowObjectRoom calls showing the Light children.
            rObj.GetComponent<RoomObjectView>()._isLight = true;

            foreach(Transform child in rObj.transform)
            {
                // 電気
                if(child.gameObject.tag.Equals("Light"))
                {
                    child.gameObject.GetComponent<Light>().enabled = true;
                }
                else if(child.gameObject.tag.Equals("Fluorescent"))
                {
                    // Reading Renderer.material gives this renderer its own material instance. The
                    // emission color change therefore affects only this fluorescent object, and
                    // white emission undoes the black set by a light event.
                    child.gameObject.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                    child.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.white);
                }
            }
        }
    }

    /* -----------------------------------------------------
     * ルームオブジェクトの禁則を隠す
     * -----------------------------------------------------
     */
    public void HideRoomProhibit(int roomId)
    {
        GameObject rObj = FindRoomObj(roomId);
        
        if(null == rObj)
        {
            return;
        }

        foreach(Transform child in rObj.transform)
        {
            if(child.gameObject.tag.Equals("Prohibition"))
            {
                // Only the Prohibition children are deactivated; _isProhibition is left as it is,
                // so a later ShowObjectRoom still follows that flag.
                child.gameObject.SetActive(false);
            }
        }
    }

    /* -----------------------------------------------------
     * チャプター開始イベント
     * -----------------------------------------------------
     */
    public void StartChapterEvent(int ch, bool disp = true)
    {
        Debug.Log("Start Chanpter Event:" + ch);

        // 全てのアイテムMAPから放出
        ResetRoomAllItem();

        // The enemy is reset only from chapter 2 onward, so starting chapter 1 leaves an existing
        // enemy in place.
        if(1 < ch && null != enemyObj)
        {
            // 敵一匹リセット
            enemyObj.GetComponent<EnemyController>().DestroyThis();
        }

        // 最終チャプター
        if(ch == 7)
        {
            canvasUI.GetComponent<UIManageView>().InitDispQuest();
            canvasUI.GetComponent<UIManageView>().SetNewMsg(true, true, "外が明るくなってきました\n甲板へ向かいましょう");

            ExecGameFinished();

            return;
        }

        List<ExcelGameData.EventInfo> eList = ExcelDataController.GetInstance().GetEventListById(ch);
        // A copy of the event list is iterated by the message loops and by the effect loop below.
        List<ExcelGameData.EventInfo> eListEvents = new List<ExcelGameData.EventInfo>(eList);

        // チャプター進行度
        if(disp)
        {
            string dispEventMsg = string.Empty;
            string dispNewMsg = string.Empty;

            int eventCnt = 0;
            bool isMemo = false;
            // This loop builds the progress text. Unlock and shutter events add nothing to it.
            // Item events, except the transceiver, staff room key and battery, collapse into a
            // single memory-item line; later ones are skipped. Every event still advances
            // eventCnt.
            foreach(ExcelGameData.EventInfo info in eListEvents)
            {
                eventCnt++;

                string eMsg = string.Empty;
                // アンロック・シャッターだったら進行度に出さない
                if(Define.EVENT_TYPE_UNLOCK == info.type || Define.EVENT_TYPE_SHUTTER == info.type)
                {
                } else {

                    if(Define.EVENT_TYPE_ITEM == info.type)
                    {
                        // 降下作業マニュアル・脱出パス・メモリーシステムソース目の意味を持つメモリーディスク
                        if(info.effectId == Define.ITEM_TRANSCEIVER
                            || info.effectId == Define.ITEM_STAFFROOM_KEY
                            || info.effectId == Define.ITEM_BATTERY)
                        {
                            // イベント名をそのまま表示
                        } else {

                            // マップにメモリーが追加される旨を表示してそれ以外はスキップ
                            if(!isMemo)
                            {
                                eMsg = "船内にメモリーアイテムが出現しました\n";
                                isMemo = true;
                            } else {
                                // Skipping here also skips the newline step, so later memory items
                                // leave no blank entries.
                                continue;
                            }
                        }
                    }
                    
                    if(string.Empty != eMsg)
                    {
                        dispEventMsg += eMsg;
                    } else {
                        dispEventMsg += info.eventName;
                    }
                    
                    // A newline follows an entry unless it is the last event in the list. For
                    // example, two events that both show give "name1\nname2": the count is 1 < 2
                    // after the first and 2 is not < 2 after the second.
                    if(eListEvents.Count > eventCnt)
                    {
                        dispEventMsg += "\n";
                    }
                }
            }

            // 進行状況表示
            canvasUI.GetComponent<UIManageView>().SetDispEvent(dispEventMsg);

            eventCnt = 0;
            // This second pass builds the pop-up notice from unlock event names, separated by
            // newlines.
            foreach(ExcelGameData.EventInfo info in eListEvents)
            {
                eventCnt++;

                if(Define.EVENT_TYPE_UNLOCK == info.type)
                {
                    // アンロックだったら表示
                    dispNewMsg += info.eventName;
                    
                    if(eListEvents.Count > eventCnt)
                    {
                        dispNewMsg += "\n";
                    }
                }
                else if(Define.EVENT_TYPE_SHUTTER == info.type)
                {
                    //シャッター
                    dispNewMsg = "<color=red>ギャラリー・エントランス</color>の\nシャッターが開きました";
                }
            }

            // 通知があれば表示
            if(string.Empty != dispNewMsg)
            {
                canvasUI.GetComponent<UIManageView>().SetNewMsg(true, true, dispNewMsg);
            }

            canvasUI.GetComponent<UIManageView>().InitDispQuest();
        }

        // This loop applies each event's effect. A continue inside the switch moves on to the next
        // event.
        foreach(ExcelGameData.EventInfo info in eListEvents)
        {
            switch(info.type)
            {
                // 解除
                case Define.EVENT_TYPE_UNLOCK:

                    GameObject rObjUnLock = FindRoomObj(info.effectId);
                    
                    if(null == rObjUnLock)
                    {
                        continue;
                    }
                    
                    foreach(Transform child in rObjUnLock.transform)
                    {
                        if(child.gameObject.tag.Equals("Door"))
                        {
                            // An unlock sets lockSts to 0 on every Door child of the room whose id
                            // is effectId.
                            child.gameObject.GetComponent<DoorObjectView>().lockSts = 0;
                        }
                    }

                    break;
                
                // アイテム
                case Define.EVENT_TYPE_ITEM:

                    ExcelGameData.ItemInfo itemInfo = ExcelDataController.GetInstance().GetItemByItemId(info.effectId);

                    if(itemInfo.itemId == Define.ITEM_BATTERY)
                    {
                        // For a battery event, one battery is spawned for each battery row that
                        // shares this event's id. The continue afterwards skips the other item
                        // branches.
                        List<ExcelGameData.BatteryInfo> batList = ExcelDataController.GetInstance().GetBatteryListById(info.eventId);

                        Debug.Log("battery count :" + batList.Count);

                        foreach(ExcelGameData.BatteryInfo batInfo in batList)
                        {
                            GameObject obj = _itemFactory.CreateItemObject(itemInfo.itemId);
                            obj.name = "ItemBattery_" + batInfo.eventId;
                            GameObject rObj = FindRoomObj(batInfo.roomId);
                            
                            // Each battery row must name an existing room, because the room's name
                            // is read here and the room becomes the parent.
                            Debug.Log("room name:" + rObj.name);
                            
                            // SetParent keeps the factory's local values, and assigning position
                            // afterwards puts the item at the row's world coordinates.
                            obj.transform.SetParent (rObj.transform, false);
                            obj.GetComponent<ItemObjectView>().itemInfo = itemInfo;
                            obj.transform.position = batInfo.pos;
                            
                            GameObject tapIconItem = _itemFactory.CreateTapIconItem(1);
                            tapIconItem.transform.SetParent (obj.transform, false);
                            // Battery tap icons use factory variant 1, scaled to 0.2 and raised
                            // 0.2 above the item.
                            tapIconItem.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                            tapIconItem.transform.localPosition = new Vector3(0.0f, 0.2f, 0.0f);
                            tapIconItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                        }

                        continue;
                    }

                    // The spotlight, transceiver and staff room key have fixed places taken from
                    // their item rows.
                    if(itemInfo.itemId == Define.ITEM_SPOTLIGHT || itemInfo.itemId == Define.ITEM_TRANSCEIVER || itemInfo.itemId == Define.ITEM_STAFFROOM_KEY)
                    {
                        GameObject rObjElem = FindRoomObj(itemInfo.roomId);

                        if(null == rObjElem)
                        {
                            continue;
                        }

                        // チュートリアルで鍵がある場合生成しない
                        if(!PlayerDataController.GetInstance().CheckHasItem(itemInfo.itemId))
                        {
                            GameObject obj = _itemFactory.CreateItemObject(itemInfo.itemId);
                            obj.transform.SetParent (rObjElem.transform, false);
                            obj.GetComponent<ItemObjectView>().itemInfo = itemInfo;
                            obj.transform.position = itemInfo.pos;

                            GameObject tapIconItem = _itemFactory.CreateTapIconItem(2);
                            tapIconItem.transform.SetParent (obj.transform, false);
                            tapIconItem.transform.localPosition = new Vector3(0.0f, 0.3f, 0.0f);
                            tapIconItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                        }
                    }
                    else
                    {
                        // ランダム対象アイテム
                        int dropIdx = PlayerDataController.GetInstance().GetItemPosIdxList(itemInfo.itemId);

                        if(dropIdx == -1)
                        {
                            // インデックス保持されてなかったら生成
                            dropIdx = UnityEngine.Random.Range (0, 3);
                            PlayerDataController.GetInstance().SetItemPosIdxList(itemInfo.itemId, dropIdx);

                            Debug.Log("itemid:" + itemInfo.itemId + " idx:" + dropIdx);
                        }

                        ExcelGameData.ItemDropInfo dropInfo = ExcelDataController.GetInstance().GetItemDropByItemAndIdx(itemInfo.itemId, dropIdx);

                        GameObject rObjD = FindRoomObj(dropInfo.roomId);
                        
                        if(null == rObjD)
                        {
                            continue;
                        }
                        
                        // チュートリアルで持っていたら生成しない
                        if(!PlayerDataController.GetInstance().CheckHasItem(dropInfo.itemId))
                        {
                            GameObject obj = _itemFactory.CreateItemObject(dropInfo.itemId);
                            obj.transform.SetParent (rObjD.transform, false);
                            // itemInfo is used here, so the item keeps its own data even when the
                            // drop table row is different.
                            obj.GetComponent<ItemObjectView>().itemInfo = itemInfo;
                            obj.transform.position = dropInfo.pos;
                            
                            GameObject tapIconItem = _itemFactory.CreateTapIconItem(1);
                            tapIconItem.transform.SetParent (obj.transform, false);
                            tapIconItem.transform.localPosition = new Vector3(0.0f, 0.3f, 0.0f);
                            tapIconItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                        }
                    }

                    break;
                
                // ライト
                case Define.EVENT_TYPE_LIGHT:

                    GameObject rObjLight = FindRoomObj(info.effectId);

                    if(null == rObjLight)
                    {
                        continue;
                    }

                    // A light event marks the room dark, disables its Light children and sets
                    // black emission on its fluorescent objects.
                    rObjLight.GetComponent<RoomObjectView>()._isLight = false;

                    foreach(Transform child in rObjLight.transform)
                    {
                        // 電気
                        if(child.gameObject.tag.Equals("Light"))
                        {
                            child.gameObject.GetComponent<Light>().enabled = false;
                        }
                        else if(child.gameObject.tag.Equals("Fluorescent"))
                        {
                            child.gameObject.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
                            child.gameObject.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
                        }
                    }
                    
                    break;

                // ステルス敵ポップアップ
                case Define.EVENT_TYPE_ENEMY:

                    if(info.effectId == Define.ENEMY_3_STEALTH)
                    {
                        // Only the stealth enemy kind schedules a help popup here. Because this
                        // check does not look at disp, the replay in LoadRoomObject schedules it
                        // too.
                        Invoke("InvokeDispHelpStealth", 5.0f);
                    }

                    break;

                // 死体
                case Define.EVENT_TYPE_DEATH_ROOM:

                    GameObject rObjDeath = FindRoomObj(info.effectId);
                    
                    if(null == rObjDeath)
                    {
                        continue;
                    }
                    
                    // A death room turns on its prohibition flag and markers, and a help popup is
                    // scheduled 5 seconds later, with or without disp.
                    rObjDeath.GetComponent<RoomObjectView>()._isProhibition = true;
                    
                    foreach(Transform child in rObjDeath.transform)
                    {
                        // 禁則
                        if(child.gameObject.tag.Equals("Prohibition"))
                        {
                            child.gameObject.SetActive(true);
                        }
                    }

                    Invoke("InvokeDispHelpProhibition", 5.0f);
                    
                    break;

                case Define.EVENT_TYPE_SHUTTER:

                    GameObject rObjShutter = FindRoomObj(info.effectId);
                    
                    if(null == rObjShutter)
                    {
                        continue;
                    }

                    foreach(Transform child in rObjShutter.transform)
                    {
                        if(child.gameObject.tag.Equals("Shutter"))
                        {
                            Debug.Log("open shutter");
                            // A shutter event opens every Shutter child of the target room.
                            child.gameObject.GetComponent<ShutterObjectView>().OpenShutter();
                        }
                    }

                    break;

                default:
                    break;
            }
        }
    }
    
    /* -----------------------------------------------------
     * 死亡カウントダウンスタート
     * -----------------------------------------------------
     */
    public void StartAppearDeath()
    {
        // Each call starts another instance with t = 1.0f. StopCoroutine with the same name stops
        // every instance that was started by that name.
        StartCoroutine("CoroutineDeathCount" , 1.0f);
    }
    
    /* -----------------------------------------------------
     * 死亡カウントダウン停止
     * -----------------------------------------------------
     */
    public void StopAppearDeath()
    {
        StopCoroutine("CoroutineDeathCount");
    }

    /* -----------------------------------------------------
     * ゲームオーバー処理
     * -----------------------------------------------------
     */
    public void StartGameOver()
    {
        // The game-over popup is shown first, then the death count and death flag are updated and
        // saved.
        canvasUI.GetComponent<UIManageView>().DispGameOverPopup();

        // The total is incremented before it is read below, so the tenth death sees 10.
        PlayerDataController.GetInstance().PlusTotalDeath(1);
        PlayerDataController.GetInstance().deathFlg = true;
          
        SaveLoadController.GetInstance().NoDeleteDataSave();

        // アチーブメント
        int totalDeath = PlayerDataController.GetInstance().GetTotalDeath();
        // Exact equality means each achievement is submitted only on the death that reaches 10, 30
        // or 50. A 31st death submits nothing.
        if(totalDeath == 10)
        {
            AchieveManageController.GetInstance().SubmitAchievement(8);
        } 
        else if (totalDeath == 30)
        {
            AchieveManageController.GetInstance().SubmitAchievement(9);
        }
        else if (totalDeath == 50)
        {
            AchieveManageController.GetInstance().SubmitAchievement(10);
        }
    }

    /* -----------------------------------------------------
     * ゲーム復帰
     * -----------------------------------------------------
     */
    public void StartContinue()
    {
        // Continuing removes the enemy, returns to the main scene and restarts the field BGM.
        if(null != enemyObj)
        {
            // 敵一匹リセット
            enemyObj.GetComponent<EnemyController>().DestroyThis();
        }

        PlayerDataController.GetInstance().currentScene = Define.SCENE_MAIN;
        StartFieldBgm();

        // The death flag set by StartGameOver is cleared here.
        PlayerDataController.GetInstance().deathFlg = false;

        // Continuing costs CONTINUE_MAG_COUNT magatama and gives a full battery.
        PlayerDataController.GetInstance().SubMagCount(Define.CONTINUE_MAG_COUNT);
        PlayerDataController.GetInstance().BatteryPlus(Define.BATTERY_MAX);

        // マガジンカウント更新
        canvasUI.GetComponent<UIManageView>().InitMagCount();

        // Clearing pauseSts lets the monitors apply light and interference status again.
        PlayerDataController.GetInstance().pauseSts   = false;

        ResetPlayerPotision();

        // AutoSave runs after the cost, the battery refill and the position reset above.
        SaveLoadController.GetInstance().AutoSave();
    }

    /* -----------------------------------------------------
     * タイトル画面へ戻る
     * -----------------------------------------------------
     */
    public void BackTitleScreen(bool delFlg = false)
    {
        //ポップアップ初期化
        canvasUI.GetComponent<UIManageView>().ResetDispPopup();
        canvasUI.GetComponent<UIManageView>().SwitchDispDanger(false);

        // The autosave is removed only when delFlg is true; the default keeps it.
        if(delFlg)
        {
            SaveLoadController.GetInstance().RemoveAutoData();
        }

        // Requires a GameObject named CanvasOpeningEnding that carries OpEdManageController.
        OpEdManageController ope = GameObject.Find("CanvasOpeningEnding").gameObject.GetComponent<OpEdManageController>();

        ope.CreateTitleScreen();
        WebManageController.GetInstance().RetryHandShake();

        // Resources.UnloadUnusedAssets is asynchronous and frees only assets that nothing
        // references any more.
        Resources.UnloadUnusedAssets();
    }

    /* -----------------------------------------------------
     * ゲームリスタート
     * -----------------------------------------------------
     */
    public void StartGameRestart()
    {
        // PlayerData初期化
        PlayerDataController.GetInstance().ResetPlayerData();

        // インターフェースUI初期化
        canvasUI.GetComponent<UIManageView>().InitUserInterface();
        // A restart resets player data, UI, player position, room defaults, items and the enemy,
        // in that order.
        canvasUI.GetComponent<UIManageView>().UpdateDispUI();

        // プレイヤーポジション初期化
        ResetPlayerPotision();

        // ルーム初期化
        DefaultObjectRoom();

        // アイテム除去
        ResetRoomAllItem();
        
        // 敵除去
        if(null != enemyObj)
        {
            // DestroyThis is called on the EnemyController attached to the current enemy.
            enemyObj.GetComponent<EnemyController>().DestroyThis();
        }
        
        // イベント初期化
        // チュートリアルキー起動
        if(!PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_SPOTLIGHT))
        {
            // The spotlight pickup is rebuilt at the entrance when it is not held. Unlike
            // StartChapterEvent, no tap icon is added to it here.
            ExcelGameData.ItemInfo chutInfo = ExcelDataController.GetInstance().GetItemByItemId(Define.ITEM_SPOTLIGHT);
            
            GameObject obj = _itemFactory.CreateItemObject(chutInfo.itemId);
            GameObject rObj = FindRoomObj(Define.ROOM_ENTRANCE);
            obj.transform.SetParent (rObj.transform, false);
            obj.GetComponent<ItemObjectView>().itemInfo = chutInfo;
            // The pickup is placed at the item row's world position after being parented to the
            // entrance room.
            obj.transform.position = chutInfo.pos;
        }

        // 解除
        GameObject roomObjUlk = FindRoomObj(Define.ROOM_KITCHEN);
        
        // The kitchen room found here is not null checked. This door's lock value of 4 differs from
        // the 98 that DefaultObjectRoom set just before it.
        foreach(Transform child in roomObjUlk.transform)
        {
            if(child.gameObject.tag.Equals("Door"))
            {
                // The kitchen door's lockSts is set to 4 after DefaultObjectRoom has run, so this
                // value is the one that remains.
                child.gameObject.GetComponent<DoorObjectView>().lockSts = 4;
            }
        }
        
        // シャッター閉める
        CloseRoomShutter(Define.ROOM_ENTRANCE);
        // The entrance and gallery shutters are closed, and the entrance shutter is also hidden
        // again by ShowObjectRoom from chapter 3 onward.
        CloseRoomShutter(Define.ROOM_GALLERY);
        
        // 禁則隠す
        HideRoomProhibit(Define.ROOM_DINING);
        // The dining and waiting prohibition markers are deactivated; DefaultObjectRoom has
        // already cleared their flags.
        HideRoomProhibit(Define.ROOM_WAITING);
        CloseDoorAllRoom();
        // Every room's lights and fluorescent emission are turned back on, matching the _isLight
        // flags that DefaultObjectRoom set.
        TurnOnLightAllRoom();
        
        // 通知メッセージ初期化
        canvasUI.GetComponent<UIManageView>().SetNewMsg(false, false, string.Empty);

        // オートセーブ破棄
        SaveLoadController.GetInstance().RemoveAutoData();

        // フィールドBGMスタート
        StartFieldBgm();

        // ゲームTipsワンポイント叩き台表示
        canvasUI.GetComponent<UIManageView>().SetDispTips();

        // Restart finishes with a cleared notice, no autosave, the field BGM for the reset chapter
        // and a tip display.
        Debug.Log("release memory restart");
    }

    /* -----------------------------------------------------
     * チュートリアル終了
     * -----------------------------------------------------
     */
    public void StartTutorialEnd()
    {
        // プレイヤーステータス更新
        PlayerDataController.GetInstance().tutorialSts = false;
        
        // インターフェースUI初期化
        canvasUI.GetComponent<UIManageView>().InitDispTime();
        // tutorialSts is cleared before the UI refresh and before the first normal enemy spawns.
        canvasUI.GetComponent<UIManageView>().InitSaveCount();
        
        // 時間計測再開
        canvasUI.GetComponent<UIManageView>().InitDispQuest();
        
        // ゾンビ降臨
        CreateEnemy(Define.ENEMY_1_NORMAL);

        // スキップテキスト消す
        canvasUI.GetComponent<UIManageView>().DispSkipTutorialText(false);

        // ポーズメニュー非表示
        canvasUI.GetComponent<UIManageView>().HideMenu();

        // アナリティクス投入
        _analytics.LogEvent(
            new EventHitBuilder().SetEventCategory("EVENT")
            .SetEventAction("PROGRESS").SetEventLabel("TUTORIAL_END")
            .SetEventValue(1));

        // The enemy help popup appears 5 seconds after the tutorial ends and the first enemy
        // spawns.
        Invoke("InvokeDispHelpEnemy", 5.0f);
    }

    /* -----------------------------------------------------
     * ゲームクリア
     * -----------------------------------------------------
     */
    public void StartGameClear()
    {
        // エンディング分岐
        int edNo = SelectEndingList();

        // The ending number comes from the memory-item count and is passed to the ending scene
        // controller.
        OpEdManageController ope = GameObject.Find("CanvasOpeningEnding").gameObject.GetComponent<OpEdManageController>();
        ope.CreateEndingScene(edNo);
    }

    /* -----------------------------------------------------
     * エンディング条件
     * -----------------------------------------------------
     */
    public int SelectEndingList()
    {
        // The checks run in order, so a count at or below ED_MEMORY_COUNT_1 gives the bad ending,
        // a count at or below ED_MEMORY_COUNT_2 gives the normal ending, and anything higher gives
        // the best ending.
        int hasCnt = PlayerDataController.GetInstance().GetHasMemoryItemData().Count;
        
        // 1訓練新規
        if(Define.ED_MEMORY_COUNT_1 >= hasCnt)
        {
            return Define.FULLSCREEN_EVENT_ED_BAD;
        } 
        // 2特訓理解
        else if(Define.ED_MEMORY_COUNT_2 >= hasCnt)
        {
            return Define.FULLSCREEN_EVENT_ED_NORMAL;
        } 
        // 3ルナー開発
        else 
        {
            return Define.FULLSCREEN_EVENT_ED_BEST;
        }
    }

    /* -----------------------------------------------------
     * ゲーム終了処理
     * -----------------------------------------------------
     */
    public void ExecGameFinished()
    {
        // pauseSts stops both monitors from applying status, and clearSts makes CreateEnemy return
        // at once, so no enemy spawns after the finish.
        PlayerDataController.GetInstance().pauseSts  = true;
        PlayerDataController.GetInstance().clearSts = true;

        if(null != enemyObj)
        {
            // 敵一匹リセット
            enemyObj.GetComponent<EnemyController>().DestroyThis();
        }

        // The menu is shown and the remaining save count is refreshed once the game ends.
        canvasUI.GetComponent<UIManageView>().ShowMenu();

        // 残数表示
        canvasUI.GetComponent<UIManageView>().InitSaveCount();
    }

    /* -----------------------------------------------------
     * マガジンをゲットしたときの処理
     * -----------------------------------------------------
     */
    public void ExecGetMag(int type, int cnt)
    {
        // The count is added before the magatama display is refreshed, and then the pickup sound
        // plays.
        PlayerDataController.GetInstance().PlusMagCount(type, cnt);

        // マガジンカウント更新
        canvasUI.GetComponent<UIManageView>().InitMagCount();

        // SE
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_GET_MAG, 0.0f);
    }

    /* -----------------------------------------------------
     * プレイヤーポジション初期化
     * -----------------------------------------------------
     */
    public void ResetPlayerPotision()
    {
        // The TimeManageController on the object named MainManageController gets beforePos set to
        // the same point the player is moved to.
        GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>().beforePos
                    = new Vector3(13.8f, 1.0f, -3.1f);

        playerObj.transform.position = new Vector3(13.8f, 1.0f, -3.1f);
        // The start point faces yaw 0.
        playerObj.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }

    /* -----------------------------------------------------
     * プレイヤーポジション初期化(チュートリアルスキップ用)
     * -----------------------------------------------------
     */
    public void ResetPlayerPotisionSkipTutorial()
    {
        GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>().beforePos
                    = new Vector3(-19.0f, 1.0f, -7.0f);

        playerObj.transform.position = new Vector3(-19.0f, 1.0f, -7.0f);
        // The tutorial-skip start point faces yaw 270.
        playerObj.transform.rotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);
    }

    /* -----------------------------------------------------
     * フィールドBGMスタート
     * -----------------------------------------------------
     */
    public void StartFieldBgm()
    {
        // The SE setting mutes or unmutes the two sound-effect sources, with volume set to either
        // 1 or 0.
        if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_SE))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.AttachSESource.volume = 1.0f;
            SingletonMonoBehaviour<AudioManager>.Instance.AttachPlayerSESource.volume = 1.0f;
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.AttachSESource.volume = 0.0f;
            SingletonMonoBehaviour<AudioManager>.Instance.AttachPlayerSESource.volume = 0.0f;
        }

        // In this method the BGM setting sets only the interference source volume; the field BGM
        // itself is started by PlayBGM below.
        if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BGM))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.AttachTransSource.volume = 1.0f;
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.AttachTransSource.volume = 0.0f;
        }

        // The BGM follows the chapter: 0 gives the wave track, 1–2 the normal track, 3–4 the
        // second normal track and 5–6 the third. Any other chapter, 7 included, falls back to the
        // wave track.
        switch(PlayerDataController.GetInstance().GetChapter())
        {
            // チュートリアル
            case 0:
                SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_WAVE, AudioManager.BGM_FADE_SPEED_RATE_HIGH);
                break;
            
            // 無人船内探索
            case 1:
            case 2:
                SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_NORMAL, AudioManager.BGM_FADE_SPEED_RATE_HIGH);
                break;
            
            // 電波干渉
            case 3:
            case 4:
                SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_NORMAL_2, AudioManager.BGM_FADE_SPEED_RATE_HIGH);
                break;
            
            // ガチャニスト
            case 5:
            case 6:
                SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_NORMAL_3, AudioManager.BGM_FADE_SPEED_RATE_HIGH);
                break;
            
            default:
                SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM(Define.BGM_WAVE, AudioManager.BGM_FADE_SPEED_RATE_HIGH);
                break;
        }
    }

    /* -----------------------------------------------------
     * スポットライト監視
     * -----------------------------------------------------
     */
    IEnumerator CoroutineMonitorSpotLight ( float t ) {
        
        // The loop never ends. Each tick waits t seconds, then applies statusLight unless the game
        // is paused.
        while (true) {
            yield return new WaitForSeconds (t);

            if(!PlayerDataController.GetInstance().pauseSts)
            {
                // 電光スイッチ監視
                 SwitchLight(PlayerDataController.GetInstance().statusLight);
            }
        }
    }

    /* -----------------------------------------------------
     * 電波干渉監視
     * -----------------------------------------------------
     */
    IEnumerator CoroutineMonitorTransceiver ( float t ) {
        
        // The loop never ends. Each tick waits t seconds, then applies statusTrans unless the game
        // is paused.
        while (true) {
            yield return new WaitForSeconds (t);

            if(!PlayerDataController.GetInstance().pauseSts)
            {
                // 電波干渉監視
                 SwitchTransceiver(PlayerDataController.GetInstance().statusTrans);
            }
        }
    }

    /* -----------------------------------------------------
     * 死亡カウントダウン
     * -----------------------------------------------------
     */
    IEnumerator CoroutineDeathCount ( float t ) {

        // Unity's int Random.Range excludes its maximum, so Random.Range(2, 3) always returns 2.
        int countDown = UnityEngine.Random.Range (2, 3);

        Debug.Log("Start death count down");

        while (true) {
            yield return new WaitForSeconds (t);

            // 死亡カウントダウンが終了したら死亡フェイズ
            if(0 >= countDown)
            {
                // With countDown 2 and t = 1 second, the count goes from 2 to 1 after 1 second and
                // from 1 to 0 after 2 seconds. After 3 seconds the check passes, the coroutine is
                // stopped by name and the death enemy is created.
                StopCoroutine("CoroutineDeathCount");

                // 敵降臨
                CreateEnemy(Define.ENEMY_4_DEATH);
            }

            countDown--;
        }
    }
}
