/*
 * Adapts the Unity Ads listener interface to C# events that carry the original arguments:
 * placement IDs, the error kind and message, and the finish state.
 */
using Android.Runtime;
using Com.Unity3d.Ads;

namespace Ads
{
    public class UnityAdsListener : Java.Lang.Throwable, IUnityAdsListener
    {
        // define a public delegate
    
            public delegate void UnityAdsErrorEvent(UnityAds.UnityAdsError p0, string p1);
            public delegate void UnityAdsFinishedEvent(string p0, UnityAds.FinishState p1);
            public delegate void UnityAdsReadyEvent(string p0);
            public delegate void UnityAdsStartEvent(string p0);
        // declare an event of a particular delegate type from above
        public event UnityAdsErrorEvent UnityAdsError;

        public event UnityAdsFinishedEvent UnityAdsFinished;
        public event UnityAdsReadyEvent UnityAdsReady;
        public event UnityAdsStartEvent UnityAdsStart;

        /// <summary>
        /// Error and finish use null-conditional invocation, so they are skipped quietly when no
        /// handler is attached.
        /// </summary>
        public void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1) {
            UnityAdsError?.Invoke(p0, p1);
        }

        public void OnUnityAdsFinish(string p0, UnityAds.FinishState p1){
            UnityAdsFinished?.Invoke(p0, p1);
        }

        /// <summary>
        /// Ready and start return early unless UnityAdsError has a handler, and then invoke their
        /// own event directly.
        /// </summary>
        public void OnUnityAdsReady(string p0)
        {
            if (UnityAdsError == null) {
                return;
            }
            UnityAdsReady(p0);
        }

        public void OnUnityAdsStart(string p0)
        {
            if (UnityAdsError == null)
            {
                return;
            }
            UnityAdsStart(p0);
        }
    }
}
