/*
 * Forwards AppLovin display callbacks as C# events and drops the ad argument. xApplovinWrapper
 * clears its ready flag on display and loads the next ad when the ad is hidden.
 */
using Com.Applovin.Sdk;
using Java.Lang;

namespace Ads
{
    class ApplovinIadDisplaylListener : Java.Lang.Throwable, IAppLovinAdDisplayListener
    {
        public delegate void ApplovinAdDisplay();
        public delegate void AppLovinAdHidden();
        public event ApplovinAdDisplay ApplovinAdDisplayed;
        public event AppLovinAdHidden ApplovinAdClosed;

        public void AdDisplayed(IAppLovinAd p0)
        {
            ApplovinAdDisplayed?.Invoke();
        }

        public void AdHidden(IAppLovinAd p0)
        {
            ApplovinAdClosed?.Invoke();
        }
    }
}
