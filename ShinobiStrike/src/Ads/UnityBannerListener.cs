/*
 * Relays the six Unity banner callbacks as parameterless C# events, each raised only when a
 * handler is attached. The placement ID string is dropped, and so is the banner view in the loaded
 * callback, so a handler cannot get the view from these events.
 */
using Com.Unity3d.Services.Banners;
using Android.Views;
using Java.Lang;

namespace Ads
{
    /// <summary>
    /// Deriving from Java.Lang.Throwable gives the listener the Java peer that an
    /// IUnityBannerListener implementation needs.
    /// </summary>
    public class UnityBannerListener : Java.Lang.Throwable, IUnityBannerListener
    {
       
        
        public delegate void UnityBannerClickEvent();
        public delegate void UnityBannerErrorEvent();
        public delegate void UnityBannerHideEvent();
        public delegate void UnityBannerLoadedEvent();
        public delegate void UnityBannerShowEvent();
        public delegate void UnityBannerUnLoadedEvent();

        public event UnityBannerClickEvent UnityBannerClicked;
        public event UnityBannerErrorEvent UnityBannerError;

        public event UnityBannerHideEvent UnityBannerHidden;
        public event UnityBannerLoadedEvent UnityBannerLoaded;

        public event UnityBannerShowEvent UnityBannerShown;
        public event UnityBannerUnLoadedEvent UnityBannerUnloaded;

        public void OnUnityBannerClick(string p0)
        {
            UnityBannerClicked?.Invoke();
        }

        public void OnUnityBannerError(string p0)
        {
            UnityBannerError?.Invoke();
        }

        public void OnUnityBannerHide(string p0)
        {
            UnityBannerHidden?.Invoke();
        }

        public void OnUnityBannerLoaded(string p0, View p1)
        {
            UnityBannerLoaded?.Invoke();
        }

        public void OnUnityBannerShow(string p0)
        {
            UnityBannerShown?.Invoke();
        }

        public void OnUnityBannerUnloaded(string p0)
        {
            UnityBannerUnloaded?.Invoke();
        }
    }
}
