// Stand-in for the Adfurikun banner and interstitial ads component: keeps what is shown and logs it.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    public bool bannerShown;
    public int interstitialCount;

    public void ShowBanner(int id)
    {
        bannerShown = true;
        Debug.Log("Adfurikun: show banner " + id);
    }

    public void HideBanner(int id)
    {
        bannerShown = false;
        Debug.Log("Adfurikun: hide banner " + id);
    }

    public void ShowInterstitial(int id)
    {
        interstitialCount++;
        Debug.Log("Adfurikun: show interstitial " + id);
    }
}
