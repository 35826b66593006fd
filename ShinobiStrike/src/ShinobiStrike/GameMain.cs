using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;
using ShinobiStrikeGui;
using System.Timers;

namespace ShinobiStrike
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameMain : Game
    {
        /// <summary>
        /// Loaded lazily during the startup sequence in Update; stays null until every image, font,
        /// sound and level list has loaded, so screens built later may assume it is set.
        /// </summary>
        public static Config Settings;
        private Random rnd;
        public static GameOverPopUpScreen GameOverScreen;
		public static Gameplay scrGame;
        public Matrix GameScaleMatrix { get; private set; }
        public static MainMenu frmMain;
        public static LevelSelect frmLevels;

        /// <summary>
        /// Backing field for SharedGame; Initialize overwrites it with the instance MonoGame
        /// actually runs, so the getter only constructs one when asked before Initialize.
        /// </summary>
        private static GameMain sharedGame;

        // don't bother touching, it was pure trial and error...
        Vector2 PointerAdjustVector = new Vector2(0, 0);

        private int widthPixels;
        private int heightPixels;

		public static GameMain SharedGame {
			get {
				if (null == sharedGame) {
					sharedGame = new GameMain ();
				}
				return sharedGame;
			}
		}

		public GameMain() {

            rnd = new Random(DateTime.Now.Millisecond);

			graphics = new GraphicsDeviceManager (this);
			graphics.IsFullScreen = true;
			graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
			graphics.PreferredBackBufferHeight = VIRTUAL_HEIGHT;
			graphics.PreferredBackBufferWidth = VIRTUAL_WIDTH;
			Content.RootDirectory = "Content";
		}

		/// <summary>
		/// Sizes the back buffer from the device pixels instead of the 800x480 virtual size; the
		/// longer side always becomes the width because only landscape is supported.
		/// </summary>
		public GameMain(int WidthPixels, int HeightPixels) {

            rnd = new Random(DateTime.Now.Millisecond);

            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.IsFullScreen = true;
			graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
            if (graphics.SupportedOrientations == DisplayOrientation.Portrait)
            {       //These are inverted because we want it to be whatever (width/height) so that we want the longer side as width
                graphics.PreferredBackBufferWidth = Math.Min(WidthPixels, HeightPixels);
                graphics.PreferredBackBufferHeight = Math.Max(WidthPixels, HeightPixels);
            }
            else if ((graphics.SupportedOrientations & (DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight)) != 0)
            {
                graphics.PreferredBackBufferWidth = Math.Max(WidthPixels, HeightPixels);
                graphics.PreferredBackBufferHeight = Math.Min(WidthPixels, HeightPixels);
            }

        }

		/// <summary>
		/// This callback is called only when your Activity is ending. 
		/// This is the route that the user has chosen to exit. 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		protected override void OnExiting(Object sender, EventArgs args)
		{
			base.OnExiting(sender, args);
		}

		/// <summary>
		/// This Callback is for the HomeScreen <For Activated Button>
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		protected override void OnActivated(Object sender, EventArgs args)
		{
			base.OnActivated(sender, args);
		}

        const int VIRTUAL_WIDTH = 800;
        const int VIRTUAL_HEIGHT = 480;

        ViewPortScaler viewPortScaler;

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // All drawing goes to this 800x480 target and is scaled to the screen afterwards; the
            // UI manager below needs its destination area and ratio to map touches back into
            // virtual coordinates.
            viewPortScaler = new ViewPortScaler (GraphicsDevice, VIRTUAL_WIDTH, VIRTUAL_HEIGHT, DisplayOrientation.LandscapeLeft);

            // Makes SharedGame return the running instance even when the platform constructed the
            // game directly.
            sharedGame = this;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Fonts are needed before Manager.Initialize; Update checks Fonts.Loaded again later
            // in the load chain.
            Fonts.Load(Content);

            // Initialize the ui manager
            Manager.Initialize(this, Fonts.fntDefault, spriteBatch, viewPortScaler.onscreenDestinationArea, viewPortScaler.ScaleRatio);

            TouchPanel.DisplayOrientation = graphics.SupportedOrientations;
            TouchPanel.DisplayWidth = graphics.PreferredBackBufferWidth;
            TouchPanel.DisplayHeight = graphics.PreferredBackBufferHeight;
			TouchPanel.EnableMouseTouchPoint = true;
        }
        #region Dimensions and Textures

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        #endregion

        #region XNA Game

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		/// 

		GameTime timeDT;
        protected override void Update(GameTime gameTime)
        {
            
            timeDT = gameTime;


			// Back button: levels goes to main menu, gameplay goes to levels, anything else exits.
			// It is checked before loading, so pressing it during startup skips that frame's load
			// step.
			if (Microsoft.Xna.Framework.Input.GamePad.GetState (PlayerIndex.One).Buttons.Back == Microsoft.Xna.Framework.Input.ButtonState.Pressed) {
				Microsoft.Xna.Framework.Input.GamePad.SetVibration(PlayerIndex.One , 0 , 0);

                if (frmLevels != null && frmLevels.Visible)
                {
                    frmLevels.Close();
                    frmMain.Show();
                    
                }
                else if (scrGame != null && scrGame.Visible)
                {
                    if (GameOverScreen.Visible)
                    {
                        GameOverScreen.Hide();
                    }
                    scrGame.Visible = false;
                    frmLevels.Show();
                }
                else
                {   //I know there is the back button thing but that didnt work right and it was annoying

					ExitGame();
				
				}
			}
            else if (!Images.Loaded1)
            {
                Images.Load1(Content);
            }
            else if (!Images.Loaded2)
            {
                Images.Load2(Content);
            }
            else if (!Images.Loaded3)
            {
                Images.Load3(Content);
            }
            else if (!Images.Loaded4)
            {
                Images.Load4(Content);
            }
            else if (!Images.Loaded5)
            {
                Images.Load5(Content);
            }
            else if (!Images.Loaded6)
            {
                Images.Load6(Content);
            }
            else if (!Images.Loaded7)
            {
                Images.Load7(Content);
            }
            else if (!Fonts.Loaded)
            {
                Fonts.Load(Content);
            }
            else if (!Sounds.UILoaded)
            {
                Sounds.LoadUI(Content);
            }
            else if (!Sounds.ThrowLoaded)
            {
                Sounds.LoadThrows(Content);
            }
            else if (!Sounds.CollisionLoaded)
            {
                Sounds.LoadCollision(Content);
            }
            else if (!Sounds.TargetLoaded)
            {
                Sounds.LoadTarget(Content);
            }
            else if (!GameLevels.Loaded)
            {
                GameLevels.Load();
            }
            else if (Settings == null)
            {
                Settings = Serializers.LoadConfig();
                if (Settings == null)
                {
                    Settings = new Config();
                }
                // Keeps one high-score slot per level, so HighScores[index] is valid for every
                // level even when the saved config came from fewer levels. Extra entries are kept.
                while (Settings.HighScores.Count < GameLevels.listlvl.Count)
                {
                    Settings.HighScores.Add(0);
                }
                // Saves right away so the padded list is written even if no round is finished.
                Serializers.SaveConfig(Settings);
            }
            else if (GameOverScreen == null)
            {
                GameOverScreen = new GameOverPopUpScreen();
            }
            else if (scrGame == null)
            {
                scrGame = new Gameplay();
                scrGame.Initialize(graphics, Content);
            }
            else if (frmMain == null)
            {
                // frmLevels is created before frmMain, and both in the same frame, so the
                // back-button handling can use either once frmMain exists.
                frmLevels = new LevelSelect();
                frmMain = new MainMenu();
                frmMain.Show();
            }

            // These run every frame, also on loading frames, once the screen exists and is
            // visible.
            if (scrGame != null && scrGame.Visible)
            {
                scrGame.Update(gameTime);
            }

            if (frmLevels != null && frmLevels.Visible)
            {
                frmLevels.UpdateScreen();
            }

            base.Update(gameTime);
        }





        #endregion

        #region Drawing

		private void ExitGame(){

			Game.Activity.FinishAffinity();
		}

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override bool BeginDraw()
        {

            // The whole scene, gameplay first and UI on top, is drawn into the virtual target
            // here; Draw then scales it to the real back buffer.
            GraphicsDevice.SetRenderTarget(viewPortScaler);
            GraphicsDevice.Clear(Color.Black);

            if (scrGame != null)
            {
                if (scrGame.Visible)
                {
                    scrGame.Draw(timeDT, spriteBatch);
                }
            }

            // Draw the Manager's children
            Manager.DrawChildren(timeDT);



            return base.BeginDraw();

        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.SetRenderTarget(null);
            GraphicsDevice.Clear(Color.Black);
            
            viewPortScaler.Draw(spriteBatch);
            base.Draw(gameTime);
        }

        #endregion

        

        /// <summary>
        /// Level 0 is always playable; any other level needs itself or the one before it completed.
        /// Indices at or past the level count are never playable. Needs Settings to be loaded.
        /// </summary>
        public static bool IsLevelPlayable(int idx)
        {
            bool r = false;
            if (idx == 0)
            {
                r = true;
            }
            else if (GameMain.Settings.Completed.Contains(idx))
            {
                r = true;
            }
            else if (GameMain.Settings.Completed.Contains(idx - 1))
            {
                r = true;
            }
            if (idx >= GameLevels.listlvl.Count)
            {
                r = false;
            }
            return r;
        }


    }
}
