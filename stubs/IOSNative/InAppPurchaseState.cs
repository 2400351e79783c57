// Stand-in for the iOS native plug-in's transaction states.
public enum InAppPurchaseState
{
    Purchased,
    Restored,
    Deferred,
    Failed
}
