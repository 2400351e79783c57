/*
 * Tapping a door opens it when lockSts is 0, or when lockSts is not 98 and the player holds the
 * item whose id equals lockSts; otherwise it shows the lock message. Opening and closing both go
 * through SwitchPanel, which hides the Panel child while the door is open.
 */
using UnityEngine;

/// <summary>
/// ルームのドア(タグ Door)
/// lockSts: 0 開放 / 98 イベントで解除されるまで施錠 / それ以外 そのアイテム所持で開く
/// </summary>
public class DoorObjectView : MonoBehaviour {

    // 施錠状態
    public int lockSts = 0;

    // 開いているか
    public bool isOpen = false;

    /// <summary>
    /// — 施錠状態セット
    /// </summary>
    public void SetLockSts(int sts)
    {
        lockSts = sts;
    }

    /// <summary>
    /// — ドアを開ける
    /// </summary>
    private void OpenDoor()
    {
        isOpen = true;
        SwitchPanel();

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_DOOR);
    }

    /// <summary>
    /// — ドアを閉める
    /// </summary>
    public void CloseDoor()
    {
        isOpen = false;
        SwitchPanel();
    }

    /// <summary>
    /// — 見た目(Panel)は開いている間隠す
    /// </summary>
    private void SwitchPanel()
    {
        Transform panel = transform.FindChild("Panel");

        if(null != panel)
        {
            panel.gameObject.SetActive(!isOpen);
        }
    }

    /// <summary>
    /// — ドアをタップした
    /// </summary>
    void OnMouseDown()
    {
        PlayerDataController pdc = PlayerDataController.GetInstance();

        if(pdc.pauseSts || isOpen)
        {
            return;
        }

        // Example: lockSts 5 opens only if CheckHasItem(5) is true; lockSts 98 never reaches
        // CheckHasItem, so it opens only after SetLockSts changes it.
        if(0 == lockSts || (98 != lockSts && pdc.CheckHasItem(lockSts)))
        {
            OpenDoor();
        }
        else
        {
            MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
            mmc.canvasUI.GetComponent<UIManageView>().SetDispEvent(Define.MESSAGE_DOOR_LOCK);
        }
    }
}
