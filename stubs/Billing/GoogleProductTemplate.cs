// Stand-in for the billing plug-in's product details.
public class GoogleProductTemplate
{
    public string SKU;
    public string Title;
    public float Price;
    public string LocalizedPrice;
}
