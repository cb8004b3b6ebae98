using System.IO;
using System.Xml.Serialization;

namespace Tools.PatchLibrary.Library.Settings
{
    /// <summary>
    /// The settings read from settings.config; Apply puts them into SettingsManager.
    /// </summary>
    public class SettingsOverrider
    {
        public string ProductName { get; set; }

        public static T XmlDeserializeFromString<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public void Apply()
        {
            SettingsManager.ProductName = ProductName;
        }
    }

    /// <summary>
    /// The settings in force.
    /// </summary>
    public static class SettingsManager
    {
        public static string ProductName { get; set; }
    }
}
