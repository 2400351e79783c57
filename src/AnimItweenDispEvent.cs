/*
 * Shows an event message. Its Text and child "Image" fade in over 0.5 s, both start fading out 5 s
 * after Start, and the object is destroyed when that fade ends, or at once on a click.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class AnimItweenDispEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        FadeIn();
        Invoke("FadeOut", 5.0f);
	}

    void FadeIn()
    {
        // iTween sends each tweened float to SetValue by name, so renaming that method stops the
        // fade without any error.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "onupdate", "SetValue"));
    }

    void FadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f, "onupdate", "SetValue", "oncomplete", "Finished"));
    }

    void SetValue(float alpha)
    {
        //①文字の透明度操作
        gameObject.GetComponent<Text>().color = new Color(255, 255, 255, alpha);

        //②イベントメッセージ画像の透明度操作
        gameObject.transform.FindChild("Image").gameObject.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
    }

    void Finished()
    {
        Destroy(this.gameObject);
    }

    public void ClickEventMsg()
    {
        Debug.Log("Click");
        Destroy(this.gameObject);
    }

}
