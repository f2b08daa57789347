// Stands in for the ads SDK behind ShowRewardedVideoScript and ShowInterstitialScript (IronSource-style rewarded videos and interstitials): a video is always available, is shown and completes on the next frame (stand-in; see README).
using System;
using UnityEngine;

namespace Ads
{
    public static class AdsClient
    {
        private static bool interstitialLoaded;

        static AdsClient()
        {
            Engine.Resetting += () => interstitialLoaded = false;
        }

        public static bool IsRewardedVideoAvailable()
        {
            return true;
        }

        public static void LoadRewardedVideo()
        {
        }

        /// <summary>Shows a video; completed is called on the player loop with true (watched to the end).</summary>
        public static void ShowRewardedVideo(Action<bool> completed)
        {
            Debug.Log("Ads: rewarded video shown");
            Engine.Post(() => completed?.Invoke(true));
        }

        public static bool IsInterstitialReady()
        {
            return interstitialLoaded;
        }

        public static void LoadInterstitial()
        {
            interstitialLoaded = true;
        }

        /// <summary>Shows the loaded interstitial, if any; closed is called on the player loop.</summary>
        public static void ShowInterstitial(Action closed)
        {
            if (!interstitialLoaded)
            {
                return;
            }
            interstitialLoaded = false;
            Debug.Log("Ads: interstitial shown");
            Engine.Post(() => closed?.Invoke());
        }
    }
}
