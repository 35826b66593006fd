/*
 * Maps one physics block to screen space each frame. Update reads the body's world center and
 * rotation and fills the destination rectangles for the tile, its drop shadow and two 25-pixel end
 * caps; DrawShadow and Draw then render them with the body's rotation negated. World units are
 * scaled by 10 and shifted by (400, 240) with Y inverted, so Width and Height are in world units.
 * Physics must be set before Update is called, and Update must run before either draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;
using FarseerPhysics;
using FarseerPhysics.Factories;

namespace ShinobiStrike
{
    public class Block
    {
        #region

        /// <summary>
        /// X and Y hold the block's center on screen, not its top-left corner, because the draw
        /// places the texture's center origin at that point.
        /// </summary>
        public Rectangle Bounds;
        public Rectangle TopCap;
        public Rectangle BotCap;

        public Rectangle ShadowBounds;

        public Vector2 Origin = new Vector2(0, 0);
        public Vector2 TopOrigin = new Vector2(0, 0);
        public Vector2 BotOrigin = new Vector2(0, 0);
        public Vector2 ShadowOrigin;

        public String Type = "";

        public float Height = 0;
        public float Width = 0;

        public Fixture Physics;

        public void Update()
        {
            float X, Y;

            // For a body centered at (2, -3) with Width 5 and Height 10: X = 20 + 400 - 25 = 395
            // and Y = 30 + 240 - 50 = 220.
            X = ((Physics.Body.WorldCenter.X * (10)) + (400)) - (((Width * 10) / 2));
            Y = (-(Physics.Body.WorldCenter.Y * (10))) + (240) - (((Height * 10) / 2));

            // The origin is the center of the tile texture, so rotation turns the block about its
            // center.
            Origin = new Vector2((Images.imgBlockTile.Width / 2) + 0.5f, (Images.imgBlockTile.Height / 2) + 0.5f);
            Vector2 position = new Vector2(X, Y);
            float scaleX, scaleY;

            scaleX = ((Width * 10) / Images.imgBlockTile.Width);
            scaleY = ((Height * 10) / Images.imgBlockTile.Height);
            
            Vector2 Scale = new Vector2(Images.imgBlockTile.Width * scaleX, Images.imgBlockTile.Height * scaleY);

            // Dividing by Scale and multiplying by it again gives back Origin, so RealPoint equals
            // position. Adding half the size returns to the center: 395 + 25 = 420 and 220 + 50 =
            // 270.
            Vector2 RotOrigin = Origin / Scale * Scale;

            Vector2 RealPoint = position + Origin - RotOrigin;

            float x0, y0, width, height;
            x0 = RealPoint.X + ((Width * 10) / 2);
            y0 = RealPoint.Y + ((Height * 10) / 2);
            width = Width * 10;
            height = Height * 10;

            Bounds.X = (int)x0;
            Bounds.Y = (int)y0;
            Bounds.Height = (int)height;
            Bounds.Width = (int)width;


            //Update Shadow
            X = ((Physics.Body.WorldCenter.X * (10)) + (400)) - (((Width * (10)) / 2));
            Y = (-(Physics.Body.WorldCenter.Y * (10))) + (240) - (((Height * 10) / 2));

            // Moves the shadow 2.5 pixels left and 2.5 pixels down from the block.
            X -= 2.5f;
            Y += 2.5f;

            ShadowOrigin = new Vector2((Images.imgShadow.Width / 2) + 0.5f, (Images.imgShadow.Height / 2) + 0.5f);
            position = new Vector2(X, Y);

            scaleX = ((Width * 10) / Images.imgShadow.Width);
            scaleY = ((Height * 10) / Images.imgShadow.Height);

            Scale = new Vector2(Images.imgShadow.Width * scaleX, Images.imgShadow.Height * scaleY);

            RotOrigin = ShadowOrigin / Scale * Scale;

            RealPoint = position + ShadowOrigin - RotOrigin;

            x0 = RealPoint.X + ((Width * 10) / 2);
            y0 = RealPoint.Y + ((Height * 10) / 2);
            width = Width * 10;
            height = Height * 10;

            ShadowBounds.X = (int)x0;
            ShadowBounds.Y = (int)y0;
            ShadowBounds.Height = (int)height;
            ShadowBounds.Width = (int)width;

            //Bot Cap Update

            float xBot = Physics.Body.WorldCenter.X * (10) + 400;
            float yBot = (-(Physics.Body.WorldCenter.Y * (10))) + (240);

            // (cos(π/2 − r), sin(π/2 − r)) equals (sin r, cos r), so at rotation 0 the bottom cap
            // sits straight below the center. With Height 10 the offset is 50 − 12.5 = 37.5
            // pixels, which puts the cap's 25-pixel span right up to the block's end.
            xBot = (float)(xBot + ((Height) * 10 / 2 - 12.5f) * Math.Cos(Math.PI / 2.0 - Physics.Body.Rotation));
            yBot = (float)(yBot + (Height * 10 / 2 - 12.5f) * Math.Sin(Math.PI / 2.0 - Physics.Body.Rotation));

            BotOrigin = new Vector2((Images.imgBlockTile.Width / 2) + 0.5f, (Images.imgBlockTile.Height / 2) + 0.5f);
            position = new Vector2(xBot, yBot);

            x0 = position.X;
            y0 = position.Y;

            BotCap.X = (int)x0;
            BotCap.Y = (int)y0;
            BotCap.Height = 25;
            BotCap.Width = 25;

            //Top Cap Update

            float xTop = Physics.Body.WorldCenter.X * (10) + 400;
            float yTop = (-(Physics.Body.WorldCenter.Y * (10))) + (240);

            // This mirrors the bottom cap with a negative offset; at rotation 0 the top cap sits
            // 37.5 pixels above the center when Height is 10.
            xTop = (float)(xTop + (-Height * 10 / 2 + 12.5f) * Math.Cos(Math.PI / 2.0 - Physics.Body.Rotation));
            yTop = (float)(yTop + (-Height * 10 / 2 + 12.5f) * Math.Sin(Math.PI / 2.0 - Physics.Body.Rotation));

            TopOrigin = new Vector2((Images.imgBlockTile.Width / 2) + 0.5f, (Images.imgBlockTile.Height / 2) + 0.5f);
            position = new Vector2(xTop, yTop);

            x0 = position.X;
            y0 = position.Y;

            TopCap.X = (int)x0;
            TopCap.Y = (int)y0;
            TopCap.Height = 25;
            TopCap.Width = 25;

        }

        public void DrawShadow(SpriteBatch spriteBatch)
        {
            Color c = new Color(Color.White.R, Color.White.G, Color.White.B, 0.5f);
            // The rotation is negated because screen Y points down while world Y points up. The
            // tint has alpha 0.5, so the shadow is half transparent.
            spriteBatch.Draw(Images.imgShadow, ShadowBounds, null, c, -Physics.Body.Rotation, ShadowOrigin, SpriteEffects.None, 1);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The match is exact and case-sensitive. Any other string, including the empty
            // default, draws the block textures.
            if (Type == "METAL")
            {
                spriteBatch.Draw(Images.imgMetalTile, Bounds, null, Color.White, -Physics.Body.Rotation, Origin, SpriteEffects.None, 1);
                spriteBatch.Draw(Images.imgMetalTop, TopCap, null, Color.White, -Physics.Body.Rotation, TopOrigin, SpriteEffects.None, 1);
                spriteBatch.Draw(Images.imgMetalBottom, BotCap, null, Color.White, -Physics.Body.Rotation, BotOrigin, SpriteEffects.None, 1);

            }
            else
            {
                spriteBatch.Draw(Images.imgBlockTile, Bounds, null, Color.White, -Physics.Body.Rotation, Origin, SpriteEffects.None, 1);
                spriteBatch.Draw(Images.imgBlockTop, TopCap, null, Color.White, -Physics.Body.Rotation, TopOrigin, SpriteEffects.None, 1);
                spriteBatch.Draw(Images.imgBlockBottom, BotCap, null, Color.White, -Physics.Body.Rotation, BotOrigin, SpriteEffects.None, 1);

            }

        }



        #endregion
    }
}
