using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics;

namespace ShinobiStrike
{
    /// <summary>
    /// A thrown star. Stuck or spent stars keep their place and stay drawn.
    /// </summary>
    public class Missile
    {
        public Fixture Physics;
        public int Kills = 0;
        public int CollisionsLeft;

        Vector2 ScreenPosition;

        public void Update()
        {
            // Physics to screen: 10 px per unit, origin at (400,240), Y flipped.
            ScreenPosition = new Vector2(Physics.Body.Position.X * 10 + 400, -Physics.Body.Position.Y * 10 + 240);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 origin = new Vector2(Images.imgStar.Width / 2f, Images.imgStar.Height / 2f);
            Rectangle bounds = new Rectangle((int)ScreenPosition.X, (int)ScreenPosition.Y, 20, 20);
            spriteBatch.Draw(Images.imgStar, bounds, null, Color.White, -Physics.Body.Rotation, origin, SpriteEffects.None, 0);
        }
    }
}
