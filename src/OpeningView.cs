/*
 * Runs the opening as pages of messages loaded at Start, with play paused and any PopupTips
 * removed. NextPage advances the page. Page 2 adds the background fade-out, and once the page
 * passes the last entry, FinishOpening ends the opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class OpeningView : MonoBehaviour {

    [SerializeField]
    GameObject _msg;

    List<ExcelGameData.FullScreenInfo> opList = new List<ExcelGameData.FullScreenInfo>();

    UIManageView _umView;
    private int _nowPage;


	// Use this for initialization
	void Start () {
        // CanvasUI's view is cached here because FinishOpening needs it to show the tutorial
        // popup.
        _umView = GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();

        _msg = transform.FindChild("Message").gameObject;
        opList = ExcelDataController.GetInstance().GetOpEdListById(Define.FULLSCREEN_EVENT_OP);
        PlayerDataController.GetInstance().pauseSts = true;
        _nowPage = 1;
        DispPageInfo(_nowPage - 1);

        //ステージ開始ポップアップ削除
        if(null != GameObject.Find("PopupTips")){
            Destroy( GameObject.Find("PopupTips").gameObject) ;
        }
	}
	

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the later lines still run: they unpause,
    /// show the tutorial popup and set currentScene to SCENE_MAIN.
    /// </summary>
    private void FinishOpening()
    {
        Destroy(this.gameObject);
        PlayerDataController.GetInstance().pauseSts = false;
        _umView.DispTutorialPopup();

        PlayerDataController.GetInstance().currentScene = Define.SCENE_MAIN;

    }

    public void DispPageInfo(int p)
    {
        // Page n shows entry n-1. With 3 entries, the fourth page fails 3 < 3 and the opening
        // finishes.
        if (_nowPage - 1 < opList.Count){

            ExcelGameData.FullScreenInfo opInfo = opList[p];

            _msg.GetComponent<Text>().text = opInfo.message;

            if (_nowPage == 2)
            {
                // Pages only move forward, so the fade component is added once per opening.
                gameObject.AddComponent<AnimItweenOpeningBgFadeOut>();
            }

        }else{
            FinishOpening();

        }
    }

    public void NextPage()
    {
        _nowPage++;
        DispPageInfo(_nowPage - 1);

    }

}
