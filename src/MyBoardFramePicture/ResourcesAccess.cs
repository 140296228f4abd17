/*
 * Loads resources embedded in this assembly by manifest name, returning either a raw stream, a
 * System.Drawing image, or a BitmapImage built from that image.
 */
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using myBoard.Framework;
using Drawing = System.Drawing;

namespace MyBoardFramePicture
{
    public class ResourcesAccess
    {
        public static Stream GetStreamFromResource(string resourceName)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        }

        public static BitmapImage GetBitmapImageFromResource(string resourceName)
        {
            // The stream and the decoded image stay open while Tools.GetBitmapImageFromImage runs,
            // and both are disposed after it returns.
            using (Stream stream = GetStreamFromResource(resourceName))
            using (Drawing.Image img = Drawing.Image.FromStream(stream))
                return Tools.GetBitmapImageFromImage(img);
        }

        public static Drawing.Image GetImageFromResource(string resourceName)
        {
            return Drawing.Image.FromStream(GetStreamFromResource(resourceName));
        }
    }
}
