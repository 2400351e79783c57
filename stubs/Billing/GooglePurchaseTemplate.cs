// Stand-in for the billing plug-in's purchase record.
public class GooglePurchaseTemplate
{
    public string SKU;
    public string OrderId = "";
    public string Signature = "";
    public string OriginalJson = "";
}
