/*
 * Adapts Google Mobile Ads interstitial callbacks into parameterless C# events: each override
 * raises its event when a handler is attached and then calls the base implementation.
 * AdWrapper.CreateInterstitialAd subscribes to all five events to track whether an interstitial is
 * ready and to request a replacement after one closes.
 */
using Android.App;
using Android.Content;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;

namespace Ads
{
    class AdMobListenter : AdListener
    {
        // define a public delegate
        public delegate void AdLoadedEvent();
        public delegate void AdClosedEvent();
        public delegate void AdOpenedEvent();
        public delegate void AdFailedToLoadEvent();

        public delegate void AdLeftApplicationEvent();
        // declare an event of a particular delegate type from above

        public event AdLoadedEvent AdLoaded;
        public event AdClosedEvent AdClosed;
        public event AdOpenedEvent AdOpened;
        public event AdFailedToLoadEvent AdFailedToLoad;

        public event AdLeftApplicationEvent AdLeftApplication;

        /// <summary>
        /// Handlers run before the base call, so any state they set is already in place when the
        /// base callback runs.
        /// </summary>
        public override void OnAdLoaded()
        {
            if(AdLoaded != null)
            {
                AdLoaded();
            }
            base.OnAdLoaded();
        }

        public override void OnAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed();
            }
            base.OnAdClosed();
        }

        public override void OnAdOpened()
        {
            if (AdOpened != null)
            {
                AdOpened();
            }
            base.OnAdOpened();
        }

        /// <summary>
        /// Subscribers get no error code; only the base implementation receives errorCode, so a
        /// handler cannot tell one kind of failure from another.
        /// </summary>
        public override void OnAdFailedToLoad(int errorCode)
        {
            if (AdFailedToLoad != null)
            {
                AdFailedToLoad();
            }
            base.OnAdFailedToLoad(errorCode);
        }
        public override void OnAdLeftApplication()
        {
            if (AdLeftApplication != null)
            {
                AdLeftApplication();
            }
            base.OnAdLeftApplication();
        }
    }
}
