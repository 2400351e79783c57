/*
 * The popup pauses play on Start, fills Frame/List with one text line per event name, and clears
 * the pause on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/**
 * 取得済みイベントログ一覧ポップアップ
 */
public class PopupEventHistoryView : PopupBaseView {

    /* ログを並べる親 */
    [SerializeField]
    private GameObject _list;

    void Start() {
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(List<ExcelGameData.EventInfo> eventList) {
        // An empty eventList leaves the list with no lines.
        _list = transform.FindChild("Frame/List").gameObject;

        // One EventLogText line for each event, in list order.
        foreach (ExcelGameData.EventInfo eve in eventList) {
            GameObject obj = _pmFactory.CreateEventLogText();
            obj.transform.SetParent(_list.transform, false);
            obj.GetComponent<Text>().text = eve.eventName;
        }
    }

    /**
     * 画面を閉じる
     */
    public override void ClickCloseButton() {
        // Closing resumes play by clearing the pause that Start set.
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_CLOSE);
    }
}
