using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrike
{
    /// <summary>
    /// The virtual screen the game draws into, shown as the largest centred rectangle of the back
    /// buffer that keeps its aspect; InputManager maps touches back with onscreenDestinationArea and
    /// ScaleRatio.
    /// </summary>
    public class ViewPortScaler : RenderTarget2D
    {
        public Rectangle onscreenDestinationArea;
        public float ScaleRatio;

        public ViewPortScaler(GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight, DisplayOrientation orientation)
            : base(graphicsDevice, virtualWidth, virtualHeight)
        {
            int screenWidth = graphicsDevice.PresentationParameters.BackBufferWidth;
            int screenHeight = graphicsDevice.PresentationParameters.BackBufferHeight;

            ScaleRatio = Math.Min((float)screenWidth / virtualWidth, (float)screenHeight / virtualHeight);

            int width = (int)(virtualWidth * ScaleRatio);
            int height = (int)(virtualHeight * ScaleRatio);
            onscreenDestinationArea = new Rectangle((screenWidth - width) / 2, (screenHeight - height) / 2, width, height);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(this, onscreenDestinationArea, Color.White);
            spriteBatch.End();
        }
    }
}
