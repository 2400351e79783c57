/*
 * Sets up one item slot from an ItemInfo. An owned item shows its ItemAtlas icon, gets a clickable
 * button that reports to the PopupItemListView on obj, and gets a "new" background if not yet
 * seen. An item not owned gets a hidden icon and a disabled button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemIconView : MonoBehaviour {

    public ExcelGameData.ItemInfo itemInfo = new ExcelGameData.ItemInfo();

	void Start () {
	}
	void Update () {
	
	}

    public void InitItemInfo(ExcelGameData.ItemInfo iInfo, GameObject obj)
    {
        itemInfo = iInfo;
        if (PlayerDataController.GetInstance().CheckHasItem(itemInfo.itemId))
        {
            //アイコン表示
            transform.FindChild("Image").gameObject.SetActive(true);

            //アトラス読込
            Sprite[] tmpSprites = Resources.LoadAll<Sprite>("Atlas/ItemAtlas");

            //Imageへアタッチ
            transform.FindChild("Image").GetComponent<Image>().sprite = System.Array.Find<Sprite>(tmpSprites, (sprite) => sprite.name.Equals(itemInfo.imageName));

            //ボタン押せるようにする（ポップアップ開ける）
            GetComponent<Button>().enabled = true;
            PopupItemListView pilv = obj.GetComponent<PopupItemListView>();
            // Each call adds another listener, so initialising the same icon twice makes one click
            // call ClickItemIcon twice.
            GetComponent<Button>().onClick.AddListener(() => {
                pilv.ClickItemIcon(this.gameObject);
            });


            // When CheckAlreadyItem is false, the slot's own background sprite is swapped, not the
            // icon.
            if (!PlayerDataController.GetInstance().CheckAlreadyItem(itemInfo.itemId))
            {

                tmpSprites = Resources.LoadAll<Sprite>("Atlas/UIAtlas");

                //Imageへアタッチ
                GetComponent<Image>().sprite = System.Array.Find<Sprite>(tmpSprites, (sprite) => sprite.name.Equals("game_popup_item_new"));
            }



        }
        else
        {
            transform.FindChild("Image").gameObject.SetActive(false);
            GetComponent<Button>().enabled = false;
        }

    }
}
