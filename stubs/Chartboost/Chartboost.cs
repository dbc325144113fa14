// Stand-in for the Chartboost SDK (interstitials, rewarded video, more apps): every ad is cached
// at once; showing one reports it on the engine's output and raises its display, complete and
// close events in that order.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation> didDisplayInterstitial, didClickInterstitial, didCloseInterstitial;
        public static event Action<CBLocation> didDisplayRewardedVideo, didCloseRewardedVideo, didDismissMoreApps;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        /// <summary>The reward the network attaches to a watched video.</summary>
        const int VideoReward = 1;
        static readonly HashSet<string> cached = new HashSet<string>();
        static bool autoCache;

        static Chartboost()
        {
            Engine.Quitting += () =>
            {
                didDisplayInterstitial = didClickInterstitial = didCloseInterstitial = didDisplayRewardedVideo = didCloseRewardedVideo = didDismissMoreApps = null;
                didCompleteRewardedVideo = null;
                cached.Clear();
                autoCache = false;
            };
        }

        /// <summary>
        /// The location is ignored: one cached ad of each kind serves every location, while
        /// Chartboost caches ads per location.
        /// </summary>
        public static void cacheInterstitial(CBLocation location) { cached.Add("interstitial"); }
        public static void cacheRewardedVideo(CBLocation location) { cached.Add("rewarded video"); }
        public static void cacheMoreApps(CBLocation location) { cached.Add("more apps"); }
        public static void setAutoCacheAds(bool value) { autoCache = value; }
        public static bool hasInterstitial(CBLocation location) { return cached.Contains("interstitial"); }
        public static bool hasRewardedVideo(CBLocation location) { return cached.Contains("rewarded video"); }
        public static bool hasMoreApps(CBLocation location) { return cached.Contains("more apps"); }

        /// <summary>
        /// The events fire one after another inside this call and a click is never raised, where
        /// the SDK raises them as the user views, taps and closes the ad.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!Show("interstitial")) return;
            didDisplayInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
        public static void showRewardedVideo(CBLocation location)
        {
            if (!Show("rewarded video")) return;
            didDisplayRewardedVideo?.Invoke(location);
            didCompleteRewardedVideo?.Invoke(location, VideoReward);
            didCloseRewardedVideo?.Invoke(location);
        }
        public static void showMoreApps(CBLocation location)
        {
            if (!Show("more apps")) return;
            didDismissMoreApps?.Invoke(location);
        }

        static bool Show(string kind)
        {
            if (!cached.Contains(kind)) return false;
            if (!autoCache) cached.Remove(kind);
            Engine.Report("ad: chartboost " + kind);
            return true;
        }
    }
}
