/*
 * Reads and writes MySettings as XML with XmlSerializer: the picture-frame control loads
 * settings.xml through DeSerialize when it receives storage, and saves it through Serialize in
 * Terminate.
 */
using System.IO;
using System.Xml.Serialization;

namespace MyBoardFramePicture
{
    public class MySerialization
    {
        public MySerialization()
        {
        }

        static public MySettings DeSerialize(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
            using (StreamReader streamReader = new StreamReader(path))
                return serializer.Deserialize(streamReader) as MySettings;
        }

        public static void Serialize(MySettings settings, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
            // StreamWriter creates the file at path or overwrites it.
            using (TextWriter textWriter = new StreamWriter(path))
                serializer.Serialize(textWriter, settings);
        }
    }
}
