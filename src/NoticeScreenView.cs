/*
 * Shows a notice for 5 seconds with both SE sources muted, then asks the opening/ending canvas for
 * the title screen and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;


public class NoticeScreenView : MonoBehaviour {

    [SerializeField]
    OpEdManageController oped;

	// Use this for initialization
	void Start () {
        oped = GameObject.Find("CanvasOpeningEnding").gameObject.GetComponent<OpEdManageController>();

        // InvokeFinishDisp is called by name, so the string must match the method name.
        Invoke("InvokeFinishDisp", 5);

        SingletonMonoBehaviour<AudioManager>.Instance.AttachSESource.volume = 0;
        SingletonMonoBehaviour<AudioManager>.Instance.AttachPlayerSESource.volume = 0;
	}
	
    void InvokeFinishDisp()
    {

        oped.CreateTitleScreen();
        Destroy(this.gameObject);
    }

    void InvokeAudioMute()
    {
    }

}
