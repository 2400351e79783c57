// Stand-in for the AdMob plug-in's Android ad client: keeps its editor test setting.
using UnityEngine;

public class AndroidAdMobController : MonoBehaviour, GoogleMobileAdInterface
{
    public bool isEditorTesting;
    public int editorFillRate;

    public void InitEditorTesting(bool isEnabled, int fillRate)
    {
        isEditorTesting = isEnabled;
        editorFillRate = fillRate;
        Debug.Log("AdMob: editor testing " + isEnabled + " fill rate " + fillRate);
    }
}
