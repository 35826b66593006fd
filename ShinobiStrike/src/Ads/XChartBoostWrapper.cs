/*
 * Starts Chartboost, then caches, checks and shows interstitials at the "Default" location. The
 * same location string appears in all three calls, so they must change together.
 */
using System;
using Android.App;
using Android.Content;

using Android.OS;
using Android.Widget;
using Com.Chartboost.Sdk;
using Android.Gms.Ads;
using Java.Lang;
using ShinobiStrike;

namespace Ads
{
    class XChartBoostWrapper
    {
       static string  APP_ID = "CHARTBOOST_APP_ID";

        static string  Signature = "CHARTBOOST_APP_SIGNATURE";

        /// <summary>
        /// Starts the SDK with Activity1.SharedActivity and the trimmed ID and signature, caches
        /// one interstitial, and then turns on AutoCacheAds so later caching is left to the SDK.
        /// </summary>
        public static void init(Activity pContext)
        {

            Chartboost.StartWithAppId(Activity1.SharedActivity, APP_ID.Trim(), Signature.Trim());
            CacheAd();
            Chartboost.AutoCacheAds = true;
        }

        public static void DisplayInterstitial()
        {
            Chartboost.ShowInterstitial("Default");
        }

        public static bool isReady()
        {

            return Chartboost.HasInterstitial("Default");
        }

        public static void CacheAd()
        {

            Chartboost.CacheInterstitial("Default");
        }
    }
}
