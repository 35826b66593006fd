/*
 * Plays the game through its menu, level picker, Gameplay screen and game-over popup, each test
 * running on the fixture's game thread through f.Run. Screens, settings and levels are static, so
 * Reset restores the main menu with chosen completed levels and zeroed high scores, and tests call
 * it at both ends. Play puts a built Level in slot 23 and starts it as the picker does, and Step,
 * Throw and Tap then drive it frame by frame with touches fed straight to InputManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using ShinobiStrike;
using ShinobiStrikeGui;
using Xunit;
using static GameFixture;

[Collection("game")]
public class GameTests
{
	/// <summary>
	/// The last of the 24 levels; Play borrows its place so a built level starts through the normal
	/// StartGame path.
	/// </summary>
	const int Slot = 23;
	readonly GameFixture f;

	public GameTests(GameFixture fixture)
	{
		f = fixture;
		// Taps and throws below are given in the game's 800x480 space, which this keeps unscaled
		// for InputManager.
		Unscaled();
	}

	static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	/// <summary>
	/// Press and release each get their own update so the control sees a full click; NoTouch then
	/// shifts the release into OldTouches so a later update does not see it again.
	/// </summary>
	static void Tap(Action update, float x, float y)
	{
		Touch(TouchLocationState.Pressed, x, y);
		update();
		Touch(TouchLocationState.Released, x, y);
		update();
		NoTouch();
	}

	/// <summary>Back to the main menu with only the given levels completed and no high scores.</summary>
	static void Reset(params int[] completed)
	{
		// The params array is copied into a new list, so later Add calls change only the settings;
		// high scores are zeroed in place so the number of slots stays the same.
		GameMain.Settings.Completed = new List<int>(completed);
		for (int i = 0; i < GameMain.Settings.HighScores.Count; i++) GameMain.Settings.HighScores[i] = 0;
		GameMain.GameOverScreen.Hide();
		GameMain.scrGame.Hide();
		GameMain.scrGame.LevelIDX = 0;
		GameMain.frmLevels.Close();
		GameMain.frmMain.Show();
		NoTouch();
	}

	static Level NewLevel(int throws, float ninjaX = 80)
	{
		return new Level { Throws = throws, NinjaX = ninjaX, NinjaY = 320 };
	}

	/// <summary>A 20 px wide block centred on (x, y); a level gives its top-left corner.</summary>
	static void AddBlock(Level l, int x, int y, int length, string type)
	{
		// Level blocks are stored by top-left corner: a 200-long block centred at (400, 310)
		// becomes Rectangle(390, 210, 20, 200).
		l.Blocks.Add(new Rectangle(x - 10, y - length / 2, 20, length));
		l.BlockAngles.Add(0);
		l.BlockTypes.Add(type);
	}

	static void AddTarget(Level l, int x, int y, float angle = 0, float range = 0, float speed = 0)
	{
		l.Targets.Add(new Point(x, y));
		l.TargetRadius.Add(20);
		l.TargetAngles.Add(angle);
		l.TargetRanges.Add(range);
		l.TargetSpeeds.Add(speed);
	}

	/// <summary>Plays a level in the last level's place, as the picker starts one.</summary>
	static void Play(Level level, Action<Gameplay> play)
	{
		Level kept = GameLevels.listlvl[Slot];
		GameLevels.listlvl[Slot] = level;
		try
		{
			Reset();
			GameMain.frmMain.Close();
			GameMain.scrGame.StartGame(Slot);
			GameMain.scrGame.Show();
			Thread.Sleep(160);
			play(GameMain.scrGame);
		}
		finally
		{
			GameLevels.listlvl[Slot] = kept;
			Reset();
		}
	}

	static void Step(Gameplay game, int frames)
	{
		// Every update gets a 1/60 s elapsed time, so 60 steps make one second of game time; total
		// time stays zero.
		for (int i = 0; i < frames; i++) game.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0)));
	}

	static void Throw(Gameplay game, float x, float y)
	{
		// A release at the point throws on the next update; NoTouch then clears it so later steps
		// do not see the same release.
		Touch(TouchLocationState.Released, x, y);
		Step(game, 1);
		NoTouch();
	}

	static FarseerPhysics.Dynamics.Body Star(Gameplay game, int i = 0) => Get<List<Missile>>(game, "Missiles")[i].Physics.Body;

	[Fact]
	public void MainMenu_PlayOpensThePicker_AndSoundIsSwitchedSavedAndHonoured() => f.Run(() =>
	{
		Reset();
		Tap(GameMain.frmMain.Update, 400, 360);
		bool savedOff = File.ReadAllText(Path.Combine(f.Home, "Documents", "config.xml")).Contains("<SoundEnabled>false</SoundEnabled>");
		bool enabledAfterOneTap = GameMain.Settings.SoundEnabled;
		// While sound is off, PlaySound(null) returns quietly; once the second tap turns sound
		// back on, the same call throws, which shows the setting gates playback.
		Sounds.PlaySound(null);
		Tap(GameMain.frmMain.Update, 400, 360);

		Assert.False(enabledAfterOneTap);
		Assert.True(savedOff);
		Assert.True(GameMain.Settings.SoundEnabled);
		Assert.Throws<NullReferenceException>(() => Sounds.PlaySound(null));

		Tap(GameMain.frmMain.Update, 400, 260);
		Assert.True(GameMain.frmLevels.Visible);
		Assert.False(GameMain.frmMain.Visible);
		Reset();
	});

	[Fact]
	public void LevelPicker_ColoursLevelsByLock_StartsAPlayableOne_AndIgnoresALockedOne() => f.Run(() =>
	{
		// With level 0 completed, its label is gold, level 1 after it is yellow and playable, and
		// level 2 is black and locked, so the tap on it at (280, 190) is ignored.
		Reset(0);
		GameMain.scrGame.LevelIDX = 1;
		GameMain.frmMain.Close();
		GameMain.frmLevels.Show();
		var labels = Get<List<ShinobiStrikeGui.Label>>(GameMain.frmLevels, "lstLevels");
		Color[] colours = { labels[0].Forecolor, labels[1].Forecolor, labels[2].Forecolor };
		Tap(GameMain.frmLevels.Update, 280, 190);
		bool lockedIgnored = GameMain.frmLevels.Visible && !GameMain.scrGame.Visible;
		Tap(GameMain.frmLevels.Update, 170, 190);

		Assert.Equal(new[] { Color.Gold, Color.Yellow, Color.Black }, colours);
		Assert.True(lockedIgnored);
		Assert.True(GameMain.scrGame.Visible);
		Assert.False(GameMain.frmLevels.Visible);
		Assert.Equal(1, GameMain.scrGame.LevelIDX);
		Reset();
	});

	[Fact]
	public void LevelPicker_FlicksSlideAPageEachWay_AndMoveThePageDot() => f.Run(() =>
	{
		Reset();
		GameMain.frmLevels.Show();
		var labels = Get<List<ShinobiStrikeGui.Label>>(GameMain.frmLevels, "lstLevels");
		var dots = Get<List<PictureBox>>(GameMain.frmLevels, "lstPages");
		// Through the game's own loop: it stamps touches with game time and updates the picker.
		void Flick(float from, float to)
		{
			for (int i = 0; i <= 4; i++)
			{
				// Five panel events cover the flick in quarter steps (press, three moves,
				// release), with a tick after each so the game stamps and handles them.
				PanelTouch(i == 0 ? TouchLocationState.Pressed : i == 4 ? TouchLocationState.Released : TouchLocationState.Moved, from + (to - from) * i / 4, 300);
				f.Game.Tick();
			}
			// Ticks then run while the page slides, at most 60, and at least two even if Animating
			// is not yet set.
			for (int i = 0; i < 60 && (GameMain.frmLevels.Animating || i < 2); i++) f.Game.Tick();
		}

		Flick(600, 200);
		Assert.Equal(1, GameMain.frmLevels.CurrentPage);
		Assert.Equal(20, labels[21].Location.X);
		Assert.Equal(Color.Yellow, dots[1].Backcolor);
		Assert.Equal(Color.DimGray, dots[0].Backcolor);

		Flick(200, 600);
		Assert.Equal(0, GameMain.frmLevels.CurrentPage);
		Assert.Equal(20, labels[0].Location.X);
		Assert.Equal(Color.Yellow, dots[0].Backcolor);
		Reset();
	});

	[Fact]
	public void IsLevelPlayable_FirstLevel_CompletedOnes_TheOneAfterEach_AndNothingPastTheList() => f.Run(() =>
	{
		Reset(5);
		// With only level 5 completed, level 0 is the first, 5 is completed and 6 follows it,
		// while 1 and 7 are locked; 24 is past the 24 levels and stays unplayable even once 23 is
		// completed.
		bool[] playable = { GameMain.IsLevelPlayable(0), GameMain.IsLevelPlayable(1), GameMain.IsLevelPlayable(5), GameMain.IsLevelPlayable(6), GameMain.IsLevelPlayable(7), GameMain.IsLevelPlayable(24) };
		GameMain.Settings.Completed.Add(23);
		bool pastTheList = GameMain.IsLevelPlayable(24);
		Reset();

		Assert.Equal(new[] { true, false, true, true, false, false }, playable);
		Assert.False(pastTheList);
	});

	[Fact]
	public void Gameplay_ATapThrowsAStarTowardIt_TheNinjaTurnsAndThrows_AndAThrowIsUsed() => f.Run(() =>
	{
		Level level = NewLevel(3, ninjaX: 400);
		AddTarget(level, 700, 40);
		Play(level, game =>
		{
			// The tap is left of the ninja at x 400, so the ninja faces left with the reversed
			// frames; the star flies level at speed 40, so one 1/60 s step moves it 40/60 left of
			// its start x −2 at height −15.
			Throw(game, 100, 390);
			Character ninja = Get<Character>(game, "Ninja");
			Vector2 velocity = Star(game).LinearVelocity;

			Assert.Equal(2, Get<int>(game, "ThrowsRemaining"));
			Assert.True(ninja.Flip);
			Assert.True(ninja.Animating);
			Assert.Same(Images.lstNinjaReversed, ninja.AnimationImages);
			Assert.Equal(new Vector2(-2 - 40 / 60f, -15), Star(game).Position, new Vec(0.01f));
			Assert.Equal(40, velocity.Length(), 3);
			Assert.True(velocity.X < -39 && Math.Abs(velocity.Y) < 0.01f);
		});
	});

	[Fact]
	public void Gameplay_MetalBouncesAStarAtTheMirrorAngle_AndAStarLeavingTheFieldEndsALostLevel() => f.Run(() =>
	{
		Level level = NewLevel(1);
		AddBlock(level, 400, 310, 200, "METAL");
		AddTarget(level, 700, 60);
		Play(level, game =>
		{
			Throw(game, 700, 290);
			Step(game, 60);
			Vector2 bounced = Star(game).LinearVelocity;
			Step(game, 80);

			// The star bounces off the metal block with its speed of 40 kept: the mirrored
			// direction (−64, 10) scaled to length 40 is about (−39.52, 6.18). With only one
			// throw, leaving the field 80 steps later disables the star and ends the level as
			// lost.
			Assert.Equal(-40 * 64 / MathF.Sqrt(64 * 64 + 100), bounced.X, 2);
			Assert.Equal(40 * 10 / MathF.Sqrt(64 * 64 + 100), bounced.Y, 2);
			Assert.False(Star(game).Enabled);
			Assert.True(game.GameOver);
			Assert.False(GameMain.GameOverScreen.Winner);
		});
	});

	[Fact]
	public void Gameplay_ABlockStandsOnItsCentre_AndWoodCatchesAStar() => f.Run(() =>
	{
		Level level = NewLevel(2);
		AddBlock(level, 400, 310, 200, "WOOD");
		AddTarget(level, 700, 60);
		Play(level, game =>
		{
			Throw(game, 700, 390);
			Step(game, 60);

			// The block's body sits at its centre: level (400, 310) is physics (0, -15).
			Assert.Equal(new Vector2(0, -15), Get<List<Block>>(game, "Blocks")[0].Physics.Body.WorldCenter);
			// Wood stops the star: it is disabled, with zero velocity, just left of the block's
			// left face at physics x −1, since the 20 px block centred on 0 spans 2 units; one of
			// two throws remains, so the game goes on.
			Assert.False(Star(game).Enabled);
			Assert.Equal(Vector2.Zero, Star(game).LinearVelocity);
			Assert.InRange(Star(game).Position.X, -2.05f, -1.3f);
			Assert.False(game.GameOver);
		});
	});

	[Fact]
	public void Gameplay_AStarPassesThroughTargets_ScoringMoreForEachOnTheSameThrow_AndTheWinShowsASecondLater() => f.Run(() =>
	{
		Level level = NewLevel(2);
		AddTarget(level, 300, 310);
		AddTarget(level, 500, 310);
		Play(level, game =>
		{
			Throw(game, 700, 390);
			Step(game, 150);
			var targets = Get<List<Target>>(game, "Targets");
			bool shownAtOnce = GameMain.GameOverScreen.Visible;
			// Both targets sit on the star's line, and the second hit on the same throw scores 500
			// × 2, so points are 500 + 1000 = 1500. The popup waits after the win: moving
			// GameStopped 1001 earlier lets the one-second wait pass on the next step.
			game.GameStopped -= 1001;
			Step(game, 1);

			Assert.False(targets[0].Alive || targets[1].Alive);
			Assert.Equal("500 x2", targets[1].Text);
			Assert.True(game.GameOver);
			Assert.True(GameMain.GameOverScreen.Winner);
			Assert.Equal(1500, GameMain.GameOverScreen.Points);
			Assert.Equal(500, GameMain.GameOverScreen.Bonus);
			Assert.False(shownAtOnce);
			Assert.True(GameMain.GameOverScreen.Visible);
		});
	});

	[Fact]
	public void Gameplay_AMovingTargetGoesBackAndForthAlongItsAngle() => f.Run(() =>
	{
		Level level = NewLevel(1);
		AddTarget(level, 600, 200, angle: 90, range: 30, speed: 10);
		Play(level, game =>
		{
			Target target = Get<List<Target>>(game, "Targets")[0];
			var heights = new List<float>();
			// Speed 10 moves the target 1 physics unit a step, and range 30 gives 3 units either
			// side of its start at −4, so it rises to −1, turns, and falls toward −7.
			for (int i = 0; i < 9; i++)
			{
				Step(game, 1);
				heights.Add(target.Physics.Body.Position.Y);
			}

			// Physics Y of level y: -(y - 240) / 10 - 8; the target starts at y 200 and goes up first.
			Assert.Equal(new[] { -3f, -2f, -1f, -2f, -3f, -4f, -5f, -6f, -7f }, heights.ToArray(), new Close(0.001f));
			Assert.Equal(20f, target.Physics.Body.Position.X, 3);
		});
	});

	[Fact]
	public void GameOver_AWinShowsScoresAndKeepsTheBest_NewOnFirstCompletionOrABeat_NotOnATie() => f.Run(() =>
	{
		Reset();
		GameOverPopUpScreen popup = GameMain.GameOverScreen;
		string Value(string label) => Get<ShinobiStrikeGui.Label>(popup, label).Text;
		bool Star() => Get<PictureBox>(popup, "pbBest").Visible;
		void Finish(int points, double seconds)
		{
			popup.Winner = true;
			popup.Points = points;
			popup.Bonus = 500;
			popup.TimePlayed = TimeSpan.FromSeconds(seconds);
			popup.UpdateScreen();
		}

		// The total adds points, bonus and time value: 1000 + 500 + 180 = 1680. As level 0's first
		// completion, this becomes the best, marks level 0 completed and is saved to config.xml.
		Finish(1000, 42.7);
		Assert.Equal(new[] { "1000", "500", "180", "1680", "1680" }, new[] { Value("lblPointsValue"), Value("lblBonusValue"), Value("lblTimeValue"), Value("lblTotalValue"), Value("lblBestValue") });
		Assert.True(Star());
		Assert.Contains(0, GameMain.Settings.Completed);
		Assert.True(Get<ShinobiStrikeGui.Button>(popup, "cmdNext").Visible);
		Assert.Contains("<long>1680</long>", File.ReadAllText(Path.Combine(f.Home, "Documents", "config.xml")));

		// At 75 s the time value is 0, so 1180 + 500 + 0 ties the best of 1680: the best stays and
		// the star is hidden. Then 2000 + 500 + 180 = 2680 beats it.
		Finish(1180, 75);
		Assert.Equal("0", Value("lblTimeValue"));
		Assert.Equal("1680", Value("lblBestValue"));
		Assert.False(Star());

		Finish(2000, 42.7);
		Assert.Equal("2680", Value("lblBestValue"));
		Assert.Equal(2680, GameMain.Settings.HighScores[0]);
		Assert.True(Star());
		Reset();
	});

	[Fact]
	public void GameOver_ALossSaysSo_AndNextShowsOnlyWhenTheNextLevelIsPlayable() => f.Run(() =>
	{
		Reset();
		GameOverPopUpScreen popup = GameMain.GameOverScreen;
		popup.Winner = false;
		popup.UpdateScreen();
		bool nextAfterLoss = Get<ShinobiStrikeGui.Button>(popup, "cmdNext").Visible;
		GameMain.Settings.Completed.Add(Slot);
		GameMain.scrGame.LevelIDX = Slot;
		popup.UpdateScreen();
		bool nextAfterLastLevel = Get<ShinobiStrikeGui.Button>(popup, "cmdNext").Visible;

		Assert.Equal("Sorry...", Get<ShinobiStrikeGui.Label>(popup, "lblHeader").Text);
		Assert.True(Get<ShinobiStrikeGui.Label>(popup, "lblMessage").Visible);
		Assert.False(Get<ShinobiStrikeGui.Label>(popup, "lblTotalValue").Visible);
		Assert.False(nextAfterLoss);
		Assert.False(nextAfterLastLevel);
		Reset();
	});

	[Fact]
	public void GameOver_NextReplayAndQuitDoWhatTheySay() => f.Run(() =>
	{
		Level level = NewLevel(2);
		AddTarget(level, 700, 60);
		Play(level, game =>
		{
			GameOverPopUpScreen popup = GameMain.GameOverScreen;
			// Completing slot 22 makes 23 playable, so Next at x 570 moves LevelIDX to 23 and
			// returns to the game.
			GameMain.Settings.Completed.Add(Slot - 1);
			game.LevelIDX = Slot - 1;
			popup.Winner = false;
			popup.UpdateScreen();
			popup.Show();
			Tap(popup.Update, 570, 380);
			Assert.Equal(Slot, game.LevelIDX);
			Assert.False(popup.Visible);
			Assert.True(game.Visible);

			// One throw is used so the test can see Replay at x 400 restore both throws and clear
			// the missiles; Quit at x 230 then leaves for the picker.
			Throw(game, 700, 140);
			popup.Show();
			Tap(popup.Update, 400, 380);
			Assert.Equal(Slot, game.LevelIDX);
			Assert.Equal(2, Get<int>(game, "ThrowsRemaining"));
			Assert.Empty(Get<List<Missile>>(game, "Missiles"));
			Assert.True(game.Visible);

			popup.Show();
			Tap(popup.Update, 230, 380);
			Assert.False(game.Visible);
			Assert.False(popup.Visible);
			Assert.True(GameMain.frmLevels.Visible);
		});
	});

	[Fact]
	public void BackKey_PickerToMenu_GameplayAndPopupToPicker_AndTheMenuFinishesTheApp() => f.Run(() =>
	{
		var exits = new List<int>();
		Action<int> exit = Android.App.Activity.Exit;
		Android.App.Activity.Exit = exits.Add;
		try
		{
			Reset();
			GameMain.frmMain.Close();
			GameMain.frmLevels.Show();
			AndroidDevice.PressBack();
			// Back is handled in the SDL event loop that Frame runs before each update; from the
			// picker it only returns to the menu, so no exit is recorded.
			f.Frame();
			f.Frame();
			bool menuAfterPicker = GameMain.frmMain.Visible && !GameMain.frmLevels.Visible;
			int exitsAfterOnePress = exits.Count;

			GameMain.frmMain.Close();
			GameMain.scrGame.StartGame(0);
			GameMain.scrGame.Show();
			GameMain.GameOverScreen.Show();
			AndroidDevice.PressBack();
			f.Frame();
			bool pickerAfterGame = GameMain.frmLevels.Visible && !GameMain.scrGame.Visible && !GameMain.GameOverScreen.Visible;

			Reset();
			// From the menu, a single back press calls Exit once with code 0.
			AndroidDevice.PressBack();
			f.Frame();

			Assert.True(menuAfterPicker);
			Assert.Equal(0, exitsAfterOnePress);
			Assert.True(pickerAfterGame);
			Assert.Equal(new[] { 0 }, exits);
		}
		finally
		{
			Android.App.Activity.Exit = exit;
			Reset();
		}
	});
}

/// <summary>Compares floats and vectors within a tolerance.</summary>
class Close : IEqualityComparer<float>
{
	readonly float tolerance;
	public Close(float tolerance) => this.tolerance = tolerance;
	public bool Equals(float a, float b) => Math.Abs(a - b) <= tolerance;
	/// <summary>
	/// A constant hash leaves every comparison to Equals, because a tolerance match cannot be kept
	/// consistent with a value-based hash.
	/// </summary>
	public int GetHashCode(float value) => 0;
}

class Vec : IEqualityComparer<Vector2>
{
	readonly float tolerance;
	public Vec(float tolerance) => this.tolerance = tolerance;
	public bool Equals(Vector2 a, Vector2 b) => Vector2.Distance(a, b) <= tolerance;
	public int GetHashCode(Vector2 value) => 0;
}
