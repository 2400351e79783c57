/*
 * Fades the object's Image from opaque black to transparent over 1.5 s as soon as it starts;
 * OpeningView adds this component on page 2.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class AnimItweenOpeningBgFadeOut : MonoBehaviour {

	// Use this for initialization
	void Start () {
        FadeOut();
	}

    void FadeOut()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1.5f, "onupdate", "SetValue", "oncomplete", "Finished"));
    }

    void SetValue(float alpha)
    {
        gameObject.GetComponent<Image>().color = new Color(0, 0, 0, alpha);
    }

    void Finished()
    {
    }

}
