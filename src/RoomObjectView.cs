/*
 * Trigger volume for one room that reacts only to the player's collider. On entry it records the
 * room as current, shows its name, updates the room's objects, and then starts up to three events:
 * the death countdown in a prohibited room, the end of the tutorial when the spotlight is carried
 * into any room but the entrance, and the game clear when the exit is reached after clearing. On
 * exit it only stops the death countdown.
 */
using UnityEngine;

/// <summary>
/// 船内のルーム(タグ Room)
/// </summary>
public class RoomObjectView : MonoBehaviour {

    // ルーム情報(ビューで設定)
    public ExcelGameData.RoomInfo rInfo = new ExcelGameData.RoomInfo();

    // 電気が点いているか
    public bool _isLight = true;

    // 禁則(死体)ルームか
    public bool _isProhibition = false;

    /// <summary>
    /// — ルームに入った
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Looked up again on every trigger event, and it throws if no active object has this name.
        MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();

        // プレイヤー以外は無視
        if(other.gameObject != mmc.playerObj)
        {
            // Colliders other than the player's, such as an enemy's, change nothing.
            return;
        }

        PlayerDataController pdc = PlayerDataController.GetInstance();

        pdc.SetCurrentRoom(rInfo.roomId);
        mmc.canvasUI.GetComponent<UIManageView>().SetRoomName(rInfo.name);
        mmc.UpdateObjectRoom(rInfo.roomId);

        // 禁則ルームなら死亡カウントダウン
        if(_isProhibition)
        {
            // Paired with StopAppearDeath in OnTriggerExit, so leaving the room cancels the
            // countdown.
            mmc.StartAppearDeath();
        }

        // ライトを持ってチュートリアルルームを出たらチュートリアル終了
        if(pdc.tutorialSts && pdc.CheckHasItem(Define.ITEM_SPOTLIGHT) && Define.ROOM_ENTRANCE != rInfo.roomId)
        {
            mmc.StartTutorialEnd();
        }

        // クリア後に出口へ入ったらゲームクリア
        if(pdc.clearSts && Define.ROOM_EXIT == rInfo.roomId)
        {
            mmc.StartGameClear();
        }
    }

    /// <summary>
    /// — ルームから出た
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();

        if(other.gameObject != mmc.playerObj)
        {
            return;
        }

        // 禁則ルームを出たら死亡カウントダウン停止
        if(_isProhibition)
        {
            mmc.StopAppearDeath();
        }
    }
}
