// Stand-in for the ad service: prints what it would do. Nothing here sets _RemoveAdPrefs, so the
// remove-ads purchase stays unpaid.
using UnityEngine;

public enum MoPubAdPosition { TOP_CENTER, BOTTOM_CENTER }

public static class MoPubAds
{
    public static string _bannerAdUnitId = "banner";
    public static string _interstitialOnSelectionId = "interstitial-selection";
    public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
    public static string _RemoveAdPrefs = "removeads";

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("[ads] banner " + adUnitId + " at " + position); }
    public static void loadAd(string adUnitId) { Debug.Log("[ads] load " + adUnitId); }
    public static void showAd(string adUnitId) { Debug.Log("[ads] show " + adUnitId); }
    public static void showBanner() { Debug.Log("[ads] show banner"); }
    public static void hideBanner() { Debug.Log("[ads] hide banner"); }
}
