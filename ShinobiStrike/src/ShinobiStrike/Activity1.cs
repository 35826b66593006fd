/*
 * Hosts the game on Android. The launcher activity stacks the game's view under a top-aligned
 * banner row in a FrameLayout, starts the game, and then initializes the ad wrappers, which reach
 * it through its static instance. It forwards resume, pause and destroy to the banner and
 * reapplies full-screen flags on resume. A second activity exists only to load one interstitial,
 * show it as soon as it has loaded, and finish when the ad closes or fails to load.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ads;

using Android.Util;
using System.Drawing;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;

namespace ShinobiStrike
{
	[Activity(
		Label = "Shinobi\nStrike"
		, Icon = "@drawable/icon"

		, Theme = "@style/Theme.Splash"
		, MainLauncher = true
		, AlwaysRetainTaskState = true
		, NoHistory = false
		, LaunchMode = LaunchMode.SingleTop
		, ScreenOrientation = ScreenOrientation.Landscape
        , ConfigurationChanges = (ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.ScreenSize)
        )]

	public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity
	{
		private Android.Gms.Ads.AdView adView;
		private Android.Gms.Ads.NativeExpressAdView nAdview;
        /// <summary>
        /// Assigned at the start of OnCreate and read through SharedActivity by the ad wrappers. It
        /// is null until the first OnCreate runs.
        /// </summary>
        public static Activity1 mInstance;
        public static Activity1 SharedActivity
        {
            get
            {
                return Activity1.mInstance;
            }
        }
		/// <summary>
		/// Read by GameAppServices.getDeviceHasInternetConnection.
		/// </summary>
		public ConnectivityManager connectivityManager;
		private FrameLayout frameLayout;
		/// <summary>
		/// mInstance is set first because the wrappers initialized at the end use SharedActivity.
		/// The game view is added to the frame before the banner row, so the banner draws on top of
		/// the game.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			mInstance = this;
			connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            MobileAds.Initialize(this);
            adView = AdWrapper.ConstructStandardBanner(this, AdSize.SmartBanner);
            AdWrapper.CustomBannerBuild(adView);
            LinearLayout layout = new LinearLayout(this);
            layout.Orientation = Orientation.Horizontal;
            layout.SetGravity(GravityFlags.Top);
            layout.AddView(adView);

            // The game is built with the full display size in pixels. The activity is locked to
            // landscape, so width is the longer side.
            DisplayMetrics displayMetrics = Resources.DisplayMetrics;
			int height = displayMetrics.HeightPixels;
			int width = displayMetrics.WidthPixels;

			GameMain g1 = new GameMain(width, height);

            frameLayout = new FrameLayout(this);
			frameLayout.AddView((View)g1.Services.GetService(typeof(View)));
			frameLayout.AddView(layout);

			SetContentView(frameLayout);

			SetImmersiveMode();

			g1.Run();

            GameAppServices.MainActivity = this;
            XChartBoostWrapper.init(this);
            XUnityWrapper.Init();
            xApplovinWrapper.init();

            AdWrapper.CreateInterstitialAd(this);
		}

		/// <summary>
		/// Each flag is ORed onto the current visibility, so bits that are already set are kept.
		/// Plain Immersive, not sticky, lets a swipe bring the bars back, and they stay visible
		/// until the flags are applied again.
		/// </summary>
		private void SetImmersiveMode()
		{
			int vis = (int)frameLayout.SystemUiVisibility;
			vis |= (int)SystemUiFlags.LowProfile;
			vis |= (int)SystemUiFlags.LayoutFullscreen;
			vis |= (int)SystemUiFlags.LayoutHideNavigation;
			vis |= (int)SystemUiFlags.HideNavigation;
			vis |= (int)SystemUiFlags.Fullscreen; //hide the status bar
			vis |= (int)SystemUiFlags.Immersive;
			frameLayout.SystemUiVisibility = (StatusBarVisibility)vis;
		}

		protected override void OnStart()
		{
			base.OnStart();

		}

		protected override void OnStop()
		{
			base.OnStop();

		}

		protected override void OnResume()
		{
			base.OnResume();

			// Reapplied here because the activity can come back from the background with the
			// system bars showing.
			SetImmersiveMode();

			if (adView != null)
			{
				adView.Resume();
			}
		}

		protected override void OnPause()
		{
			// The banner is paused before the base call and resumed after it in OnResume, so it
			// never runs while the activity is paused.
			if (adView != null)
			{
				adView.Pause();
			}
			base.OnPause();

		}

		protected override void OnDestroy()
		{
			// The banner is destroyed before the base teardown.
			if (adView != null)
			{
				adView.Destroy();
			}
			base.OnDestroy();

		}

	}

	[Activity(
		Label = "My Activity"
		, Icon = "@drawable/icon"
		, Theme = "@style/Theme.NoTitleBar"
		, AlwaysRetainTaskState = true
		, NoHistory = false
		, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance
		, ScreenOrientation = ScreenOrientation.Landscape
        , ConfigurationChanges = (ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.ScreenSize)
        )]

	public class IAdActivity : Android.App.Activity
	{
		private InterstitialAd FinalAd;
		private ConnectivityManager connectivityManager;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			FinalAd = AdWrapper.RequestInterstitialAd(this, AdWrapper.iAD);

				AdMobListenter MyAdListenter = new AdMobListenter();
				// The ad is shown only if it reports loaded when this event fires.
				MyAdListenter.AdLoaded += () =>
				{
					if (FinalAd.IsLoaded)
					{
						FinalAd.Show();
					}
				};
				MyAdListenter.AdOpened += () =>
				{
					
				};
				MyAdListenter.AdClosed += () =>
				{
					// Finishing after the ad closes, or after it fails to load, returns the user
					// to the activity beneath.
					Finish();
				};
				MyAdListenter.AdFailedToLoad += () =>
				{
					Finish();
				};
				MyAdListenter.AdLeftApplication += () =>
				{

				};

				FinalAd.AdListener = MyAdListenter;

				AdWrapper.CustomBuild(FinalAd);
        }
	}
}
