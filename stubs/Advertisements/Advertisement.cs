// Stand-in for the rewarded video ads service: always ready; a shown video ends watched on the next frame.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string zone)
        {
            return true;
        }

        public static void Show(string zone, ShowOptions options)
        {
            Debug.Log("Advertisement: show " + zone);
            new GameObject("Advertisement").AddComponent<AdvertisementPlayer>().options = options;
        }
    }
}
