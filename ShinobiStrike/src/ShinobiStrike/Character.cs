/*
 * Positions and animates the ninja sprite. Update chooses the frame list from Flip, picks either a
 * still frame or the next animation frame, and sets a fixed-size rectangle offset from X and Y.
 * Draw renders the chosen frame and draws nothing until Update has set one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace ShinobiStrike
{
    public class Character
    {
        public Rectangle Bounds;

        public Vector2 Position = new Vector2(0, 0);

        public float X;
        public float Y;

        public float Facing = 1;

        public bool Flip;

        public int AnimationPhase = 0;
        public List<Texture2D> AnimationImages = new List<Texture2D>();

        public bool Animating = false;
        public Texture2D currentImage = null;
        public bool ResetAnimation;

        public void Update(int chucks_left)
        {
            // Width is 110 × 0.74917 ≈ 82.4, which becomes 82 after the int cast. The rectangle's
            // top-left is at (X − 40, Y + 40).
            float height = 110;
            float width = height * 0.74917f;

            float x = X - 40;
            float y = Y + 40;

            // The list is chosen again only when it is empty or ResetAnimation is set, so a change
            // to Flip takes effect only after ResetAnimation is set. The field refers to the
            // shared list in Images.
            if (AnimationImages.Count == 0 || ResetAnimation == true)
            {
                AnimationImages = !Flip ? Images.lstNinjaAnimation : Images.lstNinjaReversed;
                ResetAnimation = false;
            }

            if (!Animating)
            {
                // The still frame is index 2 when chucks_left is zero or less and index 0
                // otherwise, so each list needs at least three frames.
                if (chucks_left <= 0)
                {
                    currentImage = AnimationImages[2];
                }
                else
                {
                    currentImage = AnimationImages[0];
                }
            }
            else if (Animating)
            {
                // Steps one frame per Update. With 4 frames the calls show 0, 1, 2 and 3; the
                // fifth call only resets the phase and keeps frame 3 on screen.
                if (AnimationPhase < AnimationImages.Count)
                {
                    currentImage = AnimationImages[AnimationPhase];
                    AnimationPhase++;
                }
                else
                {
                    AnimationPhase = 0;
                    Animating = false;
                }
            }

            Bounds.X = (int)x;
            Bounds.Y = (int)y;
            Bounds.Height = (int)height;
            Bounds.Width = (int)width;

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (currentImage == null)
            {
                return;
            }

            spriteBatch.Draw(currentImage, Bounds, null, Color.White);
        }
    }
}
