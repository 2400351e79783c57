/*
 * Wraps Unity Ads rewarded video as a single object that persists across scenes. ShowRewardedAd
 * starts an ad only when the "rewardedVideoZone" placement is ready, then blocks input and sets
 * the pause flag. HandleShowResult runs when the ad ends, clears that block and flag, and grants
 * one free mag on a finished view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//***************************************************************/
//*   ユニティアドコントローラ
//***************************************************************/
public class UnityAdsController : MonoBehaviour
{

    public UnityAdsController()
    {
    }
    //-------------------------------

    private static UnityAdsController instance = null;
    //-------------------------------
    // Awake
    private void Awake()
    {
        // The first instance is kept through scene loads and any later copy destroys itself, so
        // GetInstance returns null until an Awake has run.
        if (null == instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public static UnityAdsController GetInstance()
    {
        return instance;
    }

    //-------------------------------
    public bool CheckReadyReward()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //-------------------------------
    // Reward API
    public void ShowRewardedAd()
    {

        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            // The block layer and pauseSts set here are cleared only by HandleShowResult; if the
            // placement is not ready, nothing is shown or changed.
            GameObject.Find("CanvasOpeningEnding").gameObject.transform.FindChild("BlockLayer").gameObject.SetActive(true);
            PlayerDataController.GetInstance().pauseSts = true;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);

        }
    }
    //-------------------------------
    private void HandleShowResult(ShowResult result)
    {
        // Clearing runs before the switch, so Finished, Skipped and Failed all resume play.
        GameObject.Find("CanvasOpeningEnding").gameObject.transform.FindChild("BlockLayer").gameObject.SetActive(false);
        PlayerDataController.GetInstance().pauseSts = false;

        switch (result)
        {
            case ShowResult.Finished:                    //最後まで視聴した場合だけ報酬
                Debug.Log("The ad was successfully shown.");
                // MainManageController is looked up by object name only when a reward is due.
                MainManageController mainMan = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
                mainMan.ExecGetMag(Define.MAG_TYPE_FREE, 1);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

}
