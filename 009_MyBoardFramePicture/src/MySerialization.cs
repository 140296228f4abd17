using System.IO;
using System.Xml.Serialization;

namespace MyBoardFramePicture
{
    public class MySerialization
    {
        public MySerialization()
        {
        }

        /// <summary>
        /// Elements missing from the file keep the MySettings defaults. A root that does not match
        /// makes Deserialize throw.
        /// </summary>
        static public MySettings DeSerialize(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
            StreamReader streamReader = new StreamReader(path);
            MySettings set = serializer.Deserialize(streamReader) as MySettings;
            streamReader.Close();
            return set;
        }

        public static void Serialize(MySettings settings, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
            // The writer replaces any existing file, so each save rewrites all settings.
            TextWriter textWriter = new StreamWriter(path);
            serializer.Serialize(textWriter, settings);
            textWriter.Close();
        }
    }
}
