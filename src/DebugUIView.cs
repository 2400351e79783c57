/*
 * Debug panel that slides open and closed and offers shortcuts that change game state through the
 * player, save, achievement, ad and purchase controllers. The whole panel is the parent of _frame,
 * which iTween moves between local y 0 (open) and -420 (closed) over 1 s, and _isOpen records
 * which way it was last sent. Every handler except ClickArrowButton and ClickCancelNoAds does its
 * action and then closes the panel the same way, which keeps _isOpen in step with the tween
 * target.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class DebugUIView : MonoBehaviour {
    [SerializeField]
    private GameObject _frame;
    [SerializeField]
    private GameObject _arrowButton;

    [SerializeField]
    private GameObject _rootObj;

    [SerializeField]
    private GameObject _pauseObj;

    [SerializeField]
    MainManageController _mmc;

    private bool _isOpen;

	// Use this for initialization
	void Start () {
        // _mmc is found by name at Start, so any inspector value is replaced; the handlers that
        // use _mmc depend on an object with this name existing.
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        // Tweens move this parent, so each of its children, _frame included, slides with the
        // panel.
        _rootObj  =_frame.transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickArrowButton()
    {
        // Each click toggles the panel: if it is open it goes down to -420, otherwise up to 0.
        // Every click starts a new 1 s tween from the current position.
        if (_isOpen)
        {
            _isOpen = false;
            iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
        }
        else
        {
            _isOpen = true;
            iTween.MoveTo(_rootObj, iTween.Hash("y", 0f, "time", 1.0f, "isLocal", true));
        }
    }

    public void ClickCancelGameOver()
    {
        // Ends the current encounter by destroying the enemy through its controller, then
        // unpauses; _mmc.enemyObj must hold an enemy for this to work.
        _mmc.enemyObj.GetComponent<EnemyController>().DestroyThis();
        PlayerDataController.GetInstance().pauseSts = false;
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickPauseSts()
    {
        PlayerDataController.GetInstance().pauseSts = !PlayerDataController.GetInstance().pauseSts;
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickHideAd()
    {
        AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickTutorialSts()
    {
        PlayerDataController.GetInstance().tutorialSts = !PlayerDataController.GetInstance().tutorialSts;
        // The time display is rebuilt after the flag flips so that it reflects the new tutorial
        // state.
        _mmc.canvasUI.GetComponent<UIManageView>().InitDispTime();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickDispOpening()
    {
        // The opening/ending canvas is looked up by name on each click, not cached.
        OpEdManageController oped = GameObject.Find("CanvasOpeningEnding").gameObject.GetComponent<OpEdManageController>();
        oped.CreateOpeningScene();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickDispEnding(int edNo)
    {
        OpEdManageController oped = GameObject.Find("CanvasOpeningEnding").gameObject.GetComponent<OpEdManageController>();
        oped.CreateEndingScene(edNo);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickRecoveryBattery()
    {
        // Refills the battery by adding BATTERY_MAX through BatteryPlus.
        PlayerDataController.GetInstance().BatteryPlus(Define.BATTERY_MAX);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickMutekiSts()
    {
        // This handler only ever sets the flag to true; the panel offers no way to clear it.
        PlayerDataController.GetInstance().debugMuteki = true;
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickSave()
    {
        SaveLoadController.GetInstance().ManualSave();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickLoad()
    {
        SaveLoadController.GetInstance().ManualLoad();
        // The interface is rebuilt after ManualLoad so that it shows the loaded data; in the
        // reverse order it would display the old state.
        _mmc.canvasUI.GetComponent<UIManageView>().InitUserInterface();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    /// <summary>
    /// A ch of 1 to 6 sets playTime to one second past that chapter's start, so 3 gives 1801. Any
    /// other value gives 1.
    /// </summary>
    public void ChangePlayTime(int ch)
    {
        int tmpTime = 0;
        switch (ch)
        {
            case 1:
                tmpTime = Define.CHAPTER_1_START_SEC;
                break;
            case 2:
                tmpTime = Define.CHAPTER_2_START_SEC;
                break;
            case 3:
                tmpTime = Define.CHAPTER_3_START_SEC;
                break;
            case 4:
                tmpTime = Define.CHAPTER_4_START_SEC;
                break;
            case 5:
                tmpTime = Define.CHAPTER_5_START_SEC;
                break;
            case 6:
                tmpTime = Define.CHAPTER_6_START_SEC;
                break;
            default: break;
        }
        tmpTime += 1;

        PlayerDataController.GetInstance().playTime = tmpTime;
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickResetAchievement()
    {
        AchieveManageController.GetInstance().ResetAchievement();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickMemoryItem22()
    {
        // Grants item ids 8 through 27 inclusive, which is 20 calls to GetItem.
        for (int i = 8; i <= 27; i++)
        {
            PlayerDataController.GetInstance().GetItem(i);
        }
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ClickCancelNoAds()
    {
        // Consumes the "panic_no_ads" purchase and clears adsSts; unlike the other handlers, this
        // one leaves the panel where it is.
        AndroidInAppPurchaseManager.Client.Consume("panic_no_ads");
        PlayerDataController.GetInstance().adsSts = false;
    }

    public void ChangeDist(float dis)
    {
        PlayerDataController.GetInstance().SetWalkDist(dis);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }

    public void ChangeTotalDeath(int dth)
    {
        PlayerDataController.GetInstance().SetTotalDeath(dth);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -420f, "time", 1.0f, "isLocal", true));
    }
}
