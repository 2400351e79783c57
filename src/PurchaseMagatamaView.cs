/*
 * Sets up one shop entry for buying magatama from a product record and starts the purchase when
 * the entry is clicked. InitPurchaseInfo fills the name and price labels and adds the click
 * listener. The exception is an ad-removal product that was already bought, which shows as sold
 * out with its button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/**
 * マガタマ購入アイテム情報
 */
public class PurchaseMagatamaView : MonoBehaviour {

    /* アイテム名 */
    [SerializeField]
    private string _productId;
    // プロパティ
    public string productId {
        get { return _productId; }
        set { _productId = value; }
    }
    /* アイテム数 */
    [SerializeField]
    private int _count;
    /* ルートパス */
    public GameObject rootObj;

    /* アイテム名書き換え用 */
    [SerializeField]
    private GameObject _nameCount;
    /* 値段書き換え用 */
    [SerializeField]
    private GameObject _priceCount;

    void Start() {

    }

    /**
     * 購入アイテム情報設定
     */
    public void InitPurchaseInfo(InAppPurchaseController.PurchaseDataClass purClass, GameObject obj) {

        rootObj = obj;
        // The Name/Count child is optional; entries without it skip the name label here and below.
        if (null != transform.FindChild("Name/Count")) {
           _nameCount = transform.FindChild("Name/Count").gameObject;
        }
        _priceCount = transform.FindChild("Price/Count").gameObject;
        // ADS解除購入済みなら
        if (PlayerDataController.GetInstance().adsSts && purClass.productId.Equals("panic_no_ads")) {
            GetComponent<Button>().interactable = false;
            transform.FindChild("Soldout").gameObject.GetComponent<Text>().enabled = true;
            return;
        }

        if (null != purClass) {
            _count = purClass.magCount;
            _priceCount.GetComponent<Text>().text = purClass.localPrice;
            if (null != transform.FindChild("Name/Count")) {
                _nameCount.GetComponent<Text>().text = purClass.magCount.ToString();
            }
            GetComponent<Button>().onClick.AddListener(ClickBuyItem);
        }
    }

    /**
     * アイテム購入処理
     */
    public void ClickBuyItem() {
        Debug.Log("buy :" + _count);

        // A userId of 0 means there is no account yet. An account is created instead of buying,
        // and the method returns without purchasing.
        if (0 == PlayerDataController.GetInstance().userId) {
            WebManageController.GetInstance().CreateAccount(WebManageController.GetInstance().CreateAccountSuccess);
            return;
        } else {
            // The purchase uses the serialized _productId, not the id of the record passed to
            // InitPurchaseInfo.
            InAppPurchaseController.GetInstance().PurchaseItem(_productId);
        }
    }

}
