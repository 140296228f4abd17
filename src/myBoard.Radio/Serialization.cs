/*
 * Reads and writes Settings as XML at a given path. The radio uses it to load its station list in
 * GetStorage and to save it in Terminate.
 */
using myBoard.Radio.BO;
using System.Xml.Serialization;
using System.IO;

namespace myBoard.Radio
{
    public class Serialization
    {
        public static void Serialize(Settings settings, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            // StreamWriter creates the file or replaces its old contents.
            using (TextWriter textWriter = new StreamWriter(path))
                serializer.Serialize(textWriter, settings);
        }

        public static Settings DeSerialize(string path)
        {
            // A missing file yields fresh Settings with an empty list rather than an error.
            if (!File.Exists(path)) return new Settings();
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            using (StreamReader reader = new StreamReader(path))
                return serializer.Deserialize(reader) as Settings;
        }
    }
}
