// Stand-ins for the ad and analytics services (Unity Ads, the AdMob plug-in and the Google
// Analytics plug-in): no service is reached; each prints what it was asked to do.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Advertisement: initialize " + gameId);
        }

        public static bool isReady() => initialized;

        public static void Show() => Debug.Log("Advertisement: show");
    }
}

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;

    public void LoadInterstitialAd(bool isTest) => Debug.Log("AdMob: load interstitial");

    public void ShowInterstitialAd() => Debug.Log("AdMob: show interstitial");
}

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title) => Debug.Log("Analytics: screen " + title);
}
