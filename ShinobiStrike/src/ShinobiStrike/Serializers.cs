using System;
using System.IO;
using System.Xml.Serialization;

namespace ShinobiStrike
{
    /// <summary>
    /// Keeps the Config as config.xml in the user's personal folder.
    /// </summary>
    public class Serializers
    {
        static string ConfigPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "config.xml");
        }

        /// <summary>
        /// Null when no config has been saved yet.
        /// </summary>
        public static Config LoadConfig()
        {
            string path = ConfigPath();
            if (!File.Exists(path))
            {
                return null;
            }
            using (Stream s = File.OpenRead(path))
            {
                return (Config)new XmlSerializer(typeof(Config)).Deserialize(s);
            }
        }

        public static void SaveConfig(Config config)
        {
            using (Stream s = File.Create(ConfigPath()))
            {
                new XmlSerializer(typeof(Config)).Serialize(s, config);
            }
        }
    }
}
