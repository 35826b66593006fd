/*
 * Bridges Google rewarded-video callbacks to C# events. The loaded, closed, failed-to-load and
 * left-application callbacks raise parameterless events when a handler is attached. OnRewarded
 * passes the reward item through, so a handler can read its type and amount. The opened, started
 * and completed callbacks have empty bodies.
 */
using Android.Runtime;
using Android.Gms.Ads.Reward;
using Java.Lang;

namespace Ads
{
    class RewardAdsListener : Java.Lang.Throwable, IRewardedVideoAdListener
    {
      
        public delegate void RewardAdLoadedEvent();
        public delegate void RewardAdClosedEvent();

        public delegate void RewardAdOpenedEvent();

        public event RewardAdLoadedEvent AdLoaded;
        public event RewardAdClosedEvent AdClosed;

        public event RewardAdOpenedEvent AdOpened;

      public void OnRewardedVideoAdClosed()
        {
            if (AdClosed != null)
            {
                AdClosed();
            }
            
        }

      
        public delegate void RewardAdFailedToLoadEvent();

        public event RewardAdFailedToLoadEvent AdFailedToLoad;
      


        /// <summary>
        /// The error code is not forwarded; handlers only learn that loading failed.
        /// </summary>
        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
            if (AdFailedToLoad != null)
            {
                AdFailedToLoad();
            }
          
        }

        public delegate void RewardAdLeftApplicationEvent();
        public event RewardAdLeftApplicationEvent AdLeftApplication;
     
        public void OnRewardedVideoAdLeftApplication()
        {
            if (AdLeftApplication != null)
            {
                AdLeftApplication();
            }
          
        }



        public void OnRewardedVideoAdLoaded()
        {
            if (AdLoaded != null)
            {
                AdLoaded();
            }
          
        }

        public delegate void RewarAdRewarded(IRewardItem item);
    
        public event RewarAdRewarded AdOnRewarded;
    
        /// <summary>
        /// Raised only from OnRewarded, separately from AdClosed, so a closed ad does not by itself
        /// mean a reward was earned.
        /// </summary>
        public void OnRewarded(IRewardItem reward)
        {
            if (AdOnRewarded != null)
            {
                AdOnRewarded(reward);
            }
            
        }

        public void OnRewardedVideoAdOpened()
        {
           
        }

       

        public delegate void RewardAdPlayBackBegin();

        public event RewardAdPlayBackBegin AdOnPlayBackStarted;

        public void OnRewardedVideoStarted()
        {
           
        }

        public void OnRewardedVideoCompleted()
        {
          
        }
    }


}
