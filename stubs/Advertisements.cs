// Stand-in for the Unity Ads service: no ad is fetched; showing one prints that a video was shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("ads: initialized " + gameId);
        }

        public static bool IsReady() => initialized;

        public static void Show() => Debug.Log("ads: video shown");
    }
}
