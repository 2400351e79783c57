/*
 * Result screen shown after an ending. InitDisp pauses play and looks up its labels. It submits
 * the ending's achievement plus one chosen by distance walked, then fills in the title, memory
 * item count and distance. It also hands the same counts to the SNS share controller, restarts the
 * game state and removes the manual save. ClickTitleScreen raises a black overlay and sets the
 * Animator's "flg"; the two FinishedAnimation methods hide that overlay, or destroy the screen and
 * return to the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingResultView : MonoBehaviour {

    private MainManageController _mmc;


    [SerializeField]
    GameObject _title;

    [SerializeField]
    GameObject _itemCount;

    [SerializeField]
    GameObject _distCount;

    [SerializeField]
    GameObject _blackImage;

	// Use this for initialization
	void Start () {
        // _analytics is set only here, so the share buttons need Start to have run first.
        _analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
	}

    GoogleAnalyticsV4 _analytics;

    public void InitDisp(int ed, string edStr) {

        PlayerDataController.GetInstance().pauseSts = true;

        _title = transform.FindChild("Frame/Title").gameObject;
        _itemCount = transform.FindChild("Frame/ItemCount").gameObject;
        _distCount= transform.FindChild("Frame/DistCount").gameObject;
        _blackImage = transform.FindChild("BlackImage").gameObject;

        AchieveManageController.GetInstance().SubmitAchievement(ed);

        float tmpDist = PlayerDataController.GetInstance().GetWalkDist();

        // Distance picks at most one extra achievement: up to 1500 gives 4, 5000 or more gives 7,
        // and 3500 up to below 5000 gives 6. Anything above 1500 and below 3500 gives none; for
        // example, 4200 gives 6.
        if (1500 >= tmpDist)
        {
            AchieveManageController.GetInstance().SubmitAchievement(4);
        }
        else if (5000 <= tmpDist)
        {
            AchieveManageController.GetInstance().SubmitAchievement(7);
        }
        else if (5000 > tmpDist && 3500 <= tmpDist)
        {
            AchieveManageController.GetInstance().SubmitAchievement(6);
        }

        _title.GetComponent<Text>().text = edStr;

        _itemCount.GetComponent<Text>().text = PlayerDataController.GetInstance().GetHasMemoryItemData().Count.ToString();
        // F2 formats the distance with two decimals, so 1234.5 shows as "1234.50".
        _distCount.GetComponent<Text>().text = PlayerDataController.GetInstance().GetWalkDist().ToString("F2");

        SnsManageController.GetInstance().itemCount = PlayerDataController.GetInstance().GetHasMemoryItemData().Count;
        SnsManageController.GetInstance().distEscape = PlayerDataController.GetInstance().GetWalkDist();
        
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _mmc.StartGameRestart();

        SaveLoadController.GetInstance().RemoveManualData();
    }

    public void FinishedAnimationBlackFadeOut()
    {
        _blackImage.SetActive(false);
    }

    public void FinishedAnimationBlackFadeIn()
    {
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so BackTitleScreen still runs; _mmc is set
        // only in InitDisp.
        _mmc.BackTitleScreen(false);
    }

    public void ClickTitleScreen()
    {
        _blackImage.SetActive(true);
        _blackImage.transform.SetAsLastSibling();

        Animator animator = GetComponent<Animator>();
        animator.SetBool("flg", true);

    }

    public void ClickTwitter()
    {
        _analytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("SNS")
        .SetEventAction("Share")
        .SetEventLabel("Twitter-Ed")
        .SetEventValue(1));

        SnsManageController.GetInstance().ShareTwitter(SnsManageController.ShareType.TYPE_CLEAR);
    }

    public void ClickLine()
    {
        _analytics.LogEvent(new EventHitBuilder()
        .SetEventCategory("SNS")
        .SetEventAction("Share")
        .SetEventLabel("LINE-Ed")
        .SetEventValue(1));

        SnsManageController.GetInstance().ShareLine(SnsManageController.ShareType.TYPE_CLEAR);
    }

}
