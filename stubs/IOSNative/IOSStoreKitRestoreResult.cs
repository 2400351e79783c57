// Stand-in for the iOS native plug-in's restore result.
public class IOSStoreKitRestoreResult
{
    public bool IsSucceeded;
}
