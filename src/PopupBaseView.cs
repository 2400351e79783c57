using UnityEngine;
using UnityEngine.UI;

public class PopupBaseView : MonoBehaviour {
    [SerializeField]
    protected GameObject _closeButton;
    [SerializeField]
    protected PopupMainFactory _pmFactory;

    /// <summary>
    /// Overrides must call base.Awake or _pmFactory stays unset. Needs "MainManageController"
    /// carrying PopupMainFactory.
    /// </summary>
    protected virtual void Awake()
    {
        _pmFactory = GameObject.Find("MainManageController").gameObject.GetComponent<PopupMainFactory>();

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Plays SE_UI_CLOSE, then removes the popup.
    /// </summary>
    public virtual void ClickCloseButton()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE, 0);

        Destroy(this.gameObject);
    }
}
