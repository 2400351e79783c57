/*
 * Resets the image and child "Text" to opaque white and hides the object, so the next showing
 * starts fully visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimRecoverMsgView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void FinishedAnim()
    {
        GetComponent<Image>().color = Color.white;
        transform.FindChild("Text").gameObject.GetComponent<Text>().color = Color.white;
        gameObject.SetActive(false);
    }
}
