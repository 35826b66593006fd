// Stand-in for Amazon's mobile ads SDK: an interstitial load is answered at once as loaded and a
// shown one is written to stdout and reported dismissed; no ad is ever fetched.
using System;
using Android.Content;

namespace Com.Amazon.Device.Ads
{
	public interface IAd
	{
	}

	public class AdError
	{
	}

	public class AdProperties
	{
	}

	public interface IAdListener
	{
		void OnAdCollapsed(IAd ad);
		void OnAdDismissed(IAd ad);
		void OnAdExpanded(IAd ad);
		void OnAdFailedToLoad(IAd ad, AdError error);
		void OnAdLoaded(IAd ad, AdProperties properties);
	}

	public static class AdRegistration
	{
		public static string AppKey;

		public static void SetAppKey(string appKey)
		{
			AppKey = appKey;
		}
	}

	public class AdTargetingOptions
	{
		public bool GeoLocation;

		public AdTargetingOptions EnableGeoLocation(bool enable)
		{
			GeoLocation = enable;
			return this;
		}
	}

	public class InterstitialAd : IAd
	{
		IAdListener listener;
		bool loaded;

		public InterstitialAd(Context context) { }

		public void SetListener(IAdListener adListener)
		{
			listener = adListener;
		}

		public bool LoadAd(AdTargetingOptions options)
		{
			loaded = true;
			listener?.OnAdLoaded(this, new AdProperties());
			return true;
		}

		public bool ShowAd()
		{
			if (!loaded) return false;
			loaded = false;
			Console.WriteLine("Amazon interstitial shown");
			listener?.OnAdDismissed(this);
			return true;
		}
	}
}
