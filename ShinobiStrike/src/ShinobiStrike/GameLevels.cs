/*
 * Reads every level from an XML resource embedded in the assembly and appends each one to the
 * static listlvl. A forward-only XmlReader pass creates a Level at each <level> start tag, fills
 * it from the <ninja>, <target> and <block> elements that follow, and adds it at the matching
 * </level> end tag. Numbers are parsed with the invariant culture, so a decimal point is expected
 * whatever the device locale. Load appends without clearing, so calling it twice lists every level
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using System.Reflection;
using System.IO;

namespace ShinobiStrike
{
    public class GameLevels
    {
        public static bool Loaded = false;

        public static List<Level> listlvl = new List<Level>();

        public static void Load()
        {
            using Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("ShinobiStrike.levels.level.xml");
            using XmlReader reader = XmlReader.Create(s);
            // The current level carries across iterations. A <ninja>, <target> or <block> element
            // that comes before the first <level> dereferences null and throws.
            Level level = null;

            while (reader.Read())
            {
                //Start the Element
                if (reader.NodeType == XmlNodeType.Element)
                {
                    //New level was found
                    if (reader.Name == "level")
                    {
                        level = new Level();
                        // A missing attribute is a null string, which Convert turns into 0 here
                        // and into false for the flip value.
                        level.Throws = Convert.ToInt32(reader.GetAttribute("throws"));
                        level.Difficulty = Convert.ToInt32(reader.GetAttribute("difficulty"));
                    }

                    //New ninja was found
                    else if (reader.NodeType == XmlNodeType.Element && reader.Name == "ninja")
                    {
                        level.NinjaX = Convert.ToSingle((reader.GetAttribute("x")), System.Globalization.CultureInfo.InvariantCulture);
                        level.NinjaY = Convert.ToSingle((reader.GetAttribute("y")), System.Globalization.CultureInfo.InvariantCulture);
                        // Accepts "true" or "false" in any letter case; anything else throws a
                        // FormatException.
                        level.NinjaFlip = Convert.ToBoolean((reader.GetAttribute("flip")), System.Globalization.CultureInfo.InvariantCulture);
                    }

                    //New target was found
                    else if (reader.Name == "target")
                    {
                        // Values are parsed as double and then truncated toward zero, so "12.9"
                        // becomes 12 and "-3.7" becomes -3.
                        int x = (int)Convert.ToDouble((reader.GetAttribute("x")), System.Globalization.CultureInfo.InvariantCulture);
                        int y = (int)Convert.ToDouble((reader.GetAttribute("y")), System.Globalization.CultureInfo.InvariantCulture);
                        int radius = (int)Convert.ToDouble((reader.GetAttribute("radius")), System.Globalization.CultureInfo.InvariantCulture);
                        float angle = (float)Convert.ToDouble((reader.GetAttribute("angle")), System.Globalization.CultureInfo.InvariantCulture);
                        float range = (float)Convert.ToDouble((reader.GetAttribute("range")), System.Globalization.CultureInfo.InvariantCulture);
                        float speed = (float)Convert.ToDouble((reader.GetAttribute("speed")), System.Globalization.CultureInfo.InvariantCulture);

                        // These five lists are parallel: index i in each one describes target i,
                        // so they must always be added to together.
                        level.TargetRadius.Add(radius);
                        level.TargetAngles.Add(angle);
                        level.TargetRanges.Add(range);
                        level.TargetSpeeds.Add(speed);

                        Point p = new Point(x, y);

                        level.Targets.Add(p);
                    }
                    else if (reader.Name == "block")
                    {
                        int x = (int)Convert.ToDouble((reader.GetAttribute("x")), System.Globalization.CultureInfo.InvariantCulture);
                        int y = (int)Convert.ToDouble((reader.GetAttribute("y")), System.Globalization.CultureInfo.InvariantCulture);
                        int length = (int)Convert.ToDouble((reader.GetAttribute("length")), System.Globalization.CultureInfo.InvariantCulture);
                        int width = (int)Convert.ToDouble((reader.GetAttribute("width")), System.Globalization.CultureInfo.InvariantCulture);
                        // The block angle is truncated to a whole number, so "45.5" is stored as
                        // 45.
                        int rotation = (int)Convert.ToDouble((reader.GetAttribute("angle")), System.Globalization.CultureInfo.InvariantCulture);
                        string type = reader.GetAttribute("type");

                        // A missing or empty type becomes "METAL", the same string Block.Draw
                        // checks for its metal textures.
                        if (string.IsNullOrEmpty(type))
                        {
                            type = "METAL";
                        }


                        // The length attribute becomes the rectangle's Height and width becomes
                        // its Width.
                        Rectangle block = new Rectangle(x, y, width, length);

                        level.Blocks.Add(block);
                        level.BlockAngles.Add(rotation);
                        level.BlockTypes.Add(type);

                    }
                }

                //Exit the Element
                else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "level")
                {
                    // The level is added only when its end tag is read, so a level cut off at the
                    // end of the file is dropped.
                    listlvl.Add(level);
                }
            }

            //Close the Reader
            reader.Close();

            //Set loaded to true
            Loaded = true;
        }
    }
}
