/*
 * Holds the game's sound effects in static fields, loaded from the content pipeline in four
 * separate steps, and plays them only when the saved settings allow it. Each step sets its own
 * flag as its last statement, so a step whose load throws leaves its flag false.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ShinobiStrike
{
    /// <summary>
    /// Static sound store, filled a piece at a time like Images; each ...Loaded flag is set only
    /// after its step has finished.
    /// </summary>
    public class Sounds
    {
        public static SoundEffect sndClick;
        public static List<SoundEffect> sndThrows = new List<SoundEffect>();
        public static SoundEffect sndStick;
        public static List<SoundEffect> sndHitMetal = new List<SoundEffect>();
        public static SoundEffect sndTarget;

        public static bool UILoaded = false;
        public static bool ThrowLoaded = false;
        public static bool CollisionLoaded = false;
        public static bool TargetLoaded = false;

        public static void LoadUI(ContentManager Content)
        {
            sndClick = Content.Load<SoundEffect>("snd\\click");
            UILoaded = true;
        }

        public static void LoadThrows(ContentManager Content)
        {
            // Loads snd\throw0 to snd\throw2 and appends them; the list is never cleared, so each
            // call adds three more entries.
            for (int i = 0; i < 3; i++)
            {
                sndThrows.Add(Content.Load<SoundEffect>("snd\\throw" + i.ToString()));
            }
            ThrowLoaded = true;
        }

        public static void LoadCollision(ContentManager Content)
        {
            sndStick = Content.Load<SoundEffect>("snd\\stick");
            for (int i = 0; i < 2; i++)
            {
                sndHitMetal.Add(Content.Load<SoundEffect>("snd\\metal" + i.ToString()));
            }
            CollisionLoaded = true;
        }

        public static void LoadTarget(ContentManager Content)
        {
            sndTarget = Content.Load<SoundEffect>("snd\\target");
            TargetLoaded = true;
        }

        /// <summary>
        /// Plays only while sound is turned on in the settings.
        /// </summary>
        public static void PlaySound(SoundEffect sound)
        {
            // When sound is off the effect is not used at all, so a sound whose load step has not
            // run yet is not touched.
            if (GameMain.Settings.SoundEnabled)
            {
                sound.Play();
            }
        }
    }
}
