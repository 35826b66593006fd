/*
 * Chooses and shows an interstitial from several ad networks, and builds the Google Mobile Ads
 * requests that carry mediation extras. CreateInterstitialAd keeps one Google interstitial loading
 * in the static InterstitialAd field, and its listener callbacks update the loaded and error
 * flags. DisplayInterstitialAdvert rolls random numbers to decide whether to show anything and
 * which network to try, falling back through XUnityWrapper, AppLovin and Chartboost to the Google
 * ad. The request helpers each mutate and return the builder they are given.
 */
using System;
using Android.Content;

using Android.Gms.Ads;
using Android.OS;
using Android.Widget;
using ShinobiStrike;
using Com.Chartboost.Sdk;
using Java.Lang;
using Com.Google.Ads.Mediation.Chartboost;
using Com.Applovin.Mediation.Adapters;
using Com.Applovin.Applovinnetworks;

namespace Ads
{
    public static class AdWrapper
    {
        private static Context mcontext;

        public static string iAD = "ADMOB_INTERSTITIAL_UNIT_ID";
        public static string bannerAdID = "ADMOB_BANNER_UNIT_ID";
        public static InterstitialAd InterstitialAd;
        /// <summary>
        /// Ready flag for the Google interstitial: set when AdLoaded fires and cleared on close or
        /// a failed load; DisplayGoogleAD shows the ad only while it is true.
        /// </summary>
        static bool interStitalAdvertLoaded = false,
                             ninterStitalAdvertLoaded = false;
        public static AdView ad;
        static bool hasAdError;

        public static bool InterStitalAdvertLoaded
        {
            set
            {
                interStitalAdvertLoaded = value;
            }
            get
            {
                return interStitalAdvertLoaded;
            }

        }



        /// <summary>
        /// Returns an interstitial bound to the given unit ID with no listener and no request; the
        /// caller must attach a listener and load it, for example through CustomBuild.
        /// </summary>
        public static InterstitialAd RequestInterstitialAd(Context con, string UnitID)
        {
            InterstitialAd m_interstitialAd = new InterstitialAd(con);
            m_interstitialAd.AdUnitId = UnitID;
            return m_interstitialAd;
        }



        /// <summary>
        /// Replaces the shared InterstitialAd with a fresh instance and starts loading it. The
        /// listener forms a cycle: load sets the ready flag, and close clears it and calls this
        /// method again, so each shown ad leads to a new request.
        /// </summary>
        public static void CreateInterstitialAd(Context con){



            InterstitialAd = new InterstitialAd(con);
            InterstitialAd.AdUnitId = iAD;
            AdMobListenter listenter = new AdMobListenter();
            listenter.AdLoaded += () => { hasAdError = false; interStitalAdvertLoaded = true; };
            listenter.AdOpened += () => { };
            listenter.AdClosed += () => {
                interStitalAdvertLoaded = false;
                CreateInterstitialAd(Activity1.SharedActivity.ApplicationContext);
            };

           listenter.AdFailedToLoad += () => { hasAdError = true;
            InterStitalAdvertLoaded = false;
            };
            listenter.AdLeftApplication += () => { };
            InterstitialAd.AdListener = listenter;
            // CustomBuild sends the request with the interstitial mediation extras from
            // GetAdRequest; the result arrives later through the listener.
            InterstitialAd.CustomBuild();
            
        }

        public static void DisplayInterstitialAdvert()
        {
            // Seeded with the millisecond part of the current time, 0 to 999. Next(5) returns 0 to
            // 4 and only 1 continues, so about one call in five shows an ad and the rest return
            // silently.
            System.Random r = new System.Random(System.DateTime.Now.Millisecond);
            int cv = r.Next(5);



            if (cv != 1){
                return;
            }

            showOthers();

        }

