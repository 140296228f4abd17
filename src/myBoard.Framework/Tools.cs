using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace myBoard.Framework
{
    public static class Tools
    {
        /// <summary>
        /// A BitmapImage loaded at once from the image saved as PNG, so no stream stays open.
        /// </summary>
        public static BitmapImage GetBitmapImageFromImage(System.Drawing.Image image)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            return bitmapImage;
        }

        /// <summary>
        /// A snapshot of the element at its rendered size.
        /// </summary>
        public static BitmapSource GetBitmapSourceFromFrameworkElement(FrameworkElement element)
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(element.ActualWidth), (int)Math.Ceiling(element.ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            return bitmap;
        }
    }
}
