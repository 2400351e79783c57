/*
 * Shows a tip message that removes itself six seconds after InitDisp, or earlier when ClickClose
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTipsView : MonoBehaviour {

    [SerializeField]
    private GameObject _msgObj;

    void Start() {

    }

    public void InitDisp(string msg) {
        _msgObj = transform.FindChild("Text").gameObject;
        _msgObj.GetComponent<Text>().text = msg;
        Destroy(this.gameObject, 6f);
    }
    public void ClickClose() {
        if (null != this.gameObject) {
            Destroy(this.gameObject);
        }
    }

}
