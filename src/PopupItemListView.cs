using UnityEngine;
using UnityEngine.UI;
using System;

/**
 * アイテム一覧ポップアップ
 */
public class PopupItemListView : PopupBaseView {

    /* アイコンのひな形 */
    [SerializeField]
    private GameObject _itemIcon;
    /* アイコンを並べる親 */
    [SerializeField]
    private GameObject _list;
    /* UIManageView */
    private UIManageView _umView;

    /// <summary>
    /// Pause the game while the list is open, then build the icons. No caller runs an InitDisp on
    /// this popup, so the list builds itself here.
    /// </summary>
    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;

        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
        _itemIcon = transform.FindChild("Frame/ItemIcon").gameObject;
        _list = transform.FindChild("Frame/List").gameObject;

        // Items 1 to 3 and the memory items (getEvent 1 to 6); the battery (99) is not listed.
        foreach (ExcelGameData.ItemInfo item in ExcelDataController.GetInstance().data.itemList) {
            if ((Define.ITEM_SPOTLIGHT <= item.itemId && Define.ITEM_STAFFROOM_KEY >= item.itemId) ||
                (1 <= item.getEvent && 6 >= item.getEvent)) {
                GameObject icon = Instantiate(_itemIcon);
                icon.transform.SetParent(_list.transform, false);
                icon.name = "ItemIcon_" + item.itemId;
                icon.GetComponent<ItemIconView>().InitItemInfo(item, this.gameObject);
            }
        }

        // ひな形は隠す
        _itemIcon.SetActive(false);
    }

    /**
     * アイテムアイコン押下（詳細表示）
     */
    public void ClickItemIcon(GameObject icon) {
        ExcelGameData.ItemInfo info = icon.GetComponent<ItemIconView>().itemInfo;

        // The detail opens on the same popup canvas as this list, above it.
        GameObject prb = _pmFactory.CreatePopupItemDetail();
        prb.transform.SetParent(transform.parent, false);

        prb.transform.FindChild("Frame/Name").gameObject.GetComponent<Text>().text = info.name;
        prb.transform.FindChild("Frame/Text").gameObject.GetComponent<Text>().text = info.description;

        Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/ItemAtlas");
        prb.transform.FindChild("Frame/Image").gameObject.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals(info.imageName));

        // 確認済みにしてアイテムボタンの表示を更新
        PlayerDataController.GetInstance().UpdateAlreadyItem(info.itemId);
        _umView.UpdateDispUI();

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_OPEN);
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
