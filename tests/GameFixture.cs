using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using ShinobiStrike;
using ShinobiStrikeGui;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// MonoGame wants one thread for everything, so one game lives on its own thread for the whole
/// run and every test's game work is handed to it.
/// </summary>
public sealed class GameFixture : IDisposable
{
	readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
	public GameMain Game;
	public SpriteFont Font;
	public string Home = Directory.CreateTempSubdirectory("shinobi-home").FullName;
	public int StartFrames;

	public GameFixture()
	{
		Environment.SetEnvironmentVariable("HOME", Home);
		new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
		Run(() =>
		{
			// As Activity1's OnCreate does: the device is wired and the activity is the running one.
			AndroidDevice.Install();
			typeof(AndroidGameActivity).GetField("Running", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Activity1());
			Game = new GameMain(1280, 720);
			while (GameMain.frmMain == null && StartFrames < 200)
			{
				Game.RunOneFrame();
				StartFrames++;
			}
			Font = Fonts.fntDefault;
			// Tests give touches in the game's own 800x480 space, on the panel and in InputManager.
			TouchPanel.DisplayWidth = Game.Window.ClientBounds.Width;
			TouchPanel.DisplayHeight = Game.Window.ClientBounds.Height;
		});
	}

	/// <summary>One frame as the game's run loop does it: SDL events first, then update and draw.</summary>
	public void Frame()
	{
		object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
		platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
		Game.RunOneFrame();
	}

	/// <summary>Runs with InputManager mapping touches one to one, as on an 800x480 screen.</summary>
	public static void Unscaled()
	{
		InputManager.TouchLimit = new Rectangle(0, 0, 800, 480);
		InputManager.tscale = 1;
	}

	public void Run(Action action)
	{
		ExceptionDispatchInfo error = null;
		using var done = new ManualResetEventSlim();
		work.Add(() => { try { action(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } done.Set(); });
		done.Wait();
		error?.Throw();
	}

	/// <summary>Draws into an 800x480 target and returns its pixels.</summary>
	public Color[] Render(Action<SpriteBatch> draw, bool begin = true)
	{
		GraphicsDevice device = Game.GraphicsDevice;
		using var target = new RenderTarget2D(device, 800, 480);
		using var batch = new SpriteBatch(device);
		device.SetRenderTarget(target);
		device.Clear(Color.Black);
		if (begin) batch.Begin();
		draw(batch);
		if (begin) batch.End();
		device.SetRenderTarget(null);
		var pixels = new Color[800 * 480];
		target.GetData(pixels);
		return pixels;
	}

	public static Color At(Color[] pixels, int x, int y) => pixels[y * 800 + x];

	/// <summary>Sets this frame's touch for the controls, as Manager.Update would from the panel.</summary>
	public static void Touch(TouchLocationState state, float x, float y)
	{
		InputManager.OldTouches = InputManager.CurrentTouches;
		InputManager.CurrentTouches = new TouchCollection(new[] { new TouchLocation(1, state, new Vector2(x, y)) });
		InputManager.Handled = false;
	}

	public static void NoTouch()
	{
		InputManager.OldTouches = InputManager.CurrentTouches;
		InputManager.CurrentTouches = new TouchCollection();
	}

	/// <summary>Feeds the TouchPanel as the device stand-in does for a finger.</summary>
	public static void PanelTouch(TouchLocationState state, float x, float y) =>
		typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) })
			.Invoke(null, new object[] { 1, state, new Vector2(x, y), false });

	public void Dispose() => work.CompleteAdding();
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
