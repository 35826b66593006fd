using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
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
	public Game Game;
	public SpriteFont Font;

	public GameFixture()
	{
		Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("shinobi-home").FullName);
		new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }) { IsBackground = true }.Start();
		Run(() =>
		{
			Game = new Game();
			new GraphicsDeviceManager(Game) { PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 480 };
			Game.Content.RootDirectory = "Content";
			Game.RunOneFrame();
			Font = Game.Content.Load<SpriteFont>("font");
			Manager.Initialize(Game, Font, new SpriteBatch(Game.GraphicsDevice), new Rectangle(0, 0, 800, 480), 1f);
		});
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
