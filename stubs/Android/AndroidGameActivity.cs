// Stand-in for MonoGame for Android's AndroidGameActivity and its Game.Activity: the activity a
// game runs in. Its OnCreate wires the device (touchscreen and Back key), as the real one wires
// its view's touches.
using Android.App;
using Android.OS;

namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Activity
	{
		internal static AndroidGameActivity Running;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Running = this;
			AndroidDevice.Install();
		}
	}

	public static class GameActivity
	{
		extension(Game)
		{
			/// <summary>The activity the game runs in.</summary>
			public static Activity Activity => AndroidGameActivity.Running;
		}
	}
}
