/*
 * Runs one level of the throwing game on a Farseer physics world that has no gravity. StartGame
 * removes the bodies left from the last level and reads a Level from GameLevels.listlvl. It turns
 * the level's screen-space blocks into static rectangles and its targets into dynamic circles, and
 * keeps each body in the Blocks and Targets lists. Each Update turns a finished left click into a
 * missile thrown from the ninja toward the pointer, keeps missiles at a fixed speed, steps the
 * world, and decides whether the level has ended. Collision is attached to every missile fixture:
 * it scores target hits and stops missiles that hit wood. StartGame must run before Update or
 * Draw, because Ninja stays null until it does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShinobiStrikeGui;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.DebugViews;

namespace ShinobiStrike
{
    public class Gameplay
    {
        Random rnd;
        /// <summary>
        /// Zero gravity: missiles fly in straight lines and targets never fall.
        /// </summary>
        World _world = new World(new Vector2(0, 0));
        DebugViewXNA _debugView;
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Missiles, Targets and Blocks each hold one body in _world per entry; ClearOldObjects
        /// removes those bodies before it clears the lists, so the world and the lists stay in
        /// step.
        /// </summary>
        List<Missile> Missiles = new List<Missile>();
        List<Target> Targets = new List<Target>();
        List<Block> Blocks = new List<Block>();
        Character Ninja;
        public bool Visible;
        int levelIDX;
        int Score;
        int ThrowsRemaining;
        public bool GameOver;
        /// <summary>
        /// Subtracted from DateTime.Now when the level ends to give the play time shown on the
        /// game-over screen.
        /// </summary>
        DateTime GameStarted = DateTime.Now;
        /// <summary>
        /// Environment.TickCount when GameOver was set; Update waits 1000 ms after it before
        /// showing the game-over screen.
        /// </summary>
        public long GameStopped;
        bool mouse_holding;
        MouseState pms;
        public int LevelIDX
        {
            get { return levelIDX; }
            set { levelIDX = value; }
        }
        bool PlayStarted; // for timed things
        /// <summary>
        /// Set by Show; Update skips all game logic for the first 150 ms after it.
        /// </summary>
        long DisplayStart; // for timed things

        public Gameplay()
        {
            LevelIDX = 0;
            rnd = new Random(Environment.TickCount);
        }

        public void Initialize(GraphicsDeviceManager _graphics, ContentManager Content)
        {
            graphics = _graphics;
        }

        /// <summary>
        /// Resets Score and GameOver and removes every physics body. ThrowsRemaining is not reset
        /// here; StartGame sets it from the level.
        /// </summary>
        public void ClearOldObjects()
        {
            Score = 0;
            GameOver = false;

            foreach (Target t in Targets)
            {
                _world.RemoveBody(t.Physics.Body);
            }
            foreach (Block b in Blocks)
            {
                _world.RemoveBody(b.Physics.Body);
            }
            foreach (Missile m in Missiles)
            {
                _world.RemoveBody(m.Physics.Body);
            }

            Targets.Clear();
            Blocks.Clear();
            Missiles.Clear();
        }
        /// <summary>
        /// The level's parallel lists are read with the same counter as Blocks or Targets, so
        /// BlockTypes and BlockAngles need at least as many entries as Blocks, and TargetRadius,
        /// TargetAngles, TargetRanges and TargetSpeeds at least as many as Targets.
        /// </summary>
        public void StartGame(int game_idx)
        {
            GameStarted = DateTime.Now;
            ClearOldObjects();

            LevelIDX = game_idx;

            Level l = GameLevels.listlvl[LevelIDX];

            Ninja = new Character();
            Ninja.X = l.NinjaX;
            Ninja.Y = l.NinjaY;
            Ninja.Flip = l.NinjaFlip;

            ThrowsRemaining = l.Throws;

            // --------------------------------------------------------
            int cnt = 0;
            foreach (Rectangle r in l.Blocks)
            {
                // Level rectangles give the top-left corner; the physics shape is placed by its
                // center.
                float loc_x = r.X + r.Width / 2.0f;
                float loc_y = r.Y + r.Height / 2.0f;
                float loc_height = r.Height;
                float loc_width = r.Width;

                // make it physics ...
                // top left point converted to center point, scale it down
                float scaled_x = (loc_x - 400.0f) / 10.0f;
                // The 800x480 screen maps to physics units by moving (400,240) to the origin,
                // dividing by 10 and flipping y so it grows upward. Example: a 40x80 rectangle at
                // (380,200) has its center at (400,240), which maps to (0,0); with the -8 shift
                // below it sits at (0,-8) with size 4x8.
                float scaled_y = -(loc_y - 240.0f) / 10.0f;

                float scaled_height = loc_height / 10.0f;
                float scaled_width = loc_width  / 10.0f;

                // adjust y center point to floor height set bottom of rectangle on ninja's foot height
                float adjusted_scaled_y = scaled_y - 8.0f;

                // The type follows "block " in the fixture's user data; Collision reads it back
                // from after the first space.
                string ob_type = l.BlockTypes[cnt];

                Fixture f1 = FixtureFactory.CreateRectangle(_world, scaled_width, scaled_height, 1f, new Vector2(scaled_x,adjusted_scaled_y),"block " + ob_type);

                f1.Body.BodyType = BodyType.Static;
                // Degrees to radians. It is negated because the y flip reverses the sense of
                // rotation, so 90 becomes -π/2.
                float angle = (l.BlockAngles[cnt] * MathHelper.Pi) / 180.0f;
                f1.Body.Rotation = -angle;

                Blocks.Add(new Block { Type = ob_type, Height = scaled_height, Width = scaled_width, Physics = f1 });

                cnt++;
            }

            cnt = 0;

            foreach (Point t in l.Targets)
            {
                int loc_x = t.X;
                int loc_y = t.Y;

                // make it physics ...
                // center point scale it down
                float scaled_x = (loc_x - 400.0f) / 10.0f;
                // A target Point is already a center, so only the scale, the y flip and the same
                // -8 shift are applied.
                float scaled_y = -(loc_y - 240.0f) / 10.0f - 8.0f;

                // radius scaled
                float scaled_radius = l.TargetRadius[cnt] / 10.0f;

                // angle
                // speed
                // range
                float tangle = l.TargetAngles[cnt];
                float trange = l.TargetRanges[cnt];
                float tspeed = l.TargetSpeeds[cnt];

                Fixture f1 = FixtureFactory.CreateCircle(_world, scaled_radius, 1f, new Vector2(scaled_x, scaled_y),"target");
                // The body is dynamic so it can take part in contacts; IgnoreGravity has no effect
                // while the world's gravity is zero.
                f1.Body.BodyType = BodyType.Dynamic;
                f1.Body.IgnoreGravity = true;

                // CenterPoint keeps the screen-space point, not the physics position.
                Targets.Add(new Target { CenterPoint = new Vector2(t.X, t.Y), Physics = f1, Angle = tangle, Range = trange, Speed = tspeed });
                cnt++;
            }
        }

        /// <summary>
        /// Starts the 150 ms window during which Update ignores input.
        /// </summary>
        public void Show()
        {
            DisplayStart = Environment.TickCount;
            Visible = true;
        }
        public void Hide()
        {
            Visible = false;
        }

        /// <summary>
        /// Runs in this order: game-over delay, input, missile upkeep, ninja, physics step,
        /// end-of-level check. Collision runs inside the world step, so Score and disabled targets
        /// are already up to date when the end check runs.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (GameMain.GameOverScreen.Visible)
            {
                return; // if we are being over, dont do this stuff ..
            }

            // Keeps calling Show on every update after the delay; once the game-over screen
            // reports Visible, the early return above stops all further updates.
            if (GameOver == true && Environment.TickCount - GameStopped > 1000)
            {
                //if we game over, and 1 seconds passed , for the screen to clear
                //display the game over here
                GameMain.GameOverScreen.Show();
            }

            if (Visible == true && Environment.TickCount - DisplayStart < 150)
            {
                return; // dont check for game logix, for 150ms when show
            }

            // Stored before the click test so InputManager compares against this frame's mouse.
            InputManager.CurrentMouseState = Mouse.GetState();

            // A throw needs a completed click, a ninja that is not mid-animation, a throw left,
            // and a level still running.
            if (InputManager.MouseLeftButtonClickEnded() && !Ninja.Animating && ThrowsRemaining > 0 && !GameOver)
            {

                // convert screen XY to physics XY
                Vector2 MissilePosition = new Vector2((InputManager.CurrentPointer.X - 400) / 10.0f, -(InputManager.CurrentPointer.Y - 240) / 10.0f);

                // same stuff to get ninja's throw point
                Vector2 NinjaMissilePosition = new Vector2((Ninja.X - 20 - 400) / 10.0f, -(Ninja.Y + 70 - 240) / 10.0f);

                // whereever the user clicks
                float ptrx = InputManager.CurrentPointer.X;
                // the ninja's x position
                float ninjax = Ninja.X;

                bool pointer_on_left = (ptrx < ninjax);

                // Turns the ninja to face the side that was clicked, and restarts its animation
                // only when the facing actually changes.
                if (pointer_on_left != Ninja.Flip)
                {
                    Ninja.Flip = pointer_on_left;
                    Ninja.ResetAnimation = true;
                }

                // Only the direction is kept here; the upkeep loop below scales it to speed 40 in
                // the same Update.
                Vector2 NormalVelocity = Vector2.Normalize(MissilePosition - NinjaMissilePosition);


                Fixture f = FixtureFactory.CreateCircle(_world, 1f, 1f, NinjaMissilePosition);
                f.UserData = "missile";
                // Only missile fixtures get the handler, so Collision treats its first fixture as
                // the missile.
                f.OnCollision += Collision;

                f.Body.BodyType = BodyType.Dynamic;
                // Restitution 1 and zero friction make missiles bounce off metal without losing
                // speed.
                f.Restitution = 1.0f; //this is the bounciness
                f.Friction = 0.0f;

                f.Body.LinearVelocity = NormalVelocity;

                // FIXING ROTATION
                f.Body.FixedRotation = true;

                Missiles.Add(new Missile { CollisionsLeft = 5, Physics = f });

                Ninja.Animating = true;

                // Picks a random throw sound with an index from 0 to Count-1.
                Sounds.PlaySound(Sounds.sndThrows[rnd.Next(Sounds.sndThrows.Count)]);

                ThrowsRemaining--;

            }

            // remove out of bound missiles ...
            for (int i = 0; i < Missiles.Count; i++)
            {
                // The screen spans x -40..40 and y -24..24 in physics units; the limits are
                // widened by the missile's diameter so it leaves the screen fully before it stops.
                float minx = -40 - (Missiles[i].Physics.Shape.Radius * 2);
                float miny = -24 - (Missiles[i].Physics.Shape.Radius * 2);
                float maxx = 40 + (Missiles[i].Physics.Shape.Radius * 2);
                float maxy = 24 + (Missiles[i].Physics.Shape.Radius * 2);

                Vector2 pos = Missiles[i].Physics.Body.Position;
                if (pos.X < minx || pos.X > maxx || pos.Y < miny || pos.Y > maxy)
                {
                    // Missiles that leave the screen are disabled but stay in the list, so Draw
                    // and the later loops still see them.
                    Missiles[i].Physics.Body.Enabled = false;
                }

                // make sure our missiles are always flying at max speed ...
                if (Missiles[i].Physics.Body.Enabled == true)
                {
                    // Restores speed 40 after any bounce while keeping the direction. Example: a
                    // velocity of (3,4) becomes (0.6,0.8) and then (24,32).
                    Vector2 current_direction = Vector2.Normalize(Missiles[i].Physics.Body.LinearVelocity);
                    float desired_length = 40.0f;
                    Missiles[i].Physics.Body.LinearVelocity = current_direction * desired_length;

                    float rotate_direction = -1.0f;
                    // turn always, direction depends on left or right
                    if (current_direction.X < 0)
                    {
                        rotate_direction = 1;
                    }
                    // Spins the missile by π/6 (30°) per update, in the opposite direction for
                    // missiles moving left.
                    Missiles[i].Physics.Body.Rotation += rotate_direction * 0.5235988f;
                }
                else // body NOT enabled
                {
                    // Disabled missiles are stopped so they stay where they hit.
                    Missiles[i].Physics.Body.LinearVelocity = new Vector2(0.0f,0.0f);
                }
            }

            Ninja.Update(ThrowsRemaining);
            //because if there is still missiles flying, dont stop the game
            bool MissilesLeft = false;
            // check if ".enabled" flag is still on for any missile ... they deactivate during collisions
            for (int i = 0; i < Missiles.Count; i++)
            {
                // Any enabled missile can still score, so the level cannot end yet.
                if (Missiles[i].Physics.Body.Enabled == true)
                {
                    MissilesLeft = true;
                    break;
                }
            }

            //because we need to know if "any" targets are still alive ...
            bool TargetsLeft = false;
            bool TargetsAnimating = false;
            try
            {
                // ElapsedGameTime in milliseconds is turned into seconds; a 16.7 ms frame steps
                // the world by 0.0167 s.
                _world.Step((float)(gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f));

                for (int i = 0; i < Targets.Count; i++)
                {
                    Targets[i].Update();
                    if (Targets[i].Alive == true)
                    {
                        TargetsLeft = true;
                    }
                    if (Targets[i].Animating == true)
                    {
                        TargetsAnimating = true;
                    }
                }

                foreach (Block b in Blocks)
                {
                    b.Update();
                }
                foreach (Missile m in Missiles)
                {
                    m.Update();
                }
            }
            catch
            {
                // dont bother
                TargetsLeft = true;
            }

            //if there are still targets and we can still hit them, or the game is already over, dont do anything
            if ((((ThrowsRemaining != 0) | MissilesLeft) & TargetsLeft) || GameOver | TargetsAnimating)
            {
                return;
            }
            //if we got this far, the level is over: either all targets are down, or no throws and no missiles are left

            // FILL GameOver Screen Stuff

            GameMain.GameOverScreen.Points = Score;
            // Each unused throw is worth 500; two left give 1000.
            GameMain.GameOverScreen.Bonus = ThrowsRemaining * 500;
            GameMain.GameOverScreen.TimePlayed = DateTime.Now.Subtract(GameStarted);

            // SET FORM TO RIGHT TIME and SHOW ...

            if (!TargetsLeft)
            {
                // A win means no target is alive; running out of throws with targets left is a
                // loss.
                GameMain.GameOverScreen.Winner = true;
            }
            else
            {
                GameMain.GameOverScreen.Winner = false;
            }

            GameMain.GameOverScreen.UpdateScreen();
            
            // GameOver is set after the screen is filled, and the tick stamp starts the 1000 ms
            // delay checked at the top of Update.
            GameOver = true;
            GameStopped = Environment.TickCount;

        }


        /// <summary>
        /// Returning false makes Farseer ignore the contact, so a missile passes through a target
        /// it hits instead of bouncing. string.Concat turns the user data into text, so a fixture
        /// with null user data matches neither branch.
        /// </summary>
        bool Collision(Fixture f1, Fixture f2, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            string collided = string.Concat(f2.UserData);
            bool reflect = true;

            //f1 - our missile, f2 - should be target
            if (collided == "target")
            {
                // kills counts the targets this missile has hit, this one included, and multiplies
                // the 500 points. The first hit scores 500, the second 1000, and the third 1500.
                int kills = 1;
                int target_point = 500;
                // find how many targets this missile has hit already ...
                foreach (Missile m in Missiles)
                {
                    if (m.Physics == f1)
                    {
                        kills = m.Kills + 1;
                        m.Kills = m.Kills + 1;
                        break;
                    }
                }

                // update the targets text which shows was is shot ...
                foreach (Target t in Targets)
                {
                    if (t.Physics == f2)
                    {
                        t.Text = target_point.ToString();
                        if (kills > 1)
                        {
                            t.Text += " x" + kills.ToString();
                        }
                        break;
                    }
                }

                Score += target_point * kills;

                // The target's body is disabled so the missile cannot hit it again.
                f2.Body.Enabled = false;
                reflect = false;
            }

            if(collided.Contains("block"))
            {
                string collided_what = collided.Substring(collided.IndexOf(' ')+1);

                for ( int i = 0; i < Missiles.Count; i++)
                {
                    if (Missiles[i].Physics.Body.Enabled == true)
                    {
                        if (Missiles[i].Physics == f1)
                        {
                            if (collided_what == "WOOD")
                            {
                                // A wood hit unsubscribes the handler and disables the missile;
                                // this update's loop then zeroes its velocity, leaving it stuck
                                // where it hit. Other block types only play a sound, and the
                                // missile bounces off.
                                Missiles[i].Physics.OnCollision -= new OnCollisionEventHandler(Collision);
                                Missiles[i].Physics.Body.Enabled = false;
                                Sounds.PlaySound(Sounds.sndStick);
                            }
                            else
                            {
                                Sounds.PlaySound(Sounds.sndHitMetal[
                                    rnd.Next(0, Sounds.sndHitMetal.Count)]);
                            }
                        }
                    }
                }
            }
            return reflect;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Order sets the layers: background, level number, block shadows, targets, missiles,
            // blocks over the missiles, target score text, ninja, throw stars, and a black band
            // over the top 80 pixels.
            spriteBatch.Begin();

            //save here for background image
            spriteBatch.Draw(Images.imgBackground, new Rectangle(0, 0, 800, 480), Color.White);

            //level number text here
            string text = (LevelIDX + 1).ToString();
            Vector2 bg_size = Fonts.fntJingJing100.MeasureString(text);
            // The position comes from the text size measured in fntJingJing100, with 80 pixels
            // added to y.
            spriteBatch.DrawString(Fonts.FntQuote, text, new Vector2(400 - (bg_size.X) / 2, 200 - (bg_size.Y) / 2 + 80), Color.Red);

            foreach (Block b in Blocks)
            {
                b.DrawShadow(spriteBatch);
            }
            foreach (Target t in Targets)
            {
                t.Draw(spriteBatch);
            }
            foreach (Missile m in Missiles)
            {
                m.Draw(spriteBatch);
            }
            foreach (Block b in Blocks)
            {
                b.Draw(spriteBatch);
            }
            foreach (Target t in Targets)
            {
                t.DrawText(spriteBatch);
            }

            Ninja.Draw(spriteBatch);

            float StartXcoordforStars = 10.0f;
            float StartYcoordforStars = 50.0f;
            //
            for (int i = 0; i < ThrowsRemaining; i++)
            {
                // One star per remaining throw, stacked upward from 50 pixels above the bottom
                // edge in 40-pixel steps.
                spriteBatch.Draw(Images.imgStar, new Rectangle((int)StartXcoordforStars, 480 - (int)StartYcoordforStars, 32, 32), null, Color.White);
                StartYcoordforStars += 40.0f;
            }

            spriteBatch.Draw(Images.imgPixel, new Rectangle(0, 0, 800, 80), Color.Black);
            spriteBatch.End();
        }
    }
}
