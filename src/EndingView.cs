/*
 * Plays an ending as a series of pages. InitDisp must run first: it finds the message and image
 * children, loads the ending's entries from ExcelDataController, pauses play and shows page 1.
 * Each NextPage shows the next entry's message, sound and atlas image. Once the page number passes
 * the entry count, FinishEnding opens the result screen, using the first entry's eventName as the
 * title, and destroys this view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class EndingView : MonoBehaviour {

    [SerializeField]
    GameObject _msg;

    [SerializeField]
    List<ExcelGameData.FullScreenInfo> _edList = new List<ExcelGameData.FullScreenInfo>();

    [SerializeField]
    GameObject _edImg;

    private int _nowPage;

    private int _edType;
    public int edType
    {
        get { return _edType; }
        set { _edType = value; }
    }


	// Use this for initialization
	void Start () {
	}
	

    private void FinishEnding()
    {
        string edStr = _edList[0].eventName;

        OpEdManageController oped = transform.parent.gameObject.GetComponent<OpEdManageController>();
        oped.CreateResultScene(_edType, edStr);


        // Destroy is deferred to the end of the frame, after the result screen has been created.
        Destroy(this.gameObject);
    }
    

    public void InitDisp(int ed)
    {
        _msg = transform.FindChild("Message").gameObject;
        _edImg = transform.FindChild("FullImage").gameObject;
        _nowPage = 1;
        _edType = ed;

        _edList = ExcelDataController.GetInstance().GetOpEdListById(_edType);

        PlayerDataController.GetInstance().pauseSts = true;
        DispPageInfo(_nowPage - 1);

    }


    public void DispPageInfo(int p)
    {
        // Any sound from the previous page is stopped before the new page can start one.
        SingletonMonoBehaviour<AudioManager>.Instance.StopSE();

        // Page n shows entry n-1. With 5 entries, page 6 gives 5 < 5, which is false, so the
        // ending finishes.
        if (_nowPage - 1 < _edList.Count){

            ExcelGameData.FullScreenInfo edInfo = _edList[p];
            _msg.GetComponent<Text>().text = edInfo.message;

            StartSe(edInfo.eventId);
            
            // An image name of "none" hides the picture. Otherwise the sprite with that name is
            // taken from Atlas/ plus atlasName, and Array.Find yields null when no sprite matches.
            if (edInfo.image.Equals("none"))
            {
                _edImg.SetActive(false);
            }else{
                _edImg.SetActive(true);
                //アトラス読込
                Sprite[] tmpSprites = Resources.LoadAll<Sprite>("Atlas/" + edInfo.atlasName);

                //Imageへアタッチ
                _edImg.GetComponent<Image>().sprite = System.Array.Find<Sprite>(tmpSprites, (sprite) => sprite.name.Equals(edInfo.image));
            }
            
            if (_nowPage == 2){
            }

        }else{
            FinishEnding();

        }
    }

    public void NextPage()
    {
        _nowPage++;
        DispPageInfo(_nowPage - 1);

    }

    void StartSe(int eId)
    {
        // SE_APPEAR_ENEMY plays only on page 4 of ending 1, page 3 of ending 2 and page 5 of
        // ending 3.
        if(eId == Define.FULLSCREEN_EVENT_ED_BEST && _nowPage == 4){
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_APPEAR_ENEMY, 0);
        }else if(eId == Define.FULLSCREEN_EVENT_ED_NORMAL && _nowPage == 3){
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_APPEAR_ENEMY, 0);
        }else if(eId == Define.FULLSCREEN_EVENT_ED_BAD && _nowPage == 5){
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_APPEAR_ENEMY, 0);
        }

    }


}
