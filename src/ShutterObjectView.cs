/*
 * Holds a room shutter's open state. OpenShutter sets it and plays the shutter sound, CloseShutter
 * only clears it, and tapping a closed shutter while play is not paused shows the locked message.
 */
using UnityEngine;

/// <summary>
/// ルームのシャッター(タグ Shutter)
/// </summary>
public class ShutterObjectView : MonoBehaviour {

    // 開いているか
    public bool isOpen = false;

    /// <summary>
    /// — シャッターを開ける
    /// </summary>
    public void OpenShutter()
    {
        isOpen = true;

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_SHUTTER);
    }

    /// <summary>
    /// — シャッターを閉める
    /// </summary>
    public void CloseShutter()
    {
        isOpen = false;
    }

    /// <summary>
    /// — シャッターをタップした
    /// </summary>
    void OnMouseDown()
    {
        // An open shutter, or any tap during a pause, shows nothing.
        if(PlayerDataController.GetInstance().pauseSts || isOpen)
        {
            return;
        }

        MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        mmc.canvasUI.GetComponent<UIManageView>().SetDispEvent(Define.MESSAGE_SHUTTER_LOCK);
    }
}
