using UnityEngine;

/**
 * マップポップアップ
 */
public class PopupMapView : PopupBaseView {

    /* マップ（ルームアイコンの親） */
    [SerializeField]
    private GameObject _map;
    /* MainManageController */
    private MainManageController _mmc;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp() {
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        _map = transform.FindChild("Frame/Map").gameObject;

        int currentRoom = PlayerDataController.GetInstance().GetCurrentRoom();

        // Each child of Frame/Map is one room icon (Room_<roomId>) whose MapIconView holds the
        // room id. The player mark shows on the current room, the item mark on each room that
        // still holds an item object (tag "Item") not yet taken.
        foreach (Transform icon in _map.transform) {
            int rId = icon.gameObject.GetComponent<MapIconView>().rInfo.roomId;

            // プレイヤー位置
            icon.FindChild("Player").gameObject.SetActive(rId == currentRoom);

            // 未取得アイテム
            bool hasItem = false;
            foreach (Transform child in _mmc.FindRoomObj(rId).transform) {
                if (child.gameObject.tag.Equals("Item")) {
                    hasItem = true;
                    break;
                }
            }
            icon.FindChild("Item").gameObject.SetActive(hasItem);
        }
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
