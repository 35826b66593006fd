// Stand-ins for Android's Activity and its attribute (Android.App). An Activity here is driven by
// stubs/AndroidHost through the Perform* calls, as Android drives a real one.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Activity : Context
	{
		/// <summary>How the process ends when the app finishes; Android ends it the same way.</summary>
		public static Action<int> Exit = Environment.Exit;

		public bool IsFinishing;

		public Context ApplicationContext
		{
			get { return this; }
		}

		public Resources Resources { get; } = new Resources();

		public View ContentView;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }

		public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
		public void PerformStart() => OnStart();
		public void PerformResume() => OnResume();
		public void PerformPause() => OnPause();
		public void PerformStop() => OnStop();
		public void PerformDestroy() => OnDestroy();

		public void SetContentView(View view)
		{
			ContentView = view;
		}

		public void Finish()
		{
			IsFinishing = true;
		}

		/// <summary>Finishes this task's activities: the app ends and so does its process.</summary>
		public void FinishAffinity()
		{
			IsFinishing = true;
			Exit(0);
		}

		/// <summary>There is no other app to open the intent, so it is written to stdout.</summary>
		public void StartActivity(Intent intent)
		{
			Console.WriteLine("StartActivity " + intent.Action + " " + intent.Data);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label;
		public string Icon;
		public string Theme;
		public bool MainLauncher;
		public bool AlwaysRetainTaskState;
		public bool NoHistory;
		public LaunchMode LaunchMode;
		public ScreenOrientation ScreenOrientation;
		public ConfigChanges ConfigurationChanges;
	}
}
