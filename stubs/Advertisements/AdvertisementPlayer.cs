// Stand-in for the rewarded video ads service's player: reports the video watched to the end on its first frame, then goes.
namespace UnityEngine.Advertisements
{
    public class AdvertisementPlayer : MonoBehaviour
    {
        public ShowOptions options;

        void Update()
        {
            Destroy(gameObject);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
