// Stand-in for the Chartboost ads plug-in: an interstitial that is asked for is shown and closed at
// once (the display, dismiss and close events fire); a test's own call can make loading fail instead
// (the fail event fires).
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError { Internal, NoAdFound, InternetUnavailable }

    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static CBLocation locationFromName(string name) { return new CBLocation(name); }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> willDisplayVideo;

        static bool loadingFails;
        /// <summary>Ads shown so far, by location.</summary>
        public static int Shown;

        /// <summary>For tests: makes every later load fail (or succeed again).</summary>
        public static void SetLoadingFails(bool fails) { loadingFails = fails; }

        /// <summary>A new session: no listeners, loading succeeds.</summary>
        public static void Reset()
        {
            didFailToLoadInterstitial = null; didDismissInterstitial = null; didCloseInterstitial = null;
            didCacheInterstitial = null; didDisplayInterstitial = null; willDisplayVideo = null;
            loadingFails = false;
            Shown = 0;
        }

        public static bool isAnyViewVisible() { return false; }

        public static void cacheInterstitial(CBLocation location)
        {
            Console.WriteLine("[Chartboost] cacheInterstitial " + location + (loadingFails ? ": failed to load" : ": cached"));
            if (loadingFails) didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
            else didCacheInterstitial?.Invoke(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (loadingFails)
            {
                Console.WriteLine("[Chartboost] showInterstitial " + location + ": failed to load");
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Shown++;
            Console.WriteLine("[Chartboost] showInterstitial " + location + ": shown and dismissed");
            didDisplayInterstitial?.Invoke(location);
            didDismissInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
