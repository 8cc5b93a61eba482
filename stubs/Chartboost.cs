// Stand-in for the Chartboost ad service (ChartboostSDK), not rebuilt: each call only logs.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
        public override string ToString() { return "Default"; }
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) { Log("cacheInterstitial", location); }
        /// <summary>
        /// Shows no ad, so no close or reward event follows, unlike the real SDK.
        /// </summary>
        public static void showInterstitial(CBLocation location) { Log("showInterstitial", location); }
        public static void cacheRewardedVideo(CBLocation location) { Log("cacheRewardedVideo", location); }
        public static void showRewardedVideo(CBLocation location) { Log("showRewardedVideo", location); }
        static void Log(string call, CBLocation location) { Debug.Log("Chartboost " + call + " " + location + ": no ad service here"); }
    }
}
