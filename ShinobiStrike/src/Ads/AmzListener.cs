/*
 * Implements the Amazon IAdListener interface and turns its five callbacks into parameterless C#
 * events, dropping the ad and its error or property arguments. Deriving from Java.Lang.Throwable
 * gives the class a Java peer, so the SDK can hold it as a listener.
 */
using Android.Runtime;
using Com.Amazon.Device.Ads;
using Java.Lang;

namespace Ads
{
    class AmzListener : Java.Lang.Throwable, IAdListener
    {
        // define a public delegate
        public delegate void AdLoadedEvent();
        public delegate void AdFailedTodLoadEvent();
        public delegate void AdExpandedEvent();
        public delegate void AdCollapsedEvent();
        public delegate void AdDismissedEvent();

        public event AdLoadedEvent AmzAdLoaded;
        public event AdFailedTodLoadEvent AmzAdFailedToLoad;

        public event AdExpandedEvent AmzAdExpanded;
        public event AdCollapsedEvent AmzAdCollasped;
        public event AdDismissedEvent AmzAdDismissed;

        /// <summary>
        /// Every callback here returns early unless AmzAdLoaded has a handler, whichever event it
        /// raises. AmzAds subscribes to all five events, so in that class each callback reaches its
        /// own handler.
        /// </summary>
        public void OnAdCollapsed(IAd p0)
        {
            if (AmzAdLoaded == null)
            {
                return;
            }
            AmzAdCollasped();
        }

        public void OnAdDismissed(IAd p0)
        {
            if (AmzAdLoaded == null)
            {
                return;
            }
            AmzAdDismissed();
        }

        public void OnAdExpanded(IAd p0)
        {
            if (AmzAdLoaded == null)
            {
                return;
            }
            AmzAdExpanded();
        }

        public void OnAdFailedToLoad(IAd p0, AdError p1)
        {
            if (AmzAdLoaded == null)
            {
                return;
            }
            AmzAdFailedToLoad();
        }

        public void OnAdLoaded(IAd p0, AdProperties p1)
        {
            if (AmzAdLoaded == null)
            {
                return;
            }
            AmzAdLoaded();
        }
    }
    
}
