/*
 * Wraps the Unity Ads SDK behind static state that the game polls instead of handling callbacks
 * itself. Init registers a listener whose callbacks record whether the "video" placement is ready
 * or has failed, and move the rewarded placement through UnityRewardAdState values; it then starts
 * the SDK and installs a banner listener. showAd and showRewardAd show a placement only if it was
 * already reported ready. The SDK is started with Activity1.SharedActivity, which
 * Activity1.OnCreate sets before it calls Init.
 */
using Android.App;
using Android.Content;
using Android.OS;
using ShinobiStrike;
using System;

using Com.Unity3d.Ads;
using Com.Unity3d.Services.Monetization;
using Com.Unity3d.Services.Monetization.Placementcontent.Ads;
using Com.Unity3d.Services.Monetization.Placementcontent.Core;
using Com.Unity3d.Services.Banners;

namespace Ads
{
    public static class XUnityWrapper
    {
        private static Activity mContext;

        // Interstitial Ad 
		public static bool isInterstitialReady;
        /// <summary>
        /// Set by an SDK error on the "video" placement and cleared when that placement reports
        /// ready again.
        /// </summary>
        public static bool hasInterstitialError;

        // Reward Interstitial Ad
        public static UnityRewardAdState AdState;
        /// <summary>
        /// Trimmed before it is passed to UnityAds.Initialize, so surrounding whitespace in the
        /// value is harmless.
        /// </summary>
        public static string Unity_gameID = "YOUR_UNITY_GAME_ID";

        private static UnityMonetizationListener Monetizationlistener;
        private static UnityBannerListener BannerListener;
 
        public static void Init()
        {
            CreateIAd();
            createBanner();
        }

        /// <summary>
        /// Both flags are reset before the listener is built, so a repeated call starts from not
        /// ready and no error.
        /// </summary>
        public static void CreateIAd()
        {
             // Create listeners
			isInterstitialReady = false;
			hasInterstitialError = false;

			UnityAdsListener Unilistener = new UnityAdsListener();
			// Errors are routed by placement id; ids other than "video" and "rewardedVideo" are
			// ignored.
			Unilistener.UnityAdsError += (unityAdsError, zoneId) => 
			{
				if (zoneId.Equals("video")) 
				{
					isInterstitialReady = false;
					hasInterstitialError = true;
				}
				if (zoneId.Equals("rewardedVideo")) 
				{
					SwitchState(UnityRewardAdState.HasError);
				}
			};
			// For the rewarded placement each finish state maps to one UnityRewardAdState. For
			// "video", any finish clears readiness, so showAd will not show it again until the SDK
			// reports the placement ready.
			Unilistener.UnityAdsFinished += (zoneId, finishState) => 
			{
				if (finishState == UnityAds.FinishState.Error && zoneId.Equals("rewardedVideo")) 
				{
					SwitchState(UnityRewardAdState.HasError);
				}
				if (finishState == UnityAds.FinishState.Skipped && zoneId.Equals("rewardedVideo"))
				{
					SwitchState(UnityRewardAdState.SkippedPlayback);
				}
				if (finishState == UnityAds.FinishState.Completed && zoneId.Equals("rewardedVideo"))
				{
					SwitchState(UnityRewardAdState.VideoDone);
				}
				if (zoneId.Equals("video"))
				{
					isInterstitialReady = false;
				}
			};
			// Three ids count as the rewarded placement being ready, but showRewardAd always shows
			// "rewardedVideo".
			Unilistener.UnityAdsReady += (zoneId) => 
			{
				if (zoneId == "video") 
				{
					isInterstitialReady = true;
					hasInterstitialError = false;

				} 
				else if (zoneId == "rewardedVideo" || zoneId == "rewardedVideoZone" || zoneId == "incentivizedZone")
				{
					SwitchState(UnityRewardAdState.VideoReady);
				}
			};
			Unilistener.UnityAdsStart += (zoneId) => {};

			UnityAds.Listener = Unilistener;
			UnityAds.Initialize(Activity1.SharedActivity, Unity_gameID.Trim(), Unilistener, false);
        }

        /// <summary>
        /// Only installs the listener; nothing here loads or shows a banner.
        /// </summary>
        private static void createBanner()
        {
            BannerListener = new UnityBannerListener();
            UnityBanners.BannerListener = BannerListener;
        }

        private static void CreateMonetizationAd()
        {
			Monetizationlistener = new UnityMonetizationListener();
			Monetizationlistener.UnityServiceError += (unityServicesError, str) =>
			{
			};
			Monetizationlistener.UnityContentReady += (id, adContent) =>
			{
			}; 
			Monetizationlistener.UnityContentChange += (id, adContent, previousState, currentState) =>
			{
			};
			Monetizationlistener.UnityContentStarted += (id) =>
			{
			};
			Monetizationlistener.UnityContentFinished += (id, finishState) =>
			{
			};

			UnityMonetization.Initialize(mContext, Unity_gameID, Monetizationlistener, true);

		}

		public static bool hasInterstitial()
		{
			return isInterstitialReady;
		}

		public static bool hasRewardInterstitial()
		{
			return AdState == UnityRewardAdState.VideoReady;
		}

		/// <summary>
		/// Does nothing when the placement is not ready; the request is dropped, not queued.
		/// </summary>
		public static void showAd()
		{
			if (hasInterstitial())
			{
				UnityAds.Show(Activity1.SharedActivity, "video");
			}
		}


		public static void showRewardAd()
		{
			if (hasRewardInterstitial())
			{
				UnityAds.Show(Activity1.SharedActivity, "rewardedVideo");
			}
		}

        /// <summary>
        /// The only writer of AdState. No transition is checked, so any state can follow any other.
        /// </summary>
        public static void SwitchState(UnityRewardAdState state)
        {
			AdState = state;
        }

       /// <summary>
       /// True only after a Completed finish for "rewardedVideo", and it stays true until another
       /// callback changes AdState.
       /// </summary>
       internal static bool VideoCompleted()
        {
			return AdState == UnityRewardAdState.VideoDone;

		}
	}
}
