// Stand-in for the Android in-app billing plug-in: a store of its own small catalog that takes no payment.
using System;
using UnityEngine;

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    // The shop's products: ad removal and the magatama packs.
    private static readonly GoogleProductTemplate[] _catalog = {
        new GoogleProductTemplate { SKU = "panic_no_ads", Title = "広告非表示", Price = 240f, LocalizedPrice = "240" },
        new GoogleProductTemplate { SKU = "panic_magatama_1", Title = "マガタマ 小", Price = 120f, LocalizedPrice = "120" },
        new GoogleProductTemplate { SKU = "panic_magatama_2", Title = "マガタマ 中", Price = 360f, LocalizedPrice = "360" },
        new GoogleProductTemplate { SKU = "panic_magatama_3", Title = "マガタマ 大", Price = 600f, LocalizedPrice = "600" },
    };

    private static readonly AndroidInAppPurchaseManager _client = new AndroidInAppPurchaseManager();

    public static AndroidInAppPurchaseManager Client {
        get { return _client; }
    }

    public AndroidInventory Inventory = new AndroidInventory();

    /// <summary>
    /// Reports a successful setup at once without contacting Google Play, whereas the plug-in's
    /// setup finishes asynchronously through the billing service.
    /// </summary>
    public void Connect()
    {
        Debug.Log("Billing: connect");
        Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "setup finished"));
    }

    // The callers subscribe after asking, so the list comes on the next frame, as a store's answer would.
    public void RetrieveProducDetails()
    {
        Debug.Log("Billing: retrieve products");
        new GameObject("BillingAnswer").AddComponent<BillingAnswer>().answer = () => {
            Inventory.Products.Clear();
            Inventory.Products.AddRange(_catalog);
            Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "products retrieved"));
        };
    }

    // No payment is ever taken here.
    public void Purchase(string sku)
    {
        Debug.Log("Billing: purchase " + sku + " not paid");
        Raise(ActionProductPurchased, new BillingResult(BillingResult.NOT_PAID, "not paid", new GooglePurchaseTemplate { SKU = sku }));
    }

    public void Consume(string sku)
    {
        bool owned = Inventory.RemovePurchase(sku);
        Debug.Log("Billing: consume " + sku + (owned ? "" : " not owned"));
        Raise(ActionProductConsumed, owned
            ? new BillingResult(BillingResult.OK, "consumed", new GooglePurchaseTemplate { SKU = sku })
            : new BillingResult(BillingResult.NOT_OWNED, "item not owned"));
    }

    private static void Raise(Action<BillingResult> action, BillingResult result)
    {
        if (action != null) action(result);
    }
}
