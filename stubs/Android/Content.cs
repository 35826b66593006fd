// Stand-ins for Android.Content (Context, Intent), Android.Content.PM's manifest enums and
// Android.Content.Res.Resources.
using System;
using Android.Net;
using Android.Util;

namespace Android.Content
{
	public class Context
	{
		public const string ConnectivityService = "connectivity";

		/// <summary>
		/// Only the connectivity service exists here: Android returns a service for each of its
		/// other names, but this stub returns null.
		/// </summary>
		public object GetSystemService(string name)
		{
			return name == ConnectivityService ? new ConnectivityManager() : null;
		}
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public string Action;
		public Android.Net.Uri Data;

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}
	}
}

namespace Android.Content.PM
{
	public enum LaunchMode
	{
		Multiple,
		SingleTop,
		SingleTask,
		SingleInstance
	}

	public enum ScreenOrientation
	{
		Unspecified,
		Landscape,
		Portrait
	}

	[Flags]
	public enum ConfigChanges
	{
		Keyboard = 0x10,
		KeyboardHidden = 0x20,
		Orientation = 0x80,
		ScreenSize = 0x400
	}
}

namespace Android.Content.Res
{
	public class Resources
	{
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
	}
}

namespace Android.Util
{
	/// <summary>The stand-in device's screen.</summary>
	public class DisplayMetrics
	{
		public int WidthPixels = 1280;
		public int HeightPixels = 720;
	}
}
