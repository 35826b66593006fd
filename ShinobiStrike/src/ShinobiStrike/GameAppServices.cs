/*
 * Gives the game static access to Android services through MainActivity: showing an interstitial
 * through AdWrapper, opening a URL in an outside viewer, copying device build details into
 * CConstants, and checking connectivity. Activity1.OnCreate assigns MainActivity, so any member
 * that uses it fails with a null reference if called before then.
 */
using System;
using System.Linq;
using Ads;

namespace ShinobiStrike
{
    public static class GameAppServices
    {
        public static Activity1 MainActivity;

        public static bool ShowPromoPlayAppStore;

        public static string PHONE_MANUFACTURER = string.Empty;
        public static string PHONE_MODEL = string.Empty;
        public static string PHONE_PRODUCT = string.Empty;
        public static string PHONE_HARDWARE = string.Empty;
        public static string PHONE_BRAND = string.Empty;

        public static void ShowIAD()
        {
            ShowAndroidInterstialAd();
        }

        private static void ShowAndroidInterstialAd()
        {
            AdWrapper.DisplayInterstitialAdvert();
        }

        public static void OpenExternalUrl()
        {
            OpenUrl();
        }

        /// <summary>
        /// Opens the fixed address written below rather than a caller's value.
        /// </summary>
        private static void OpenUrl()
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("http://www.xamarin.com");
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            MainActivity.StartActivity(intent);
        }

        private static void OpenUrl(string input)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(input);
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            MainActivity.StartActivity(intent);
        }

        /// <summary>
        /// Repeats the private OpenUrl(string) steps. The input is parsed as given, and ActionView
        /// lets the system pick the app that handles the link.
        /// </summary>
        internal static void OpenExternalUrl(string input)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(input);
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            MainActivity.StartActivity(intent);
        }

        public static void GetDeviceInformation()
        {
            CConstants.PHONE_MANUFACTURER = Android.OS.Build.Manufacturer;
            CConstants.PHONE_MODEL = Android.OS.Build.Model;
            CConstants.PHONE_PRODUCT = Android.OS.Build.Product;
            CConstants.PHONE_HARDWARE = Android.OS.Build.Hardware;
            CConstants.PHONE_BRAND = Android.OS.Build.Brand;

            // The flag becomes true only for a non-empty manufacturer that does not contain the
            // checked vendor name. It is never set back to false here.
            if (!CConstants.PHONE_MANUFACTURER.Equals(string.Empty) && !CConstants.PHONE_MANUFACTURER.Contains("Amazon"))
            {
                CConstants.PromoAppStoreIsGooglePlay = true;
            }

            
        }

        /// <summary>
        /// Returns true only when an active network exists and reports connected. No network info,
        /// which comes back as null, gives false.
        /// </summary>
        public static bool getDeviceHasInternetConnection()
        {
            var activeConnection = MainActivity.connectivityManager.ActiveNetworkInfo;
            if ((activeConnection != null) && activeConnection.IsConnected)
            {
                return true;
            }

            return false;
        }
    }
}
