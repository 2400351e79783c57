/*
 * Tapping an item while play is not paused passes its id to GetItem, plays a pickup sound and
 * removes the object from the room. A battery only gets the normal sound. Other items grant one
 * free magatama and refresh the counters, icons, quest and new-item mark when GetItem returns
 * true. Ids from ITEM_ED1_CHIEF up play the memory sound and open the item help popup.
 */
using UnityEngine;

/// <summary>
/// ルームに置かれたアイテム(タグ Item、ItemFactory が生成)
/// </summary>
public class ItemObjectView : MonoBehaviour {

    // アイテム情報
    public ExcelGameData.ItemInfo itemInfo = new ExcelGameData.ItemInfo();

    /// <summary>
    /// — アイテムをタップした
    /// </summary>
    void OnMouseDown()
    {
        PlayerDataController pdc = PlayerDataController.GetInstance();

        if(pdc.pauseSts)
        {
            return;
        }

        MainManageController mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        UIManageView uiv = mmc.canvasUI.GetComponent<UIManageView>();

        int itemId = itemInfo.itemId;

        // バッテリーは回復のみ
        if(Define.ITEM_BATTERY == itemId)
        {
            // GetItem's return value is ignored here, so a battery never grants a magatama or
            // refreshes the UI.
            pdc.GetItem(itemId);

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_GET_ITEM_NORMAL);
        }
        else
        {
            // 初めて入手したアイテムならマガタマ1個
            if(pdc.GetItem(itemId))
            {
                // When GetItem returns false, this whole refresh is skipped.
                pdc.PlusMagCount(Define.MAG_TYPE_FREE, 1);
                // マガタマカウント更新
                uiv.InitMagCount();
                // ライト・発信機アイコン初期化
                uiv.InitLightIcon();
                uiv.InitTransIcon();
                // クエスト更新
                uiv.InitDispQuest();
                // ニューアイテム表示
                uiv.SetNewMsg(true);
                uiv.UpdateDispUI();

                // google送信用ログ
                if(Define.ITEM_SPOTLIGHT == itemId)
                {
                    GoogleAnalyticsV4 analytics = GameObject.Find("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
                    analytics.LogEvent(new EventHitBuilder()
                        .SetEventCategory("EVENT")
                        .SetEventAction("PROGRESS")
                        .SetEventLabel("GET_SPOTLIGHT")
                        .SetEventValue(1)
                        );
                }
            }

            // This check runs whether or not the item was new, so a memory item's help popup opens
            // on every pickup.
            if(Define.ITEM_ED1_CHIEF <= itemId)
            {
                // メモリーアイテム
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_GET_ITEM_MEMORY);
                uiv.DispPopupHelpItem();
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_GET_ITEM_NORMAL);
            }
        }

        // ゲーム内オブジェクト削除
        Destroy(gameObject);
    }
}
