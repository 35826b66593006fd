/*
 * One level's layout as plain data, in screen pixels; Gameplay.StartGame reads it and builds
 * physics bodies from it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ShinobiStrike
{
    public class Level
    {
        public int Throws;
        public int Difficulty;
        public float NinjaX;
        public float NinjaY;
        public bool NinjaFlip;
        /// <summary>
        /// Each list below is read in parallel by index with Blocks or Targets; BlockAngles is in
        /// degrees, and BlockTypes names the block material.
        /// </summary>
        public List<Rectangle> Blocks = new List<Rectangle>();
        public List<int> BlockAngles = new List<int>();
        public List<string> BlockTypes = new List<string>();
        public List<Point> Targets = new List<Point>();
        public List<int> TargetRadius = new List<int>();
        public List<float> TargetAngles = new List<float>();
        public List<float> TargetRanges = new List<float>();
        public List<float> TargetSpeeds = new List<float>();
    }
}
