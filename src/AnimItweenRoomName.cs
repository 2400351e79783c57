/*
 * Room name banner. Its Image and child "Text" fade in over 0.5 s, start fading out 3 s after
 * Start, and the object destroys itself when that 0.5 s fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class AnimItweenRoomName : MonoBehaviour {

	// Use this for initialization
	void Start () {
        FadeIn();
        // FadeOut is called by name through Invoke, so the string must match the method name.
        Invoke("FadeOut", 3.0f);
	}

    void FadeIn()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "onupdate", "SetValue"));
    }

    void FadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f, "onupdate", "SetValue", "oncomplete", "Finished"));
    }

    void SetValue(float alpha)
    {
        //①背景画像の透明度操作
        gameObject.GetComponent<Image>().color = new Color(255, 255, 255, alpha);

        //②部屋名テキストの透明度操作
        gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>().color = new Color(255, 255, 255, alpha);
    }

    void Finished()
    {
        Destroy(this.gameObject);
    }

}
