/*
 * Holds every texture in static fields and loads them in groups. Each LoadN method sets its
 * LoadedN flag when its group is done, so a caller can spread loading over several frames and
 * watch the flags. Load4 and Load5 each load one animation frame per call and set their flag only
 * on the call after the last frame. Flip makes the mirrored ninja frames that sit in
 * lstNinjaReversed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ShinobiStrike
{
    public class Images
    {
        public static Texture2D imgPixel;
        public static Texture2D imgTitle;
        public static Texture2D imgBackground;
        public static Texture2D imgTarget;
        public static Texture2D imgStar;
        public static Texture2D imgBlock;
        public static Texture2D imgBlockTop;
        public static Texture2D imgBlockBottom;
        public static Texture2D imgBlockTile;
        public static Texture2D imgMetalTop;
        public static Texture2D imgMetalBottom;
        public static Texture2D imgMetalTile;
        public static Texture2D imgShadow;
        public static Texture2D imgButtonUp;
        public static Texture2D imgParchment;

        public static List<Texture2D> lstTargetAnimation = new List<Texture2D>();
        public static List<Texture2D> lstNinjaAnimation  = new List<Texture2D>();
        /// <summary>
        /// Entry i is the horizontal mirror of entry i in lstNinjaAnimation; Load5 adds both
        /// together.
        /// </summary>
        public static List<Texture2D> lstNinjaReversed   = new List<Texture2D>();

        public static bool Loaded1 = false;
        public static bool Loaded2 = false;
        public static bool Loaded3 = false;
        /// <summary>
        /// Index of the last target frame loaded; -1 means none yet.
        /// </summary>
        public static int LastTargetLoaded = -1;
        public static bool Loaded4 = false;
        public static int LastNinjaLoaded = -1;
        public static bool Loaded5 = false;

        public static bool Loaded6 = false;
        public static bool Loaded7 = false;

        public static void Load1(ContentManager Content)
        {
            imgBackground = Content.Load<Texture2D>(@"img\background");
            imgButtonUp = Content.Load<Texture2D>(@"img\buttonup");
            Loaded1 = true;
        }

        public static void Load2(ContentManager Content)
        {
            imgTarget = Content.Load<Texture2D>("img\\target");
            imgStar = Content.Load<Texture2D>("img\\star");
            imgBlock = Content.Load<Texture2D>("img\\filled");
            imgPixel = Content.Load<Texture2D>("img\\pixel");

            Loaded2 = true;
        }

        public static void Load3(ContentManager Content )
        {
            imgBlockTop = Content.Load<Texture2D>("img\\blockfronttop");
            imgBlockBottom = Content.Load<Texture2D>("img\\blockfrontbottom");
            imgBlockTile = Content.Load<Texture2D>("img\\blockfronttile");

            imgMetalTop = Content.Load<Texture2D>("img\\metalfronttop");
            imgMetalBottom = Content.Load<Texture2D>("img\\metalfrontbottom");
            imgMetalTile = Content.Load<Texture2D>("img\\metalfronttile");

            Loaded3 = true;
        }
        /// <summary>
        /// Loads frames "0" to "9", one per call: the first call takes -1 to 0 and loads "0", and
        /// the eleventh call, made with the counter at 9, only sets Loaded4. Calls after that do
        /// nothing more.
        /// </summary>
        public static void Load4(ContentManager Content)
        {
            // one frame per call, starting at (0) zero
            if (LastTargetLoaded == 9)
            {
                Loaded4 = true;
            }
            else
            {
                LastTargetLoaded++;
                lstTargetAnimation.Add(Content.Load<Texture2D>("sprites\\target\\" + LastTargetLoaded.ToString()));
            }

        }

        /// <summary>
        /// Same per-call pattern for frames "0" to "7": eight calls add a frame to each list, and
        /// the ninth sets Loaded5.
        /// </summary>
        public static void Load5(ContentManager Content)
        {
            if (LastNinjaLoaded == 7)
            {
                Loaded5 = true;
            }
            else
            {
                LastNinjaLoaded++;
                lstNinjaAnimation.Add(Content.Load<Texture2D>("sprites\\throw\\" + LastNinjaLoaded.ToString()));
                // Flip writes into a new texture, so the frame loaded on the line above is not
                // changed.
                lstNinjaReversed.Add(Flip(Content.Load<Texture2D>("sprites\\throw\\" + LastNinjaLoaded.ToString()),
                     false, true));

            }
        }
        /// <summary>
        /// Copies the pixels into a new texture of the same size; the source texture is left as it
        /// is.
        /// </summary>
        public static Texture2D Flip(Texture2D source, bool vertical, bool horizontal)
        {
            Texture2D flipped = new Texture2D(source.GraphicsDevice, source.Width, source.Height);
            Color[] data = new Color[source.Width * source.Height];
            Color[] flippeddata = new Color[data.Length];

            source.GetData(data);

            for (int x = 0; x < source.Width; x++)
                for (int y = 0; y < source.Height; y++)
                {
                    // Reads from the mirrored column or row. Example: in a 4-pixel-wide image with
                    // a horizontal flip, output pixel (0,1) at index 4 reads source index (4-1-0)
                    // + 1*4 = 7.
                    int idx = (horizontal ? source.Width - 1 - x : x)
                            + (vertical ? source.Height - 1 - y : y) * source.Width;
                    flippeddata[x + y * source.Width] = data[idx];

                }

            flipped.SetData(flippeddata);
            return flipped;
        }

        public static void Load6(ContentManager Content)
        {
            imgParchment = Content.Load<Texture2D>("img\\parchment");
            Loaded6 = true;
        }

        public static void Load7(ContentManager Content)
        {
            imgShadow = Content.Load<Texture2D>("img\\shadow");
            Loaded7 = true;
        }

    }
}
