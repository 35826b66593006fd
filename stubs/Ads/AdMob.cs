// Stand-in for Google's AdMob SDK (Android.Gms.Ads): every load is answered at once as loaded and
// a shown interstitial is written to stdout; no ad is ever fetched.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Gms.Ads
{
	public static class MobileAds
	{
		public static void Initialize(Context context) { }
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddNetworkExtrasBundle(Java.Lang.Class adapter, Bundle extras) => this;
			public Builder AddCustomEventExtrasBundle(Java.Lang.Class adapter, Bundle extras) => this;
			public Builder AddTestDevice(string device) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdListener
	{
		public virtual void OnAdLoaded() { }
		public virtual void OnAdClosed() { }
		public virtual void OnAdOpened() { }
		public virtual void OnAdFailedToLoad(int errorCode) { }
		public virtual void OnAdLeftApplication() { }
	}

	/// <summary>A banner: it loads silently.</summary>
	public class AdView : View
	{
		public AdSize AdSize;
		public string AdUnitId;
		public bool IsLoaded;

		public AdView(Context context) : base(context) { }

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
		}

		public void Resume() { }
		public void Pause() { }
		public void Destroy() { }
	}

	public class NativeExpressAdView : AdView
	{
		public NativeExpressAdView(Context context) : base(context) { }
	}

	public class InterstitialAd
	{
		public string AdUnitId;
		public AdListener AdListener;
		public bool IsLoaded;

		public InterstitialAd(Context context) { }

		/// <summary>
		/// The AdMob SDK loads an ad asynchronously and may report OnAdFailedToLoad; this stub
		/// marks the ad loaded and calls OnAdLoaded at once, inside LoadAd.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			AdListener?.OnAdLoaded();
		}

		public void Show()
		{
			if (!IsLoaded) return;
			IsLoaded = false;
			Console.WriteLine("AdMob interstitial " + AdUnitId + " shown");
			AdListener?.OnAdOpened();
			AdListener?.OnAdClosed();
		}
	}
}

namespace Android.Gms.Ads.Reward
{
	public interface IRewardItem
	{
	}

	public interface IRewardedVideoAdListener
	{
	}
}
