/*
 * Loads the game's sprite fonts from the content pipeline into static fields, then sets Loaded.
 * Three of the fields load the same "font" asset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrike
{
    public class Fonts
    {
        public static bool Loaded = false;

        public static SpriteFont fntDefault;
        public static SpriteFont GeneralFont;
        public static SpriteFont fntJingJing20;
        public static SpriteFont SelectLevelFont;
        public static SpriteFont fntJingJing100;
        public static SpriteFont FntQuote;

        public static void Load(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            FntQuote = Content.Load<SpriteFont>("quote");
            fntDefault = Content.Load<SpriteFont>("font");
            GeneralFont = Content.Load<SpriteFont>("score");
            fntJingJing20 = Content.Load<SpriteFont>("font");
            SelectLevelFont = Content.Load<SpriteFont>("selectLevel");
            fntJingJing100 = Content.Load<SpriteFont>("font");

            // Set only after every load has returned, so a load that throws leaves Loaded false.
            Loaded = true;
        }
    }
}