        private static void showOthers()
        {
            System.Random r = new System.Random(System.DateTime.Now.Millisecond);
            // Next(2) yields 0 or 1: 1 goes straight to the Google ad, and 0 tries the second tier
            // first.
            int cv = r.Next(2);

            if (cv > 0){
                DisplayGoogleAD();
            }
            else{ 

                Display2ndTierAds();


            }
        }

        private static void Display2ndTierAds()
        {
            // When XUnityWrapper reports an error, this call only asks it to create a new ad and
            // shows nothing.
            if (XUnityWrapper.hasInterstitialError)
            {
                XUnityWrapper.CreateIAd();
                return;
            }


            if (XUnityWrapper.hasInterstitial())
            {
                XUnityWrapper.showAd();
                return;
            }



            DisplayThirdTierAds();


        }

        private static void DisplayThirdTierAds()
        {
            System.Random r = new System.Random(System.DateTime.Now.Millisecond);
            int cv = r.Next(2);

            // Case 0 tries AppLovin and case 1 tries Chartboost; each falls back to
            // DisplayGoogleAD when its network has nothing ready.
            switch (cv) { 

                case 0:
                    {

                        // After an AppLovin load error, this path only starts a new AppLovin load
                        // and returns without showing anything.
                        if (xApplovinWrapper.hasError)
                        {
                            xApplovinWrapper.GetInterstialAds();
                            return;
                        }

                        if (xApplovinWrapper.hasInterstitialAd)
                        {
                            xApplovinWrapper.DisplayInterstitialAd();
                            return;
                        }

                        DisplayGoogleAD();
                        break;
                    }
                case 1:
                    {

                        if (XChartBoostWrapper.isReady())
                        {
                            XChartBoostWrapper.DisplayInterstitial();
                            return;
                        }
           

        
                        DisplayGoogleAD();

                        break;
                    }


            
            }

        }



        /// <summary>
        /// Shows the loaded Google interstitial if there is one. Otherwise it calls ADsNoFallBack,
        /// which shows a cached AppLovin ad if present, and then re-requests the Google ad only if
        /// the last load failed, so a request that is still pending is not duplicated.
        /// </summary>
        static void DisplayGoogleAD()
        {
            if (InterStitalAdvertLoaded)
            {
                InterstitialAd.Show();
                return;

            }
            
            ADsNoFallBack();

            if (hasAdError)
            {
                CreateInterstitialAd(Activity1.SharedActivity.ApplicationContext);
            }


        }
        public static AdView ConstructStandardBanner(Context con, AdSize adsize)
        {
            AdView m_banner = new AdView(con);
            m_banner.AdSize = adsize;
            m_banner.AdUnitId = bannerAdID;
            return m_banner;
        }

        /// <summary>
        /// Loads the banner with the banner mediation extras and returns the same view, so the call
        /// can be chained after ConstructStandardBanner.
        /// </summary>
        public static AdView CustomBannerBuild(this AdView ad)
        {

            AdRequest.Builder m_builder = GetBannerAdRequest();
            ad.LoadAd(m_builder.Build());
            return ad;


        }

        public static InterstitialAd CustomBuild(this InterstitialAd iad)
        {

            AdRequest.Builder m_builder = GetAdRequest();
            iad.LoadAd(m_builder.Build());

            return iad;
        }

        /// <summary>
        /// The interstitial request adds Chartboost extras and the AppLovin interstitial zone; the
        /// banner request below omits Chartboost and uses the banner zone instead.
        /// </summary>
        public static AdRequest.Builder GetAdRequest()
        {
            AdRequest.Builder m_builder = new AdRequest.Builder();
            m_builder = AddFbMediation(m_builder);
            m_builder = AddCbMediation(m_builder);
            m_builder = addVungleMediation(m_builder);
            m_builder = AddAppLovinIadMediation(m_builder);

            return m_builder;
        }

        public static AdRequest.Builder GetBannerAdRequest()
        {
            AdRequest.Builder m_builder = new AdRequest.Builder();
            m_builder = AddFbMediation(m_builder);
            m_builder = addVungleMediation(m_builder);
            m_builder = AddAppLovinBannerMediation(m_builder);

            return m_builder;
        }

