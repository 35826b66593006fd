/*
 * Exercises the ad wrappers and device helpers by calling their load and show methods and the
 * Unity Ads listener callbacks directly, then judging each show by the line it prints to the
 * console. Stdout captures that output around one action, and CallPrivate reaches the wrappers'
 * private static display methods by reflection. The wrappers keep their state in statics, so each
 * test reads a value right after the step that sets it and asserts only at the end.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using Ads;
using Android.Content;
using Android.Net;
using Com.Unity3d.Ads;
using ShinobiStrike;
using Xunit;

[Collection("game")]
public class AdsAndDeviceTests
{
	public AdsAndDeviceTests()
	{
		// Activity1.OnCreate sets these before any ad wrapper or helper runs.
		Activity1.mInstance = new Activity1();
		GameAppServices.MainActivity = Activity1.mInstance;
	}

	static string Stdout(Action action)
	{
		TextWriter console = Console.Out;
		var captured = new StringWriter();
		Console.SetOut(captured);
		try { action(); }
		finally { Console.SetOut(console); }
		return captured.ToString();
	}

	/// <summary>
	/// GetMethod returns null for a misspelled or non-static name, so such a call fails here with a
	/// NullReferenceException, and an exception inside the method arrives wrapped in a
	/// TargetInvocationException.
	/// </summary>
	static void CallPrivate(Type type, string name) => type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

	[Fact]
	public void AdMob_InterstitialLoads_ShowsWhenLoaded_AndLoadsAnotherWhenClosed()
	{
		AdWrapper.CreateInterstitialAd(Activity1.mInstance);
		bool loaded = AdWrapper.InterStitalAdvertLoaded;
		var first = AdWrapper.InterstitialAd;
		// Loaded and the first ad object are read before the show, because the show is expected to
		// replace InterstitialAd with a new, already loaded one.
		string shown = Stdout(() => CallPrivate(typeof(AdWrapper), "DisplayGoogleAD"));

		Assert.True(loaded);
		Assert.Contains("AdMob interstitial ADMOB_INTERSTITIAL_UNIT_ID shown", shown);
		Assert.NotSame(first, AdWrapper.InterstitialAd);
		Assert.True(AdWrapper.InterstitialAd.IsLoaded);
	}

	[Fact]
	public void SecondTier_ShowsAReadyUnityAd_OrAsksAgainAfterAnError()
	{
		XUnityWrapper.CreateIAd();
		// A ready callback for the "video" placement gives the second tier an interstitial to
		// show; after the show it is no longer ready, and after a show error the next call prints
		// nothing and clears hasInterstitialError.
		UnityAds.Listener.OnUnityAdsReady("video");
		string shown = Stdout(() => CallPrivate(typeof(AdWrapper), "Display2ndTierAds"));
		bool readyAfterShow = XUnityWrapper.hasInterstitial();
		UnityAds.Listener.OnUnityAdsError(UnityAds.UnityAdsError.ShowError, "video");
		bool error = XUnityWrapper.hasInterstitialError;
		string afterError = Stdout(() => CallPrivate(typeof(AdWrapper), "Display2ndTierAds"));

		Assert.Contains("Unity Ads video shown", shown);
		Assert.False(readyAfterShow);
		Assert.True(error);
		Assert.Equal("", afterError);
		Assert.False(XUnityWrapper.hasInterstitialError);
	}

	[Fact]
	public void UnityWrapper_RewardStateFollowsTheListenersCallbacks()
	{
		XUnityWrapper.CreateIAd();
		IUnityAdsListener listener = UnityAds.Listener;
		// Starting from None lets the test see that the unrelated "elsewhere" placement leaves the
		// state unchanged, while "incentivizedZone" makes a reward ad available.
		XUnityWrapper.SwitchState(UnityRewardAdState.None);
		listener.OnUnityAdsReady("elsewhere");
		UnityRewardAdState ignored = XUnityWrapper.AdState;
		listener.OnUnityAdsReady("incentivizedZone");
		bool ready = XUnityWrapper.hasRewardInterstitial();
		string shown = Stdout(XUnityWrapper.showRewardAd);
		bool completed = XUnityWrapper.VideoCompleted();
		// Finish callbacks set the state by outcome: Skipped gives SkippedPlayback and Error gives
		// HasError, and a ready followed by a show error still ends on HasError.
		listener.OnUnityAdsFinish("rewardedVideo", UnityAds.FinishState.Skipped);
		UnityRewardAdState skipped = XUnityWrapper.AdState;
		listener.OnUnityAdsFinish("rewardedVideo", UnityAds.FinishState.Error);
		UnityRewardAdState failed = XUnityWrapper.AdState;
		listener.OnUnityAdsReady("rewardedVideo");
		listener.OnUnityAdsError(UnityAds.UnityAdsError.ShowError, "rewardedVideo");

		Assert.Equal(UnityRewardAdState.None, ignored);
		Assert.True(ready);
		Assert.Contains("Unity Ads rewardedVideo shown", shown);
		Assert.True(completed);
		Assert.Equal(UnityRewardAdState.SkippedPlayback, skipped);
		Assert.Equal(UnityRewardAdState.HasError, failed);
		Assert.Equal(UnityRewardAdState.HasError, XUnityWrapper.AdState);
	}

	[Fact]
	public void ThirdTier_AppLovinAndChartboostShowWhatTheyLoaded_AndLoadAgain()
	{
		// Each third-tier wrapper loads on init and, per the final asserts, is ready again right
		// after a display, so a show is followed by a fresh load.
		xApplovinWrapper.init();
		bool appLovinLoaded = xApplovinWrapper.hasIAd();
		string appLovin = Stdout(xApplovinWrapper.DisplayInterstitialAd);
		XChartBoostWrapper.init(Activity1.mInstance);
		bool chartboostReady = XChartBoostWrapper.isReady();
		string chartboost = Stdout(XChartBoostWrapper.DisplayInterstitial);

		Assert.True(appLovinLoaded);
		Assert.Contains("AppLovin interstitial shown", appLovin);
		Assert.True(xApplovinWrapper.hasIAd());
		Assert.True(chartboostReady);
		Assert.Contains("Chartboost interstitial Default shown", chartboost);
		Assert.True(XChartBoostWrapper.isReady());
	}

	[Fact]
	public void IAdActivity_ShowsItsInterstitialOnceLoaded_AndFinishesWhenItCloses()
	{
		var activity = new IAdActivity();
		string shown = Stdout(() => activity.PerformCreate(null));

		Assert.Contains("AdMob interstitial ADMOB_INTERSTITIAL_UNIT_ID shown", shown);
		Assert.True(activity.IsFinishing);
	}

	[Fact]
	public void AmzAds_LoadsReportsAndShows_ThenLoadsAgain()
	{
		AmzAds.Initialize(Activity1.mInstance);
		bool loaded = AmzAds.has_Ads();
		string shown = Stdout(AmzAds.DisplayInterstitial);

		Assert.True(loaded);
		Assert.Contains("Amazon interstitial shown", shown);
		Assert.True(AmzAds.has_Ads());
	}

	[Fact]
	public void DeviceHelpers_ReadTheDevice_OpenUrls_AndSetThePromotion()
	{
		// Build.Manufacturer is static, so the real value is kept and put back in finally even if
		// an assert fails.
		string manufacturer = Android.OS.Build.Manufacturer;
		try
		{
			// The flag starts false, so the run with the replaced manufacturer must leave it false
			// and the run with the real one must set it true.
			CConstants.PromoAppStoreIsGooglePlay = false;
			Android.OS.Build.Manufacturer = "Amazon";
			GameAppServices.GetDeviceInformation();
			bool amazonIsPlay = CConstants.PromoAppStoreIsGooglePlay;
			Android.OS.Build.Manufacturer = manufacturer;
			GameAppServices.GetDeviceInformation();

			Assert.False(amazonIsPlay);
			Assert.True(CConstants.PromoAppStoreIsGooglePlay);
			Assert.Equal(Android.OS.Build.Model, CConstants.PHONE_MODEL);
			Assert.Equal(Android.OS.Build.Brand, CConstants.PHONE_BRAND);
		}
		finally
		{
			Android.OS.Build.Manufacturer = manufacturer;
		}

		Activity1.mInstance.connectivityManager = (ConnectivityManager)Activity1.mInstance.GetSystemService(Context.ConnectivityService);
		Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), GameAppServices.getDeviceHasInternetConnection());

		// The parameterless overload opens a fixed default address and the other opens the given
		// one; both print a StartActivity line with the VIEW action.
		Assert.Contains("StartActivity android.intent.action.VIEW http://www.xamarin.com", Stdout(GameAppServices.OpenExternalUrl));
		Assert.Contains("StartActivity android.intent.action.VIEW " + CConstants.playstore_klinker_url, Stdout(() => GameAppServices.OpenExternalUrl(CConstants.playstore_klinker_url)));

		CConstants.setPromoDetails();
		Assert.Equal(CConstants.playstore_axman_url, CConstants.CrossPromoUrl);
		Assert.Equal("axman.png", CConstants.CrossPromoSpriteImage);
	}
}
