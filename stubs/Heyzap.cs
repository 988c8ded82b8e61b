// Stand-in for the Heyzap ads SDK (Heyzap): no ad network is reached. Each call prints what the SDK
// would do; Fetch makes one ad of its kind available and Show uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: started");
        }

        /// <summary>
        /// No ad is ever on screen to close, so the back press is left to the game.
        /// </summary>
        public static bool OnBackPressed()
        {
            return false;
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite opened");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            Debug.Log("Heyzap: banner shown at the " + showOptions.Position);
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }

        public static void Destroy()
        {
            Debug.Log("Heyzap: banner destroyed");
        }
    }

    static class FetchedAds
    {
        static HashSet<string> available;

        public static void Fetch(string kind)
        {
            available = available ?? new HashSet<string>();
            available.Add(kind);
            Debug.Log("Heyzap: " + kind + " fetched");
        }

        public static bool IsAvailable(string kind)
        {
            return available != null && available.Contains(kind);
        }

        public static void Show(string kind)
        {
            if (IsAvailable(kind) && available.Remove(kind))
            {
                Debug.Log("Heyzap: " + kind + " shown");
            }
        }
    }

    public static class HZInterstitialAd
    {
        public static void Fetch() { FetchedAds.Fetch("interstitial"); }
        public static bool IsAvailable() { return FetchedAds.IsAvailable("interstitial"); }
        public static void Show() { FetchedAds.Show("interstitial"); }
    }

    public static class HZVideoAd
    {
        public static void Fetch() { FetchedAds.Fetch("video"); }
        public static bool IsAvailable() { return FetchedAds.IsAvailable("video"); }
        public static void Show() { FetchedAds.Show("video"); }
    }

    public static class HZIncentivizedAd
    {
        public static void Fetch() { FetchedAds.Fetch("incentivized"); }
        public static bool IsAvailable() { return FetchedAds.IsAvailable("incentivized"); }
        public static void Show() { FetchedAds.Show("incentivized"); }
    }
}
