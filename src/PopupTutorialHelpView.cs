/*
 * Shows one tutorial help card, chosen by a tutorial type constant, while the game is paused.
 * InitDisp stores the type, passes it to PlayerDataController.SetTutorialDataById, and sets the
 * title text and a sprite picked by name from the tutorial atlas. ClickCloseButton later uses the
 * stored type to decide whether to chain into the save help popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/**
 * チュートリアルヘルプ確認ポップアップ
 */
public class PopupTutorialHelpView : PopupBaseView {
    
    /* MainManageController */
    private MainManageController _mmc;
    /* ヘルプタイプ */
    private int _helpType;

    /* title */
    private GameObject _title;
    /* image */
    private GameObject _image;

    void Start() {
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        // Play stays paused until ClickCloseButton clears pauseSts.
        PlayerDataController.GetInstance().pauseSts = true;
    }

    /**
     * 画面初期化
     */
    public void InitDisp(int ty) {
        _helpType = ty;
        _title = transform.FindChild("Frame/Title").gameObject;
        _image = transform.FindChild("Frame/Image").gameObject;
        
        // Every sprite in the atlas is loaded on each call. Array.Find below returns null when no
        // sprite has the wanted name, which leaves the Image without a sprite.
        Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/TutorialAtlas");
        PlayerDataController.GetInstance().SetTutorialDataById(ty);
        // A type that matches no case leaves the title and image as they are in the prefab.
        switch (ty) {
            case Define.TUTORIAL_ENEMY:
                _title.GetComponent<Text>().text = "グーリアンとの遭遇";
                _image.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("tutorial_enemy"));
                break;
            case Define.TUTORIAL_ITEM:
                _title.GetComponent<Text>().text = "メモリーアイテムとは";
                _image.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("tutorial_item"));
                break;
            case Define.TUTORIAL_SAVE:
                _title.GetComponent<Text>().text = "セーブの重要性";
                _image.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("tutorial_save"));
                break;
            case Define.TUTORIAL_PROHIBITION:
                _title.GetComponent<Text>().text = "異様な雰囲気";
                _image.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("tutorial_prohibition"));
                break;
            case Define.TUTORIAL_STEALTH:
                _title.GetComponent<Text>().text = "危険なグーリアン";
                _image.GetComponent<Image>().sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("tutorial_stealth"));
                break;
        }
    }
     
    /**
     * 画面を閉じるボタン押下
     */
    public override void ClickCloseButton() {

        PlayerDataController.GetInstance().pauseSts = false;
        // Only TUTORIAL_ITEM chains to another popup. The other types, including TUTORIAL_STEALTH,
        // which has no case here, just close.
        switch (_helpType) {
            case Define.TUTORIAL_ENEMY:
                break;
            case Define.TUTORIAL_ITEM:
                // セーブ関連を表示
                _mmc.canvasUI.GetComponent<UIManageView>().DispPopupHelpSave();
                break;
            case Define.TUTORIAL_SAVE:
                break;
            case Define.TUTORIAL_PROHIBITION:
                break;
        }

        // The popup is destroyed last, after the follow-up popup has been requested.
        Destroy(this.gameObject);
    }

}
