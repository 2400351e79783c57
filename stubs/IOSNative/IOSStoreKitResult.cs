// Stand-in for the iOS native plug-in's transaction result.
public class IOSStoreKitResult
{
    public InAppPurchaseState State;
    public string ProductIdentifier;
    public string Receipt;
}
