/*
 * Resets an ending page's text and its sibling "FullImage" to fixed colours and, on click, moves
 * the EndingView to its next page.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

public class AnimItweenEndingText : MonoBehaviour {
    [SerializeField]
    EndingView _edView;
    [SerializeField]
    private GameObject _fullImg;


	// Use this for initialization
	void Start () {
        InitDisp();
	}

    void FadeIn()
    {
        if (_fullImg.activeSelf)
        {
        }
        
    }

    void SetValue(float alpha)
    {
        if (_fullImg.activeSelf)
        {
        }
    }

    void Finished()
    {
        Debug.Log("Finished");
    }

    public void InitDisp()
    {
        gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);

        // The sibling is looked up under the parent here, replacing any inspector value of
        // _fullImg. The text becomes fully opaque and the image half transparent (alpha 0.5).
        _fullImg = gameObject.transform.parent.gameObject.transform.FindChild("FullImage").gameObject;
        _fullImg.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
    }


    public void ClickText()
    {
        Debug.Log("Click");
        InitDisp();
        _edView.NextPage();
    }
}