        public static AdRequest.Builder AddCbMediation(AdRequest.Builder p)
        {

            AdRequest.Builder m_builder = p;
            // add an extras bundle builder
            ChartboostAdapter.ChartboostExtrasBundleBuilder extrasBundleBuilder = new ChartboostAdapter.ChartboostExtrasBundleBuilder();

            // set the framework and frameworkVersion
            extrasBundleBuilder.SetFramework(Com.Chartboost.Sdk.Chartboost.CBFramework.CBFrameworkOther, "1.2.3");

            // build an extras bundle
            Bundle extras = extrasBundleBuilder.Build();

            // this next line seems silly, but you need to add the adapter as a network extras class for your ad, so that it will get the extras bundle above
            m_builder.AddNetworkExtrasBundle(Java.Lang.Class.FromType(typeof(ChartboostAdapter)), extras);

            return m_builder;
        }

        /// <summary>
        /// Returns the builder unchanged; addVungleMediation below does the same.
        /// </summary>
        public static AdRequest.Builder AddFbMediation(AdRequest.Builder p)
        {
            AdRequest.Builder m_builder = p;

            return m_builder;

        }

        public static AdRequest.Builder addVungleMediation(AdRequest.Builder p)
        {
           AdRequest.Builder m_builder = p;

            return m_builder;
        }

        public static AdRequest.Builder AddAppLovinIadMediation(AdRequest.Builder p){


            AdRequest.Builder m_builder = p;
            Bundle extras = new Bundle();
            // The zone comes from xApplovinWrapper.Interstitial_ID, not Iad_ZoneID. The bundle is
            // keyed by AppLovinMediationAdapter, so only that adapter receives it.
            extras.PutString("zone_id",xApplovinWrapper.Interstitial_ID);
            m_builder.AddCustomEventExtrasBundle(Java.Lang.Class.FromType(typeof(AppLovinMediationAdapter)), extras);

            return m_builder;

        }
        public static AdRequest.Builder AddAppLovinBannerMediation(AdRequest.Builder p)
        {
            AdRequest.Builder m_builder = p;
            Bundle extras = new Bundle();
            extras.PutString("zone_id",xApplovinWrapper.Banner_ZoneID);
            // Banner requests key the zone bundle by AppLovinCustomEventBanner, so it reaches that
            // custom event rather than the interstitial adapter.
            m_builder.AddCustomEventExtrasBundle(Java.Lang.Class.FromType(typeof(AppLovinCustomEventBanner)), extras);

            return m_builder;

        }

        /// <summary>
        /// Registers a fixed set of device IDs as test devices on the given builder and returns it,
        /// so it can be chained onto GetAdRequest or GetBannerAdRequest.
        /// </summary>
        public static AdRequest.Builder SetEnableTest(AdRequest.Builder p)
        {
            AdRequest.Builder m_builder = p;
            m_builder.AddTestDevice("B3EEABB8EE11C2BE770B684D95219ECB");
            m_builder.AddTestDevice("E2406C60E0D6DF00616EE0C365F831F4");
            m_builder.AddTestDevice("2860F2A9806F99399DF6121F31ADCC0C");
            m_builder.AddTestDevice("D86D0BD72E25A053DF290D3A71E55F6F");
            m_builder.AddTestDevice("964667BD0E6B61E1B722620FE5D29C78");

            m_builder.AddTestDevice("300F105647777A22661C02CF21B71687");
            return m_builder;
                
        
        }



        /// <summary>
        /// Shows a cached AppLovin interstitial if one is ready and otherwise does nothing; it
        /// neither loads a new ad nor reports whether it showed one.
        /// </summary>
        public static void ADsNoFallBack()
        {
            if (xApplovinWrapper.hasInterstitialAd)
            {
                xApplovinWrapper.DisplayInterstitialAd();
            }

        }

        
    }
}
