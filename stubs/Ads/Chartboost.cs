// Stand-in for the Chartboost SDK and its AdMob mediation adapter: interstitials are cached by
// location and a shown one is written to stdout; no ad is ever fetched.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Com.Chartboost.Sdk
{
	public static class Chartboost
	{
		public enum CBFramework
		{
			CBFrameworkOther
		}

		static readonly HashSet<string> cached = new HashSet<string>();

		public static bool AutoCacheAds;

		public static void StartWithAppId(Activity activity, string appId, string signature) { }

		public static void CacheInterstitial(string location)
		{
			cached.Add(location);
		}

		public static bool HasInterstitial(string location)
		{
			return cached.Contains(location);
		}

		public static void ShowInterstitial(string location)
		{
			if (!cached.Remove(location)) return;
			Console.WriteLine("Chartboost interstitial " + location + " shown");
			if (AutoCacheAds) CacheInterstitial(location);
		}
	}
}

namespace Com.Google.Ads.Mediation.Chartboost
{
	using Com.Chartboost.Sdk;

	public class ChartboostAdapter
	{
		public class ChartboostExtrasBundleBuilder
		{
			readonly Bundle extras = new Bundle();

			public ChartboostExtrasBundleBuilder SetFramework(Chartboost.CBFramework framework, string version)
			{
				extras.PutString("framework", framework + " " + version);
				return this;
			}

			public Bundle Build() => extras;
		}
	}
}
