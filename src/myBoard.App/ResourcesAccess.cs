using System.Linq;
using System.Reflection;
using System.IO;
using System.Drawing;

namespace myBoard.App
{
    /// <summary>
    /// Manages application's embedded resources.
    /// </summary>
    public class ResourcesAccess
    {
        /// <summary>
        /// Gets a Stream pointer to the specified resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>A stream to the resource.</returns>
        public static Stream GetStreamFromResource(string resourceName)
        {
            // The lookup uses the assembly that holds this class, so the name must be that
            // assembly's manifest resource name. The stream is null when no resource has that
            // name; the helpers below pass it on unchecked.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        }

        /// <summary>
        /// Gets the icon from resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>An Icon object loaded from resources.</returns>
        public static Icon GetIconFromResource(string resourceName)
        {
            return (new Icon(GetStreamFromResource(resourceName)));
        }
        /// <summary>
        /// Gets the image from resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>An Image object loaded from resources.</returns>
        public static Image GetImageFromResource(string resourceName)
        {
            // GDI+ needs the source stream to stay open for the image's lifetime, so the stream is
            // not closed here.
            return (Image.FromStream(GetStreamFromResource(resourceName)));
        }

        /// <summary>
        /// Gets the bitmap image from resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>A BitmapImage object loaded from resources.</returns>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageFromResource(string resourceName)
        {
            // The BitmapImage is loaded at once, so the stream and the image can go.
            using (Stream stream = GetStreamFromResource(resourceName))
            using (Image im = Image.FromStream(stream))
                return myBoard.Framework.Tools.GetBitmapImageFromImage(im);
        }
    }
}
