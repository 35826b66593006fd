using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;

namespace ShinobiStrike
{
    /// <summary>
    /// A target in level pixels. A moving one goes back and forth along Angle, Range pixels each
    /// way from CenterPoint; once hit its body is off and it plays the target animation.
    /// </summary>
    public class Target
    {
        public Vector2 CenterPoint;
        public Fixture Physics;
        /// <summary>
        /// Degrees, counter-clockwise on screen.
        /// </summary>
        public float Angle;
        /// <summary>
        /// Pixels each way from CenterPoint; 0 keeps the target still.
        /// </summary>
        public float Range;
        /// <summary>
        /// Pixels per update.
        /// </summary>
        public float Speed;
        public string Text = "";
        public bool Animating;

        float Travelled;
        int Direction = 1;
        bool HitShown;
        int AnimationFrame;

        public bool Alive
        {
            get { return Physics.Body.Enabled; }
        }

        public void Update()
        {
            if (Alive)
            {
                if (Range > 0)
                {
                    Travelled += Speed * Direction;
                    if (Math.Abs(Travelled) >= Range)
                    {
                        Travelled = Math.Sign(Travelled) * Range;
                        Direction = -Direction;
                    }

                    float radians = MathHelper.ToRadians(Angle);
                    float x = CenterPoint.X + (float)Math.Cos(radians) * Travelled;
                    float y = CenterPoint.Y - (float)Math.Sin(radians) * Travelled;
                    // Same mapping as Gameplay.StartGame, with its 8 unit floor drop.
                    Physics.Body.Position = new Vector2((x - 400.0f) / 10.0f, -(y - 240.0f) / 10.0f - 8.0f);
                }
                return;
            }

            if (!HitShown)
            {
                HitShown = true;
                Animating = true;
                AnimationFrame = 0;
                Sounds.PlaySound(Sounds.sndTarget);
            }
            else if (Animating)
            {
                if (AnimationFrame < Images.lstTargetAnimation.Count - 1)
                {
                    AnimationFrame++;
                }
                else
                {
                    Animating = false;
                }
            }
        }

        Rectangle Bounds()
        {
            int diameter = (int)(Physics.Shape.Radius * 2 * 10);
            int x = (int)(Physics.Body.Position.X * 10 + 400);
            int y = (int)(-Physics.Body.Position.Y * 10 + 240);
            return new Rectangle(x - diameter / 2, y - diameter / 2, diameter, diameter);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (Alive)
            {
                spriteBatch.Draw(Images.imgTarget, Bounds(), Color.White);
            }
            else if (Animating)
            {
                spriteBatch.Draw(Images.lstTargetAnimation[AnimationFrame], Bounds(), Color.White);
            }
        }

        public void DrawText(SpriteBatch spriteBatch)
        {
            if (!Animating)
            {
                return;
            }
            Rectangle bounds = Bounds();
            Vector2 size = Fonts.GeneralFont.MeasureString(Text);
            spriteBatch.DrawString(Fonts.GeneralFont, Text, new Vector2(bounds.Center.X - size.X / 2, bounds.Y - size.Y), Color.Yellow);
        }
    }
}
