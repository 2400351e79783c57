// Stand-in for the billing plug-in's inventory: the retrieved products and the ones owned.
using System.Collections.Generic;

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    private readonly List<string> _purchased = new List<string>();

    public bool IsProductPurchased(string sku)
    {
        return _purchased.Contains(sku);
    }

    // Only a test calls this: it marks a product as bought. Nothing in the game does.
    public void AddPurchase(string sku)
    {
        if (!_purchased.Contains(sku)) _purchased.Add(sku);
    }

    public bool RemovePurchase(string sku)
    {
        return _purchased.Remove(sku);
    }
}
