// Stand-in for the iOS native plug-in's product details.
public class IOSProductTemplate
{
    public string Id;
    public string DisplayName;
    public float Price;
    public string LocalizedPrice;
}
