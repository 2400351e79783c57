// Stand-in for the rewarded video ads service's outcomes.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
