// Stand-in for the AppLovin SDK and its AdMob mediation classes: every load is answered at once
// with an ad, and a shown interstitial is written to stdout; no ad is ever fetched.
using System;
using Android.Content;

namespace Com.Applovin.Sdk
{
	public interface IAppLovinAd
	{
	}

	public interface IAppLovinAdLoadListener
	{
		void AdReceived(IAppLovinAd ad);
		void FailedToReceiveAd(int errorCode);
	}

	public interface IAppLovinAdDisplayListener
	{
		void AdDisplayed(IAppLovinAd ad);
		void AdHidden(IAppLovinAd ad);
	}

	public class AppLovinAdSize
	{
		public static readonly AppLovinAdSize Interstitial = new AppLovinAdSize();
	}

	public class AppLovinAdService
	{
		class Ad : IAppLovinAd
		{
		}

		/// <summary>
		/// This stub calls AdReceived synchronously inside LoadNextAd and never calls
		/// FailedToReceiveAd; the AppLovin SDK answers later, after a fetch.
		/// </summary>
		public void LoadNextAd(AppLovinAdSize size, IAppLovinAdLoadListener listener)
		{
			listener.AdReceived(new Ad());
		}
	}

	public class AppLovinSdk
	{
		static readonly AppLovinSdk instance = new AppLovinSdk();

		public AppLovinAdService AdService { get; } = new AppLovinAdService();

		public static void InitializeSdk(Context context) { }

		public static AppLovinSdk GetInstance(Context context) => instance;
	}
}

namespace Com.Applovin.Adview
{
	using Com.Applovin.Sdk;

	public class AppLovinInterstitialAd : IAppLovinAd
	{
		IAppLovinAdDisplayListener listener;

		public static AppLovinInterstitialAd Create(AppLovinSdk sdk, Context context) => new AppLovinInterstitialAd();

		public void SetAdDisplayListener(IAppLovinAdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public void Show()
		{
			Console.WriteLine("AppLovin interstitial shown");
			listener?.AdDisplayed(this);
			listener?.AdHidden(this);
		}
	}
}

namespace Com.Applovin.Applovinnetworks
{
	public class AppLovinCustomEventBanner
	{
	}
}

namespace Com.Applovin.Mediation.Adapters
{
	public class AppLovinMediationAdapter
	{
	}
}
