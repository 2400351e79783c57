/*
 * Tapping a file loads its rows by fileId and takes the title from the first row as returned. It
 * joins the descriptions in page order and shows them in a file detail popup on CanvasMainPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// ルームに置かれたファイル(タグ File、例: チュートリアルの赤い本)
/// </summary>
public class FileObjectView : MonoBehaviour {

    // ファイルID
    public int fileId;

    /// <summary>
    /// — ファイルをタップした
    /// </summary>
    void OnMouseDown()
    {
        if(PlayerDataController.GetInstance().pauseSts)
        {
            return;
        }

        List<ExcelGameData.FileInfo> fList = ExcelDataController.GetInstance().GetFileListByFileId(fileId);

        // タイトルは先頭行の名前
        string title = fList[0].name;

        // 本文はページ順
        fList.Sort((a, b) => a.page.CompareTo(b.page));
        List<string> pages = new List<string>();
        foreach(ExcelGameData.FileInfo info in fList)
        {
            pages.Add(info.description);
        }

        PopupMainFactory pmFactory = GameObject.Find("MainManageController").gameObject.GetComponent<PopupMainFactory>();
        GameObject prb = pmFactory.CreatePopupFileDetail();

        prb.transform.SetParent(GameObject.Find("CanvasMainPopup").transform, false);
        prb.transform.FindChild("Frame/Title").GetComponent<Text>().text = title;
        // Pages are joined with single newlines, so pages "A" and "B" show as "A\nB" in one Text.
        prb.transform.FindChild("Frame/Text").GetComponent<Text>().text = string.Join("\n", pages.ToArray());

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_UI_FILE);
    }
}
