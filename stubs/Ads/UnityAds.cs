// Stand-in for the Unity Ads SDK (ads, banners, monetization): it knows no placement, so none is
// ever reported ready; a shown placement is written to stdout and reported started and finished.
using System;
using Android.App;

namespace Com.Unity3d.Ads
{
	public interface IUnityAdsListener
	{
		void OnUnityAdsError(UnityAds.UnityAdsError error, string message);
		void OnUnityAdsFinish(string placementId, UnityAds.FinishState result);
		void OnUnityAdsReady(string placementId);
		void OnUnityAdsStart(string placementId);
	}

	public static class UnityAds
	{
		public enum FinishState
		{
			Error,
			Skipped,
			Completed
		}

		public enum UnityAdsError
		{
			NotInitialized,
			InitializeFailed,
			ShowError
		}

		public static IUnityAdsListener Listener;

		/// <summary>
		/// The SDK calls OnUnityAdsReady as placements load, but this stub only keeps the listener
		/// and never calls it.
		/// </summary>
		public static void Initialize(Activity activity, string gameId, IUnityAdsListener listener, bool testMode)
		{
			Listener = listener;
		}

		public static void Show(Activity activity, string placementId)
		{
			Console.WriteLine("Unity Ads " + placementId + " shown");
			Listener?.OnUnityAdsStart(placementId);
			// Here every show ends at once as Completed, whereas the SDK reports Skipped or Error
			// depending on how the viewing goes.
			Listener?.OnUnityAdsFinish(placementId, FinishState.Completed);
		}
	}
}

namespace Com.Unity3d.Services
{
	public class UnityServices
	{
		public enum UnityServicesError
		{
			InitSanityCheckFail
		}
	}
}

namespace Com.Unity3d.Services.Monetization
{
	public interface IUnityMonetizationListener
	{
	}

	public static class UnityMonetization
	{
		public enum PlacementContentState
		{
			Ready,
			NotAvailable
		}

		public static IUnityMonetizationListener Listener;

		public static void Initialize(Activity activity, string gameId, IUnityMonetizationListener listener, bool testMode)
		{
			Listener = listener;
		}
	}
}

namespace Com.Unity3d.Services.Monetization.Placementcontent.Core
{
	public class PlacementContent
	{
	}
}

namespace Com.Unity3d.Services.Monetization.Placementcontent.Ads
{
	public interface IShowAdListener
	{
	}
}

namespace Com.Unity3d.Services.Banners
{
	public interface IUnityBannerListener
	{
	}

	public static class UnityBanners
	{
		public static IUnityBannerListener BannerListener;
	}
}
