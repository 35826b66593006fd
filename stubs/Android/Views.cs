// Stand-ins for Android.Views and Android.Widget: views only hold their children and flags here,
// since MonoGame's own window shows the game.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
	public class View
	{
		public StatusBarVisibility SystemUiVisibility;

		public View(Context context) { }
	}

	public class ViewGroup : View
	{
		public readonly List<View> Children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		/// <summary>
		/// This only appends the child; Android's AddView throws when the child already has a
		/// parent, and it also lays out the view.
		/// </summary>
		public void AddView(View child)
		{
			Children.Add(child);
		}
	}

	[Flags]
	public enum SystemUiFlags
	{
		Visible = 0,
		LowProfile = 0x1,
		HideNavigation = 0x2,
		Fullscreen = 0x4,
		LayoutHideNavigation = 0x200,
		LayoutFullscreen = 0x400,
		Immersive = 0x800
	}

	public enum StatusBarVisibility
	{
		Visible = 0,
		Hidden = 1
	}

	[Flags]
	public enum GravityFlags
	{
		Top = 0x30
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public Orientation Orientation;
		public GravityFlags Gravity;

		public LinearLayout(Context context) : base(context) { }

		public void SetGravity(GravityFlags gravity)
		{
			Gravity = gravity;
		}
	}
}
