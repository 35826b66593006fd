/*
 * Loads and shows AppLovin interstitials and exposes two static flags, hasInterstitialAd and
 * hasError, which AdWrapper reads to choose a network. init starts the SDK and preloads an ad. A
 * received ad sets the ready flag and clears the error, a failure does the reverse, and closing a
 * shown ad starts the next load.
 */
using Com.Applovin.Applovinnetworks;
using Com.Applovin.Sdk;
using Android.Gms.Ads;
using Com.Applovin.Adview;
using Android.Content;
using Android.OS;
using ShinobiStrike;

namespace Ads
{
    class xApplovinWrapper
    {


        /// <summary>
        /// AdWrapper reads Banner_ZoneID and Interstitial_ID into its mediation extras. The two
        /// flags below are public and are written from listener callbacks.
        /// </summary>
        public static string Banner_Zone = "bannerZone";
        public static string Banner_ZoneID = "APPLOVIN_BANNER_ZONE_ID";
        public static string Interstitial_ID = "InterstitialOptimized";
        public static string Iad_ZoneID = "APPLOVIN_INTERSTITIAL_ZONE_ID";
       public static bool hasInterstitialAd = false;
        public static bool hasError = false;
        public static void init() {


            AppLovinSdk.InitializeSdk(Activity1.SharedActivity.ApplicationContext);
            GetInterstialAds();

        }

        public static void GetInterstialAds() { 
           ApplovinLoadInterstialListener ad_listener = new ApplovinLoadInterstialListener();
            ad_listener.ApplovinAdReceived += () => {
                hasInterstitialAd = true;
                hasError = false;
            };

            ad_listener.ApplovinAdFailedToReceive += () => {
                hasInterstitialAd = false;
                hasError = true;
            };


            AppLovinSdk.GetInstance(Activity1.SharedActivity.ApplicationContext).AdService.LoadNextAd(AppLovinAdSize.Interstitial, ad_listener);

        }
        /// <summary>
        /// Creates a new AppLovin interstitial for Activity1.SharedActivity on each call and shows
        /// it. The ready flag is cleared once the ad is displayed, not when Show is called.
        /// </summary>
        public static void DisplayInterstitialAd() { 
            ApplovinIadDisplaylListener applovinIadDisplaylListener = new ApplovinIadDisplaylListener();
            applovinIadDisplaylListener.ApplovinAdDisplayed += () => {
                hasInterstitialAd = false;
            };
            applovinIadDisplaylListener.ApplovinAdClosed += () => { GetInterstialAds(); };
            var interstitialAd = AppLovinInterstitialAd.Create(AppLovinSdk.GetInstance(Activity1.SharedActivity.ApplicationContext), Activity1.SharedActivity);
            interstitialAd.SetAdDisplayListener(applovinIadDisplaylListener);
            interstitialAd.Show();
        }

        public static bool hasIAd() {
            return hasInterstitialAd;
        }



        }

    }
