using System.IO;
using System.Xml.Serialization;

namespace Guide.Config
{
  public class Serialization
  {
    public static void Serialize(Configuration configuration, string path)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
      using (TextWriter writer = new StreamWriter(path))
        serializer.Serialize(writer, configuration);
    }

    /// <summary>
    /// Null when there is no file yet.
    /// </summary>
    public static Configuration DeSerialize(string path)
    {
      if (!File.Exists(path))
        return null;
      XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
      using (StreamReader reader = new StreamReader(path))
        return serializer.Deserialize(reader) as Configuration;
    }
  }
}
