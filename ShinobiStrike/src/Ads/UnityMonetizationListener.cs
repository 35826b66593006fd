/*
 * Implements both the Unity monetization listener and the show-ad listener. One instance can
 * therefore receive service errors, placement readiness and state changes, as well as the start
 * and finish of a shown ad. Each callback forwards its arguments unchanged to a matching C# event
 * and does nothing when no handler is attached.
 */
using Com.Unity3d.Services.Monetization;
using Java.Lang;
using Com.Unity3d.Ads;
using Com.Unity3d.Services;
using Com.Unity3d.Services.Monetization.Placementcontent.Core;
using Com.Unity3d.Services.Monetization.Placementcontent.Ads;
using Android.Views;
using Android.Content;
using Android.Runtime;
namespace Ads
{
    public class UnityMonetizationListener : Java.Lang.Throwable, IUnityMonetizationListener, IShowAdListener
    {

        public delegate void UnityServicesErrorEvent(UnityServices.UnityServicesError p0, string p1);


        public delegate void UnityContentChangeEvent(string p0, PlacementContent p1, UnityMonetization.PlacementContentState p2, UnityMonetization.PlacementContentState p3);
        public delegate void UnityContentReadyEvent(string p0, PlacementContent p1);


        public delegate void UnityContentFinishedEvent(string p0, UnityAds.FinishState p1);
        public delegate void UnityContentStartedEvent(string p0);


        public event UnityServicesErrorEvent UnityServiceError;

        public event UnityContentChangeEvent UnityContentChange;
        public event UnityContentReadyEvent UnityContentReady;



        public event UnityContentFinishedEvent UnityContentFinished;
        public event UnityContentStartedEvent UnityContentStarted;



        public void OnUnityServicesError(UnityServices.UnityServicesError p0, string p1)
        {

            UnityServiceError?.Invoke(p0, p1);
        }

        public void OnPlacementContentReady(string p0, PlacementContent p1)
        {

            UnityContentReady?.Invoke(p0, p1);
        }

        /// <summary>
        /// Forwards the placement ID, its content object and both state values in the order the SDK
        /// supplies them.
        /// </summary>
        public void OnPlacementContentStateChange(string p0, PlacementContent p1, UnityMonetization.PlacementContentState p2, UnityMonetization.PlacementContentState p3)
        {
            UnityContentChange?.Invoke(p0, p1, p2, p3);
        }

        /// <summary>
        /// The FinishState value, such as completed, skipped or error, is passed through unchanged
        /// for the handler to act on.
        /// </summary>
        public void OnAdFinished(string p0, UnityAds.FinishState p1)
        {
            UnityContentFinished?.Invoke(p0, p1);
        }

        /// <summary>
        /// Uses an explicit null check instead of ?.Invoke, with the same effect as the other
        /// callbacks.
        /// </summary>
        public void OnAdStarted(string p0)
        {
            if (UnityContentStarted == null)
            {
                return;
            }
            UnityContentStarted(p0);
        }
    }
}
