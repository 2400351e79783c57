/*
 * Keeps an opening page's text fully opaque white and, on click, resets it and moves OpeningView
 * to its next page.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class AnimItweenOpeningText : MonoBehaviour {
    [SerializeField]
    OpeningView _oView;

	// Use this for initialization
	void Start () {
        InitDisp();
	}

    void FadeIn()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 2.0f, "onupdate", "SetValue", "oncomplete", "Finished"));
    }

    void SetValue(float alpha)
    {
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, alpha);
    }

    void Finished()
    {
        Debug.Log("Finished");
    }

    public void InitDisp()
    {
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);
    }


    public void ClickText()
    {
        Debug.Log("Click");
        // The colour is reset before NextPage so the next message starts fully visible; _oView
        // must be set in the inspector.
        InitDisp();
        _oView.NextPage();
    }
}
