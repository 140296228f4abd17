/*
 * Persists the note's styling as XML and loads the assembly's embedded images. Serialization
 * writes and reads a Settings object at a file path using XmlSerializer. Settings holds the
 * gradient colours as strings, the font name and size, and the chosen sample index.
 * ResourcesAccess opens this assembly's manifest resources and turns them into GDI+ images or WPF
 * bitmaps.
 */
using System.Windows.Media;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;
using myBoard.Framework;
using System.Drawing;

namespace myBoard.PostIt
{
    class Serialization
    {
        /// <summary>
        /// Creates or overwrites the file at path; the using block closes the writer even if
        /// serialization throws.
        /// </summary>
        public static void Serialize(Settings settings, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            using (System.IO.TextWriter textWriter = new StreamWriter(path))
                serializer.Serialize(textWriter, settings);
        }

        public static Settings DeSerialize(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            // The reader is closed when the return leaves the using block.
            using (StreamReader textReader = new StreamReader(path))
                return serializer.Deserialize(textReader) as Settings;
        }
    }
    /// <summary>
    /// XmlSerializer needs this type to be public with a parameterless constructor; each public
    /// read-write property becomes an element in the file.
    /// </summary>
    public class Settings
    {
        private string _startColor;

        public string StartColor
        {
            get { return _startColor; }
            set { _startColor = value; }
        }
        private string _endColor;

        public string EndColor
        {
            get { return _endColor; }
            set { _endColor = value; }
        }
        private string _fontFamily;

        public string FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; }
        }
        private double _fontSize;

        public double FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
        private int _selectedSampleIndex;

        public int SelectedSampleIndex {
            get { return _selectedSampleIndex; }
            set { _selectedSampleIndex = value; }
        }
    }

    public class ResourcesAccess
    {
        public static Stream GetStreamFromResource(string resourceName)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        }

        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageFromResource(string resourceName)
        {
            // The image is converted while its stream is still open, and then both are disposed.
            using (Stream stream = GetStreamFromResource(resourceName))
            using (Image image = Image.FromStream(stream))
                return Tools.GetBitmapImageFromImage(image);
        }

        public static Image GetImageFromResource(string resourceName)
        {
            // The stream is left open here because a GDI+ image needs its source stream for as
            // long as the image is used.
            return Image.FromStream(GetStreamFromResource(resourceName));
        }
    }
}
