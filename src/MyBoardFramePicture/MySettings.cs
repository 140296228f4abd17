/*
 * Holds the persisted state of the picture frame: the picture file or folder path, the border
 * image path, and the control size, which defaults to 200 by 200.
 */
using System.IO;
using System.Xml.Serialization;

namespace MyBoardFramePicture
{
    public class MySettings
    {
        private string _path = "";
        public string Path { get { return _path; } set { _path = value; } }

        private string _pathBorder = "";
        public string PathBorder { get { return _pathBorder; } set { _pathBorder = value; } }

        private double _Width = 200;
        public double Height { get { return _Height; } set { _Height = value; } }

        private double _Height = 200;
        public double Width { get { return _Width; } set { _Width = value; } }
    }
}
