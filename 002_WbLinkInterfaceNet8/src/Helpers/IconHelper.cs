/*
 * Converts a System.Drawing Icon into a frozen WPF ImageSource by drawing it onto a Bitmap, saving
 * that as PNG into memory and decoding the bytes as a BitmapImage; a null icon throws
 * ArgumentNullException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace WbLinkInterfaceNet8.Helpers
{
    internal class IconHelper
    {
        internal static ImageSource GetSystemIconAsImageSource(Icon icon)
        {
            if (icon == null) throw new ArgumentNullException(nameof(icon));

            using (var bitmap = icon.ToBitmap())
            {
                return BitmapToImageSource(bitmap);
            }
        }

        private static ImageSource BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png);
                memory.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad decodes all pixels during EndInit, so the stream can be disposed when the
                // using block ends, and Freeze then makes the image read-only and usable across
                // threads.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }
    }
}
