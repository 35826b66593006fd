/*
 * Turns AppLovin load results into two parameterless events, so subscribers learn only success or
 * failure; the received ad and the failure code are not passed on.
 */
using Com.Applovin.Sdk;
using Android.Runtime;
using Java.Lang;

namespace Ads
{
    class ApplovinLoadInterstialListener: Java.Lang.Throwable, IAppLovinAdLoadListener

    {

        public delegate void ApplovinAdLoad();
        public delegate void AppLovinAdFailed();

        public event ApplovinAdLoad ApplovinAdReceived;
        public event AppLovinAdFailed ApplovinAdFailedToReceive;
    

        public void AdReceived(IAppLovinAd p0)
        {
           
                if (ApplovinAdReceived != null)
                {
                    ApplovinAdReceived();
                }
               
            
        }

        /// <summary>
        /// xApplovinWrapper sets its error flag from this event, and AdWrapper then retries the
        /// load on its next AppLovin attempt.
        /// </summary>
        public void FailedToReceiveAd(int p0)
        {
            if (ApplovinAdFailedToReceive != null)
            {
                ApplovinAdFailedToReceive();
            }
        }

       
    }
}
