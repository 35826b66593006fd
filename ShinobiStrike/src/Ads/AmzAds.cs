/*
 * Keeps one Amazon interstitial loaded through a static field and a ready flag. Initialize stores
 * the context and starts a load. The AmzListener events set the flag on load and clear it on
 * failure or dismissal, and each dismissal starts a reload, so the cycle continues after every
 * shown ad.
 */
using System;
using Com.Amazon.Device.Ads;
using Android.Content;

namespace Ads
{
    public static class AmzAds
    {


        static string APP_KEY = "AMAZON_APP_KEY";
        static InterstitialAd interstitialAd;
        static Context AppContext;
       static bool has_interstitial = false;
        public static void Initialize(Context con) {


            AppContext = con;
            LoadInterstitialAdd(con);
        }

        private static void LoadInterstitialAdd(Context con) { 
            // Each load replaces the shared interstitialAd with a new instance, and the app key is
            // set again before every request.
            interstitialAd = new InterstitialAd(con);
           AmzListener adbridgeAdRequestListener = new AmzListener();
            adbridgeAdRequestListener.AmzAdLoaded += () => { has_interstitial = true; };
            adbridgeAdRequestListener.AmzAdExpanded += () => { };
           adbridgeAdRequestListener.AmzAdCollasped += () => { };
           adbridgeAdRequestListener.AmzAdDismissed += () => { has_interstitial = false;
               Initialize(AppContext);
           };
            adbridgeAdRequestListener.AmzAdFailedToLoad += () => { has_interstitial = false; };
            // Add the listener to the interstitial ad for load, expand and resize events
            interstitialAd.SetListener(adbridgeAdRequestListener);
            // Pass in your application key
            AdRegistration.SetAppKey(APP_KEY);

            AdTargetingOptions ato = new AdTargetingOptions();
            ato.EnableGeoLocation(true);

            // Load the interstitial
            interstitialAd.LoadAd(ato);


        }

        public static bool has_Ads() { 
        return has_interstitial;
        }

        /// <summary>
        /// Shows whatever interstitialAd holds without checking has_Ads. Initialize must have run
        /// first, because the field is null until then.
        /// </summary>
        public static void DisplayInterstitial() {
            interstitialAd.ShowAd();
        }
    }
}
