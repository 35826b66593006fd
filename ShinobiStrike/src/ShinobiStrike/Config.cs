/*
 * Holds a sound toggle plus lists of completed level numbers and high scores.
 */
using System;
using System.Collections.Generic;

namespace ShinobiStrike
{
    public class Config
    {
        public bool SoundEnabled = true;
        public List<Int32> Completed = new List<Int32>();
        public List<Int64> HighScores = new List<Int64>();
    }
}
