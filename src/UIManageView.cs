/*
 * Drives the in-game heads-up display of a Unity scene. It shows or hides buttons, counters and
 * texts from PlayerDataController state, opens popups built by PopupMainFactory under the one
 * popup canvas, and handles button taps. Start finds the controllers on the MainManageController
 * and GAv4 objects, runs InitUserInterface for the starting layout, then sets the item icon with
 * UpdateDispUI. The light and transmitter handlers change player data first and then re-run the
 * matching Init method, so the icons follow the data. _isOpen is kept equal to the menu animator's
 * isOpen parameter, and _isRec tracks the screen capture that is started and stopped through
 * LobiRecBridge.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Kayac;
using Kayac.Lobi.SDK;

/// <summary>
/// UIの表示をコントロールするクラス
/// </summary>
public class UIManageView : MonoBehaviour
{
    // 発信機ボタン
    [SerializeField]
    private GameObject _transButton;

    // ライトボタン
    [SerializeField]
    private GameObject _lightButton;

    // バッテリー
    [SerializeField]
    private GameObject _battery;

    // リカバーメッセージ
    [SerializeField]
    private GameObject _recoverMsg;

    // チュートリアルスキップボタン
    [SerializeField]
    private GameObject _skipTuto;

    // 録画ボタン
    [SerializeField]
    private GameObject _recButton;

    // プレイ時間
    [SerializeField]
    private GameObject _timeText;

    // 歩行距離
    [SerializeField]
    private GameObject _distText;

    // クエストテキスト
    [SerializeField]
    private GameObject _questText;

    // セーブボタン
    [SerializeField]
    private GameObject _saveButton;

    // アイテムボタン
    [SerializeField]
    private GameObject _itemButton;

    // コンフィグボタン
    [SerializeField]
    private GameObject _configButton;

    // マガタマ補充ボタン
    [SerializeField]
    private GameObject _movieButton;

    // マガタマ補充
    [SerializeField]
    private GameObject _magaButton;

    // センター
    [SerializeField]
    private GameObject _center;
    
    // アローボタン
    [SerializeField]
    private GameObject _arrowButton;

    // ニューメッセージ
    [SerializeField]
    private GameObject _newMsg;

    // レティクル
    [SerializeField]
    private GameObject _reticle;

    // ドキドキスクリーン
    [SerializeField]
    private GameObject _dangerScreen;

    // ポップアップ親キャンバス
    [SerializeField]
    private GameObject _canvasPopup;

    // メインマネージャー
    private MainManageController _mmc;

    // 時間制御
    private TimeManageController _tmc;

    // ポップアップ作成ファクトリ
    private PopupMainFactory _pmFactory;

    // オープンフラグ
    private bool _isOpen;

    // レックフラグ
    [SerializeField]
    private bool _isRec;

    // googleアナリティクス
    private GoogleAnalyticsV4 _analytics;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        // Start needs an active object named MainManageController that carries all three
        // controllers. GameObject.Find returns null when no such object exists, so a missing one
        // throws here before any UI is set up.
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _tmc = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
        _pmFactory = GameObject.Find("MainManageController").gameObject.GetComponent<PopupMainFactory>();
        // The GAv4 object must also exist, because its analytics component is used later when the
        // tutorial skip grants the spotlight.
        _analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();

        // The references above must be set before this call, because InitDispTime reads _tmc.
        // ShowMenu, at the end of InitUserInterface, also needs the _center animator.
        InitUserInterface();
        // Runs after the Init calls and only swaps the item button sprite, based on CheckNewItem.
        UpdateDispUI();
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // These are the same two items that make InitBatterySlider show _battery. The slider is
        // therefore refreshed every frame only while it can be visible.
        if(true == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_SPOTLIGHT) || 
           true == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_TRANSCEIVER))
        {
            UpdateBatterySlider();
        }
    }

    /// <summary>
    /// モードが切り替わった時に呼ばれるコールバック
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // バックグラウンドに移動しようとして
        if (pauseStatus)
        {
            // 録画中なら
            if( _isRec == true )
            {
                // 録画終了
                LobiRecBridge.StopCapturing();
                // Clearing the flag means the next ClickRecoding starts a fresh capture instead of
                // calling StopCapturing a second time.
                _isRec = false;

                // The icon goes back to the start image to match the cleared flag. Unlike the stop
                // branch of ClickRecoding, this path opens no post screen.
                Sprite[] spReco = Resources.LoadAll<Sprite>("Atlas/UIAtlas");
                _recButton.GetComponent<Image>().sprite = Array.Find(spReco, sprite => sprite.name.Equals("game_rec_start"));
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// — UI初期化
    /// </summary>
    public void InitUserInterface()
    {
        // Both flags are cleared before the Init calls, and ShowMenu sets _isOpen false again at
        // the end. Because _isRec is serialized, any value set on it in the Inspector is discarded
        // here.
        _isOpen = false;
        _isRec = false;

        // None of these calls depends on another having run first. InitLightIcon already ends with
        // InitBatterySlider, so the slider is set twice in this sequence.
        InitLightIcon();
        InitBatterySlider();
        InitDispTime();
        InitDispDistance();
        InitDispQuest();
        InitSaveCount();
        InitMagCount();
        InitDispReticle();
        InitDispSkipTutorial();
        InitDispMovie();
        InitDispRecButton();

        // Leaves the menu in its shown state, with the arrow button enabled.
        ShowMenu();
    }

    /// <summary>
    /// — バッテリースライダー初期化
    /// </summary>
    public void InitBatterySlider()
    {
        // The battery belongs only to the spotlight and the transceiver, so the whole slider hides
        // when neither item is owned.
        if( false == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_SPOTLIGHT)
            && false == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_TRANSCEIVER)
          )
        {
            _battery.SetActive( false );
        }
        else
        {
            _battery.SetActive(true);

            // The slider value is BatteryGet() divided by Define.BATTERY_MAX. UpdateBatterySlider
            // uses the same expression every frame.
            _battery.GetComponent<Slider>().value = PlayerDataController.GetInstance().BatteryGet() / Define.BATTERY_MAX;
        }
    }

    /// <summary>
    /// — マガタマ補充ボタン初期化
    /// </summary>
    public void InitDispMovie()
    {
        // ClickMovieButton sets movieFlg to true. From then on, each run of this method disables
        // the button until movieFlg is false again.
        if (PlayerDataController.GetInstance().movieFlg == false)
        {
            _movieButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            _movieButton.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// — レティクル初期化
    /// </summary>
    public void InitDispReticle()
    {
        // The config value comes back as an object and is cast. A stored value that is not a boxed
        // bool throws InvalidCastException here.
        bool st = (bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_RETICLE);
        if( true == st )
        {
            _reticle.SetActive(true);
        }
        else
        {
            _reticle.SetActive(false);
        }
    }

    /// <summary>
    /// — プレイ時間テキスト初期化
    /// </summary>
    public void InitDispTime()
    {
        // During the tutorial the play time is hidden. Otherwise the text is filled from _tmc,
        // which Start must already have set.
        if( PlayerDataController.GetInstance().tutorialSts == true )
        {
            _timeText.SetActive(false);
        }
        else
        {
            _timeText.SetActive(true);
            _timeText.GetComponent<Text>().text = _tmc.GetPlayTime();
        }
    }

    /// <summary>
    /// — 歩行距離テキスト初期化
    /// </summary>
    public void InitDispDistance()
    {
        if (PlayerDataController.GetInstance().tutorialSts == true)
        {
            _distText.SetActive(false);
        }
        else
        {
            _distText.SetActive(true);
            // "F2" gives two decimals, so 1.5 shows as 1.50 and 2 as 2.00, with the current
            // culture's separator. The value goes into a child named Number, which must exist.
            _distText.transform.FindChild("Number").gameObject.GetComponent<Text>().text = PlayerDataController.GetInstance().GetWalkDist().ToString("F2");
        }
    }
    
    /// <summary>
    /// — チュートリアルスキップボタン初期化
    /// </summary>
    public void InitDispSkipTutorial()
    {
        // Inside the tutorial, the skip button appears only after at least one death. With zero
        // deaths its active state is left as it was, and outside the tutorial it is hidden.
        if( PlayerDataController.GetInstance().tutorialSts == true )
        {
            if( 0 < PlayerDataController.GetInstance().GetTotalDeath() )
            {
                _skipTuto.SetActive(true);
            }
        }
        else
        {
            _skipTuto.SetActive(false);
        }
    }

    /// <summary>
    /// — 録画ボタン初期化
    /// </summary>
    public void InitDispRecButton()
    {
        // Outside the tutorial the button is reset to the start icon and shown. During the
        // tutorial it stays hidden until DispSkipTutorialText(false) shows it on devices where
        // recording is supported.
        if (PlayerDataController.GetInstance().tutorialSts == true)
        {
            _recButton.SetActive(false);
        }
        else
        {
            // テクスチャ探索用にスプライトをロード
            Sprite[] spUpper = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

            // 初期化
            _recButton.GetComponent<Image>().sprite = Array.Find(spUpper, sprite => sprite.name.Equals("game_rec_start"));

            _recButton.SetActive(true);
        }
    }


    /// <summary>
    /// — クエストテキスト更新
    /// </summary>
    public void InitDispQuest()
    {
        if (PlayerDataController.GetInstance().tutorialSts == true)
        {
            _questText.SetActive(false);
        }
        else
        {
            _questText.SetActive(true);

            // チャプターごとの終了時刻のリスト
            List<string> chapterEndTimeList = new List<string>() { "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "00:00" };

            // 時間ロジック取得
            _tmc = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>();
            // 現在のチャプター
            int chapter = _tmc.GetChapter() - 1;

            // chapter is zero-based here. Values 0 to 5 index the first six entries of
            // chapterEndTimeList, and anything of 6 or more shows the escape goal instead. The seventh
            // entry is never reached by this branch, and a chapter below 1 would give a negative
            // index and throw.
            if (6 > chapter)
            {
                // イベントリスト取得
                List<ExcelGameData.ItemInfo> itemList = ExcelDataController.GetInstance().GetItemListByGetEvent( chapter + 1 );
                // Exactly four owned items of the chapter's event switch the goal to surviving.
                // For example, GetChapter 3 gives chapter 2, the item list for event 3, and the
                // end time 03:00.
                if (4 == PlayerDataController.GetInstance().GetHasItemCountByEventId(itemList))
                {
                    _questText.transform.FindChild("Number").gameObject.SetActive(false);
                    _questText.GetComponent<Text>().text = chapterEndTimeList[chapter] + " まで生存すること";
                }
                else
                {
                    _questText.transform.FindChild("Number").gameObject.SetActive(true);
                    // With 1 of 4 items owned, the text names 03:00 and the item goal, and the
                    // Number child is set to 3. The remaining count is written into that child,
                    // not into this string.
                    _questText.GetComponent<Text>().text = chapterEndTimeList[chapter] + " までにアイテムを４個入手\nあと            個";
                    _questText.transform.FindChild("Number").gameObject.GetComponent<Text>().text = (4 - PlayerDataController.GetInstance().GetHasItemCountByEventId(itemList)).ToString();
                }
            }
            else
            {
                // From chapter index 6 upward there is no item goal, so the counter child is
                // hidden and only the escape text shows.
                _questText.transform.FindChild("Number").gameObject.SetActive(false);
                _questText.GetComponent<Text>().text = "甲板から脱出する";
            }
        }
    }

    /// <summary>
    /// — ライトアイコン初期化
    /// </summary>
    public void InitLightIcon()
    {
        // ライト未所持
        if ( false == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_SPOTLIGHT) )
        {
            _lightButton.SetActive(false);
        }
        else
        {
            _lightButton.SetActive(true);

            // テクスチャ探索用にスプライトをロード
            Sprite[] sp = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

            // 現在のフラグを見て設定
            if( PlayerDataController.GetInstance().statusLight == true )
            {
                // The sprite follows statusLight. Array.Find returns null when no sprite has the
                // given name, which leaves the image without a sprite.
                _lightButton.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_battery_light_on"));
            }
            else
            {
                _lightButton.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_battery_light_off"));
            }
        }
        // This runs whether or not the light is owned, because gaining or losing the light changes
        // whether the battery slider should show.
        InitBatterySlider();
    }

    /// <summary>
    /// — 発信機アイコン取得
    /// </summary>
    public GameObject GetTransIcon()
    {
        // Hands out the serialized transmitter button reference without changing any state.
        return _transButton;
    }

    /// <summary>
    /// — 発信機アイコン初期化
    /// </summary>
    public void InitTransIcon()
    {
        // 発信機未所持
        if (false == PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_TRANSCEIVER))
        {
            _transButton.SetActive(false);
        }
        else
        {
            // ClickTransButtun calls this after toggling statusTrans, so the sprite chosen below
            // reflects the new value.
            _transButton.SetActive(true);

            // テクスチャ探索用にスプライトをロード
            Sprite[] sp = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

            // 現在のフラグを見て設定
            if (PlayerDataController.GetInstance().statusTrans == true)
            {
                _transButton.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_battery_voice_on"));
            }
            else
            {
                _transButton.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_battery_voice_off"));
            }
        }
        // As with the light, owning the transceiver affects whether the battery slider shows, so
        // the slider is rechecked on both branches.
        InitBatterySlider();
    }

    /// <summary>
    /// — セーブカウント初期化
    /// </summary>
    public void InitSaveCount()
    {
        // The count text is refreshed even when saving is blocked below.
        _saveButton.transform.FindChild("Count").gameObject.GetComponent<Text>().text = PlayerDataController.GetInstance().SaveCountGet().ToString();

        // チュートリアルorクリアならセーブ禁止
        if (PlayerDataController.GetInstance().tutorialSts == true ||
            PlayerDataController.GetInstance().clearSts == true)
        {
            // Either flag being true disables saving: tutorialSts during the tutorial, or
            // clearSts.
            _saveButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            _saveButton.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// — マガタマカウント初期化
    /// </summary>
    public void InitMagCount()
    {
        // Shows the count for Define.MAG_TYPE_BOTH, which is the same kind of count the
        // skip-tutorial grant and the magatama popup affect.
        _magaButton.transform.FindChild("Count").gameObject.GetComponent<Text>().text = PlayerDataController.GetInstance().GetMagCount(Define.MAG_TYPE_BOTH).ToString();
    }

    /// <summary>
    /// — 表示関連更新
    /// </summary>
    public void UpdateDispUI()
    {
        // アイテム表示
        int lastItem = PlayerDataController.GetInstance().CheckNewItem();
        // テクスチャ探索用にスプライトをロード
        Sprite[] spriteItem = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

        Debug.Log("new item:" + lastItem);
        // 新しいアイテムならニューアイテム表示
        if (lastItem != 0)
        {
            // Any non-zero result from CheckNewItem counts as new. Zero falls back to the plain
            // sprite.
            _itemButton.GetComponent<Image>().sprite = Array.Find(spriteItem, sprite => sprite.name.Equals("game_menu_item_new"));
        }
        else
        {
            _itemButton.GetComponent<Image>().sprite = Array.Find(spriteItem, sprite => sprite.name.Equals("game_menu_item"));
        }
        // Resizes the image to the native pixel size of the sprite just picked, so the button
        // takes that sprite's dimensions.
        _itemButton.GetComponent<Image>().SetNativeSize();
    }

    /// <summary>
    /// — ニューメッセージセット
    /// </summary>
    public void SetNewMsg( bool st, bool imp = false, string str = "" )
    {
        // The sprite and text are set even when st is false, so hiding also resets the content.
        // str is used only when imp is true.
        Sprite[] sp = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

        if( true == imp )
        {
            _newMsg.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_alert_map"));
            _newMsg.transform.FindChild("Text").gameObject.GetComponent<Text>().text = str;
        }
        else
        {
            _newMsg.GetComponent<Image>().sprite = Array.Find(sp, sprite => sprite.name.Equals("game_alert"));
            // Without imp, the fixed new-item message is used and the str argument is ignored.
            _newMsg.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "アイテムと<color=red>マガタマ</color>を１個\n入手しました\nリストで確認できます";
        }
        // st only controls visibility. ClickArrowButton, ClickItemButton and ClickNewMsg pass
        // false to dismiss the message.
        _newMsg.SetActive(st);
    }

    /// <summary>
    /// — リカバーメッセージセット
    /// </summary>
    public void SetRecoverMsg()
    {
        _recoverMsg.SetActive(true);

        // アニメーションコンポーネント登録
        Animator anim = _recoverMsg.GetComponent<Animator>();
        // StartFlg is set true here and never reset in this class, so a second call finds it
        // already true.
        anim.SetBool("StartFlg", true);
    }

    /// <summary>
    /// — ルーム名表示
    /// </summary>
    public void SetRoomName(string rName)
    {
        // ルーム内容表示
        if( null != GameObject.Find("PopupRoomName") )
        {
            // A previous room-name popup, found by name, is destroyed before a new one is made.
            // The name set below is what the next call looks for.
            UnityEngine.Object.Destroy(GameObject.Find("PopupRoomName").gameObject);
        }

        // 生成
        GameObject prb = _pmFactory.CreateRoomName();
        // 親子づけ
        prb.transform.SetParent(_timeText.transform.parent.transform, false);
        // 座標セット
        prb.GetComponent<RectTransform>().localPosition = new Vector2(-498f, 140f);
        // 名前セット
        prb.name = "PopupRoomName";
        // テキスト設定
        prb.transform.FindChild("Text").GetComponent<Text>().text = rName;
        // The popup sits at (-498, 140) in the local space of _timeText's parent. It is activated
        // only after its text is set.
        prb.SetActive(true);
    }

    /// <summary>
    /// — ルーム内イベントメッセージ表示
    /// </summary>
    public void SetDispEvent(string eveStr)
    {
        // ルーム内容表示
        if( null != GameObject.Find("PopupEventMsg") )
        {
            // Same replace-by-name pattern as SetRoomName. This popup goes under the item button's
            // parent at (0, -30), and DispGameOverPopup and ResetDispPopup remove it by the same
            // name.
            UnityEngine.Object.Destroy(GameObject.Find("PopupEventMsg").gameObject);
        }

        // 生成
        GameObject prb = _pmFactory.CreatePopupEvent();
        // 親子づけ
        prb.transform.SetParent(_itemButton.transform.parent.transform, false);
        // 座標セット
        prb.GetComponent<RectTransform>().localPosition = new Vector2(0f, -30f);
        // 名前セット
        prb.name = "PopupEventMsg";
        // テキスト設定
        prb.GetComponent<Text>().text = eveStr;
    }

    /// <summary>
    /// — Tips表示
    /// </summary>
    public void SetDispTips()
    {
        // ルーム内容表示
        if (null != GameObject.Find("PopupTips"))
        {
            // Replaces any earlier tips popup. Further down, the integer form of Random.Range
            // excludes its upper bound, so with 10 tips the id runs from 1 to 10. Because the
            // popup sits under _canvasPopup, HideMenu and the reset methods also clear it.
            UnityEngine.Object.Destroy(GameObject.Find("PopupTips").gameObject);
        }

        // 生成
        GameObject prb = _pmFactory.CreatePopupTips();
        // 親子づけ
        prb.transform.SetParent(_canvasPopup.transform, false);
        // 座標セット
        prb.GetComponent<RectTransform>().localPosition = new Vector2(0f, -30f);
        // 名前セット
        prb.name = "PopupTips";
        // Tips番号取得
        int tips = UnityEngine.Random.Range(1, ExcelDataController.GetInstance().GetTipsListCount() + 1);
        // Tips内容取得
        ExcelGameData.TipsInfo tipsInfo = ExcelDataController.GetInstance().GetTipsInfoById(tips);
        // テキスト設定
        prb.GetComponent<PopupTipsView>().InitDisp(tipsInfo.tipsName);
    }

    /// <summary>
    /// — メニュー隠す
    /// </summary>
    public void HideMenu()
    {
        // The arrow button is disabled while the menu is hidden, so the player cannot toggle it
        // back until ShowMenu re-enables it.
        _arrowButton.GetComponent<Button>().interactable = false;

        Animator anim = _center.GetComponent<Animator>();
        // Here the hidden menu pairs with _isOpen true and the animator's isOpen true. ShowMenu
        // and ClickArrowButton keep the field and the parameter equal.
        _isOpen = true;
        anim.SetBool("isOpen", true);

        foreach(Transform child in _canvasPopup.transform)
        {
            // Destroy takes effect at the end of the frame, so the loop can walk the children
            // while removing every popup on the canvas.
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// — メニュー表示
    /// </summary>
    public void ShowMenu()
    {
        // Re-enables the arrow that HideMenu disabled, then sets both the flag and the animator
        // parameter to false.
        _arrowButton.GetComponent<Button>().interactable = true;

        Animator anim = _center.GetComponent<Animator>();
        _isOpen = false;
        anim.SetBool("isOpen", false);
    }

    /// <summary>
    /// — ドキドキスクリーン表示切替
    /// </summary>
    public void SwitchDispDanger( bool st )
    {
        _dangerScreen.SetActive(st);
    }

    /// <summary>
    /// — ライトボタンを押した
    /// </summary>
    public void ClickLightButtun()
    {
        // ライトONOFF切り替え
        PlayerDataController.GetInstance().SwitchLightStatus();
        // ライトONOFF切り替え
        _mmc.SwitchLight(PlayerDataController.GetInstance().statusLight);
        // アイコン表示切替
        InitLightIcon();

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_TOGGLE);
    }

    /// <summary>
    /// — 発信機ボタンを押した
    /// </summary>
    public void ClickTransButtun()
    {
        // 発信機ONOFF切り替え
        PlayerDataController.GetInstance().SwitchTransStatus();
        // 発信機ONOFF切り替え
        _mmc.SwitchTransceiver(PlayerDataController.GetInstance().statusTrans);
        // アイコン表示切替
        InitTransIcon();

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_TOGGLE);
    }

    /// <summary>
    /// — 開閉ボタンを押した
    /// </summary>
    public void ClickArrowButton()
    {
        // Every tap on the arrow dismisses the new-item message first.
        SetNewMsg(false);
        Animator anim = _center.GetComponent<Animator>();
        // The flag and the animator parameter flip together. Going from true to false plays
        // SE_UI_OPEN, and the other way plays SE_UI_CLOSE.
        if( true == _isOpen )
        {
            _isOpen = false;
            anim.SetBool("isOpen", false);

            // ボタン音再生
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
        }
        else
        {
            _isOpen = true;
            anim.SetBool("isOpen", true);

            // ボタン音再生
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
        }
    }

    /// <summary>
    /// — マップボタンを押した
    /// </summary>
    public void ClickMapButton()
    {
        // The map popup is built under _canvasPopup, so HideMenu, DispGameOverPopup and
        // ResetDispPopup clear it along with the other popups.
        GameObject prb = _pmFactory.CreatePopupMap();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupMap";
        prb.GetComponent<PopupMapView>().InitDisp();

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — 動画ボタンを押した
    /// </summary>
    public void ClickMovieButton()
    {
        // The time and the flag are stored before _tmc.CalculateRecoverySec and the rewarded ad
        // run. With movieFlg true, InitDispMovie disables the button on its next run.
        PlayerDataController.GetInstance().movieRecovTime = DateTime.Now;
        PlayerDataController.GetInstance().movieFlg = true;
        _tmc.CalculateRecoverySec();

        UnityAdsController.GetInstance().ShowRewardedAd();

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — アイテムボタンを押した
    /// </summary>
    public void ClickItemButton()
    {
        // Opening the item list dismisses the new-item message, the same as tapping the arrow.
        SetNewMsg(false);
        GameObject prb = _pmFactory.CreatePopupItemList();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupItemList";

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — 設定ボタンを押した
    /// </summary>
    public void ClickConfigButton()
    {
        GameObject prb = _pmFactory.CreatePopupConfig();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupConfig";
        prb.GetComponent<PopupConfigView>().InitDisp();

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — セーブボタンを押した
    /// </summary>
    public void ClickSaveButton()
    {
        GameObject prb = _pmFactory.CreatePopupSave();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupSave";
        // DispEventLogPopup and DispSavePurchasePopup are passed in as callbacks, so the save
        // popup opens those popups through this class.
        prb.GetComponent<PopupSaveView>().InitDisp(DispEventLogPopup, DispSavePurchasePopup);

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — マガタマポップアップを押した
    /// </summary>
    public void ClickMagatamaButton()
    {
        GameObject prb = _pmFactory.CreatePopupMagatama();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupMagatama";
        // Three callbacks go in, one for each purchase popup (magatama, save, battery), so the
        // magatama popup can open any of them.
        prb.GetComponent<PopupMagatamaView>().InitDisp(DispMagaPurchasePopup, DispSavePurchasePopup, DispBatteryPurchasePopup);

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
    }

    /// <summary>
    /// — チュートリアルスキップテキストを押した
    /// </summary>
    public void ClickSkipTutorialText()
    {
        // スキップテキスト非表示
        DispSkipTutorialText(false);
        // プレイヤー位置リセット
        _mmc.ResetPlayerPotisionSkipTutorial();

        // 入手してなければ
        if(false == PlayerDataController.GetInstance().CheckHasItem( Define.ITEM_SPOTLIGHT ) )
        {
            // This branch runs only when the spotlight is not owned yet. It grants the spotlight
            // and one free magatama, then refreshes the count, the light icon (which also shows
            // the battery slider), the new-item message and the item button. If the spotlight is
            // already owned, only the hide, position reset and sound happen.
            PlayerDataController.GetInstance().GetItem(Define.ITEM_SPOTLIGHT);
            PlayerDataController.GetInstance().PlusMagCount(Define.MAG_TYPE_FREE, 1);
            // マガタマカウント更新
            InitMagCount();
            // ライトアイコン初期化
            InitLightIcon();
            // ニューアイテム表示
            SetNewMsg(true);
            // 必要最低限のだけ
            UpdateDispUI();

            // ゲーム内オブジェクト削除
            if( null != _mmc.roomObjList[2].transform.FindChild("Item_1") )
            {
                // The child Item_1 of roomObjList[2] is destroyed when present, and the null check
                // skips this if it is already gone. roomObjList needs at least three entries for
                // this line.
                Destroy( _mmc.roomObjList[2].transform.FindChild("Item_1").gameObject );
            }

            // google送信用ログ
            _analytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("EVENT")
                .SetEventAction("PROGRESS")
                .SetEventLabel("GET_SPOTLIGHT")
                .SetEventValue(1)
                );
        }

        // ボタン音再生
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);

    }

    /// <summary>
    /// — ニューメッセージ押下
    /// </summary>
    public void ClickNewMsg()
    {
        SetNewMsg(false);
    }

    /// <summary>
    /// — チュートリアルスキップテキスト表示切替
    /// </summary>
    public void DispSkipTutorialText(bool flg)
    {
        // When the skip text is hidden, the record button is shown as well, but only where
        // LobiRecBridge reports support. Showing the skip text leaves the record button as it is.
        _skipTuto.SetActive(flg);

        // 録画ボタン表示
        if (flg == false && LobiRecBridge.IsSupported() == true)
        {
            _recButton.SetActive(true);
        }
    }

    /// <summary>
    /// — マガ購入ポップアップ表示
    /// </summary>
    public void DispMagaPurchasePopup()
    {
        // Each purchase popup passes its own argument to CreatePopupPurchase and then fetches a
        // matching view type. GetComponent returns null if the new object lacks that type, so the
        // argument and the type must agree.
        GameObject prb = _pmFactory.CreatePopupPurchase(1);

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupPurchaseMagatama";
        prb.GetComponent<PopupPurchaseMagatamaView>().InitDisp(false);
    }

    /// <summary>
    /// — セーブデータ購入ポップアップ表示
    /// </summary>
    public void DispSavePurchasePopup()
    {
        // Same pattern as the magatama purchase popup, with argument 2 and PopupPurchaseSaveView.
        GameObject prb = _pmFactory.CreatePopupPurchase(2);

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupPurchaseSave";
        prb.GetComponent<PopupPurchaseSaveView>().InitDisp();
    }

    /// <summary>
    /// — バッテリー購入ポップアップ表示
    /// </summary>
    public void DispBatteryPurchasePopup()
    {
        // Same pattern, with argument 3 and PopupPurchaseBatteryView.
        GameObject prb = _pmFactory.CreatePopupPurchase(3);

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.name = "PopupPurchaseBattery";
        prb.GetComponent<PopupPurchaseBatteryView>().InitDisp();
    }

    /// <summary>
    /// — 取得済みイベントログ一覧表示
    /// </summary>
    public void DispEventLogPopup()
    {
        GameObject prb = _pmFactory.CreatePopupEventHistory();
        prb.transform.SetParent(_canvasPopup.transform, false);

        // 現在プレイ中のチャプター番号取得
        int chapter = GameObject.Find("MainManageController").gameObject.GetComponent<TimeManageController>().GetChapter();

        // 指定したチャプターのイベント一覧取得
        List<ExcelGameData.EventInfo> eventList = ExcelDataController.GetInstance().GetAlreadyAllEventListById(chapter);

        prb.GetComponent<PopupEventHistoryView>().InitDisp(eventList);
    }

    /// <summary>
    /// — ゲームオーバー画面表示
    /// </summary>
    public void DispGameOverPopup()
    {
        // 子削除
        foreach (Transform child in _canvasPopup.transform)
        {
            // Clears every popup, the new-item message and the event message before the game-over
            // popup is added, the same cleanup that ResetDispPopup does.
            Destroy(child.gameObject);
        }

        // ニューメッセージ削除
        SetNewMsg(false);

        // ルーム内容表示
        if (null != GameObject.Find("PopupEventMsg"))
        {
            UnityEngine.Object.Destroy(GameObject.Find("PopupEventMsg").gameObject);
        }

        // ポップアップ表示
        GameObject prb = _pmFactory.CreatePopupGameOver();
        prb.transform.SetParent(_canvasPopup.transform, false);
        // The confirm callback is DispConfirmGameOverPopup, which takes an int. The other two
        // callbacks take no arguments.
        prb.GetComponent<PopupGameOverView>().InitDisp(DispContinuePopup, DispConfirmGameOverPopup, DispConfirmDataLoad);
    }
    
    /// <summary>
    /// — 続きから行くポップアップ表示
    /// </summary>
    public void DispContinuePopup()
    {
        GameObject prb = _pmFactory.CreatePopupContinue();

        prb.transform.SetParent(_canvasPopup.transform, false);
        // The continue popup gets DispMagaPurchasePopup, so it can open the magatama purchase from
        // the game-over flow.
        prb.GetComponent<PopupContinueView>().InitDisp(DispMagaPurchasePopup);
    }

    /// <summary>
    /// — 確認ポップアップ表示
    /// </summary>
    public void DispConfirmGameOverPopup( int ty )
    {
        Debug.Log("confirm type:" + ty );
        GameObject prb = _pmFactory.CreatePopupConfirmGameOver();

        prb.transform.SetParent(_canvasPopup.transform, false);
        // The type value is logged above and forwarded to the view unchanged.
        prb.GetComponent<PopupGameOverConfirmView>().InitDisp(ty);
    }

    /// <summary>
    /// — タイトルに戻る確認ポップアップ表示
    /// </summary>
    public void DispConfirmBackTop()
    {
        GameObject prb = _pmFactory.CreatePopupConfirmBackTop();

        // This popup is only created and parented. No InitDisp call is made on it.
        prb.transform.SetParent(_canvasPopup.transform, false);
    }

    /// <summary>
    /// — データロード確認ポップアップ表示
    /// </summary>
    public void DispConfirmDataLoad()
    {
        GameObject prb = _pmFactory.CreateConfirmLoad();

        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.GetComponent<PopupLoadConfirmView>().InitDisp();
    }

    /// <summary>
    /// チュートリアル表示
    /// </summary>
    public void DispTutorialPopup()
    {
        // Does nothing outside the tutorial.
        if (PlayerDataController.GetInstance().tutorialSts == true)
        {
            GameObject prb = _pmFactory.CreatePopupTutorial();
            prb.transform.SetParent(_canvasPopup.transform, false);
        }
    }
    /// <summary>
    /// Unlike DispTutorialPopup, this ignores tutorialSts and calls InitDisp(true) on the new
    /// popup.
    /// </summary>
    public void DispTutorialPopupAgain()
    {
        GameObject prb = _pmFactory.CreatePopupTutorial();
        prb.transform.SetParent(_canvasPopup.transform, false);
        prb.GetComponent<PopupTutorialView>().InitDisp(true);
    }

    /// <summary>
    /// ヘルプ表示・敵
    /// </summary>
    public void DispPopupHelpEnemy()
    {
        // -1 is the only stored value that opens this help. Any other value skips the popup
        // entirely.
        if( PlayerDataController.GetInstance().GetTutorialDataById( Define.TUTORIAL_ENEMY ) == -1 )
        {
            GameObject prb = _pmFactory.CreatePopupTutorialHelp();
            prb.transform.SetParent(_canvasPopup.transform, false);
            prb.GetComponent<PopupTutorialHelpView>().InitDisp(Define.TUTORIAL_ENEMY);
        }
    }

    /// <summary>
    /// ヘルプ表示・アイテム
    /// </summary>
    public void DispPopupHelpItem()
    {
        // Same -1 check as the enemy help, for Define.TUTORIAL_ITEM.
        if (PlayerDataController.GetInstance().GetTutorialDataById(Define.TUTORIAL_ITEM) == -1)
        {
            GameObject prb = _pmFactory.CreatePopupTutorialHelp();
            prb.transform.SetParent(_canvasPopup.transform, false);
            prb.GetComponent<PopupTutorialHelpView>().InitDisp(Define.TUTORIAL_ITEM);
        }
    }

    /// <summary>
    /// ヘルプ表示・セーブ
    /// </summary>
    public void DispPopupHelpSave()
    {
        // Same -1 check, for Define.TUTORIAL_SAVE.
        if (PlayerDataController.GetInstance().GetTutorialDataById(Define.TUTORIAL_SAVE) == -1)
        {
            GameObject prb = _pmFactory.CreatePopupTutorialHelp();
            prb.transform.SetParent(_canvasPopup.transform, false);
            prb.GetComponent<PopupTutorialHelpView>().InitDisp(Define.TUTORIAL_SAVE);
        }
    }

    /// <summary>
    /// ヘルプ表示・禁止エリア
    /// </summary>
    public void DispPopupHelpProhibition()
    {
        // Same -1 check, for Define.TUTORIAL_PROHIBITION.
        if (PlayerDataController.GetInstance().GetTutorialDataById(Define.TUTORIAL_PROHIBITION) == -1)
        {
            GameObject prb = _pmFactory.CreatePopupTutorialHelp();
            prb.transform.SetParent(_canvasPopup.transform, false);
            prb.GetComponent<PopupTutorialHelpView>().InitDisp(Define.TUTORIAL_PROHIBITION);
        }
    }

    /// <summary>
    /// ヘルプ表示・ステルス
    /// </summary>
    public void DispPopupHelpStealth()
    {
        // Same -1 check, for Define.TUTORIAL_STEALTH.
        if (PlayerDataController.GetInstance().GetTutorialDataById(Define.TUTORIAL_STEALTH) == -1)
        {
            GameObject prb = _pmFactory.CreatePopupTutorialHelp();
            prb.transform.SetParent(_canvasPopup.transform, false);
            prb.GetComponent<PopupTutorialHelpView>().InitDisp(Define.TUTORIAL_STEALTH);
        }
    }


    /// <summary>
    /// — バッテリー残量更新
    /// </summary>
    public void UpdateBatterySlider()
    {
        // Called every frame from Update. It changes only the value and leaves the slider's active
        // state alone.
        _battery.GetComponent<Slider>().value = PlayerDataController.GetInstance().BatteryGet() / Define.BATTERY_MAX;
    }

    /// <summary>
    /// — 時間表示更新
    /// </summary>
    public void UpdateDispTime(string dispTime)
    {
        // Writes the given text directly, without the tutorial check that InitDispTime makes.
        _timeText.GetComponent<Text>().text = dispTime;
    }

    /// <summary>
    /// — 表示リセット
    /// </summary>
    public void ResetDispPopup()
    {
        // 子削除
        foreach (Transform child in _canvasPopup.transform)
        {
            // Same cleanup as the start of DispGameOverPopup, but no new popup is created.
            Destroy(child.gameObject);
        }

        // ニューメッセージ削除
        SetNewMsg(false);

        // ルーム内容表示
        if (null != GameObject.Find("PopupEventMsg"))
        {
            UnityEngine.Object.Destroy(GameObject.Find("PopupEventMsg").gameObject);
        }
    }

    /// <summary>
    /// — 録画開始・停止
    /// </summary>
    public void ClickRecoding()
    {
        // テクスチャ探索用にスプライトをロード
        Sprite[] spUpper = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

        if (_isRec == false)
        {
            // Microphone and sound levels, the capture setting and the spoiler setting are applied
            // before each StartCapturing, so every recording starts with the same settings.
            LobiRecBridge.SetMicEnable(true);
            LobiRecBridge.SetMicVolume(1.0f);
            LobiRecBridge.SetGameSoundVolume(0.2f);
            LobiRecBridge.SetCapturePerFrame(3);
            LobiRecBridge.SetPreventSpoiler(false);
            // 録画開始
            LobiRecBridge.StartCapturing();
            // The flag is set right after capture starts, so OnApplicationPause can stop this
            // capture if the app goes to the background.
            _isRec = true;

            _recButton.GetComponent<Image>().sprite = Array.Find(spUpper, sprite => sprite.name.Equals("game_rec_stop"));
        }
        else
        {
            // 録画終了
            LobiRecBridge.StopCapturing();
            _isRec = false;

            _recButton.GetComponent<Image>().sprite = Array.Find(spUpper, sprite => sprite.name.Equals("game_rec_start"));

            // After stopping, the post screen opens with a fixed title, description and JSON
            // metadata, plus 0 and an empty string. The pause path in OnApplicationPause stops
            // without this step.
            LobiRecBridge.PresentLobiPost("Panic Ship", "襲い来るグーリアンを全力で愛でる動画", 0, "", "{\"type\":\"ホラー\",\"game_title\":[\"Panic Ship\",\"パニックシップ\"]}");
        }
    }
}
