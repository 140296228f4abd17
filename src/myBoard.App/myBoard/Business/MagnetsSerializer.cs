using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using myBoard.Framework;

namespace myBoard.Business
{
    /// <summary>
    /// Serializes Magnets collection.
    /// </summary>
    public class MagnetsSerializer
    {
        /// <summary>
        /// The magnets collection.
        /// </summary>
        public List<MagnetEx> Magnets;

        /// <summary>
        /// DeSerializes magnets from file.
        /// </summary>
        /// <param name="path">The path to the magnets serialized file.</param>
        /// <returns>The list of magnets read from the file.</returns>
        public List<MagnetEx> DeSerialize(string path)
        {
            // The serializer root is this class itself, so the file's root element wraps a Magnets
            // list.
            XmlSerializer ser = new XmlSerializer(typeof(MagnetsSerializer));
            MagnetsSerializer ms;
            using (StreamReader read = new StreamReader(path))
                ms = ser.Deserialize(read) as MagnetsSerializer;
            // This is null when the file contains no Magnets element, because XmlSerializer leaves
            // an absent field at its default.
            return ms.Magnets;
        }

      
        /// <summary>
        /// Serializes the specified magnets.
        /// </summary>
        /// <param name="magnets">The magnets.</param>
        /// <param name="path">The path.</param>
        public void Serialize(List<MagnetEx> magnets, string path )
        {
            // The list is stored in the public field because the serializer writes this instance.
            // The field keeps the reference after the call.
            Magnets = magnets;
            XmlSerializer ser = new XmlSerializer(typeof(MagnetsSerializer));
            using (TextWriter txtWrite = new StreamWriter(path))
                ser.Serialize(txtWrite, this);
        }
    }
}
