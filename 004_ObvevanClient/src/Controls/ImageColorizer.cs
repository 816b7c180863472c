/*
 * Tints a 32-bit image by scaling its first three bytes per pixel by the matching channel of the
 * color divided by 255. The fourth byte is left unchanged. Images of any other bit depth are
 * returned unchanged, and the result is a new frozen bitmap with the same format and DPI.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Obvevan.Client.Controls
{
    internal static class ImageColorizer
    {
        internal static BitmapSource Colorize(BitmapSource image, Color color)
        {
            PixelFormat format = image.Format;
            if (format.BitsPerPixel != 32)
            {
                return image;
            }

            // For 32 bits per pixel, each row is PixelWidth times 4 bytes.
            int stride = image.PixelWidth * ((image.Format.BitsPerPixel + 7) / 8);
            int size = stride * image.PixelHeight;
            byte[] pixels = new byte[size];
            image.CopyPixels(pixels, stride, 0);

            for (int i = 0; i < pixels.Length; i += 4)
            {
                byte blue = pixels[i];
                byte green = pixels[i + 1];
                byte red = pixels[i + 2];

                double redValue = color.R / 255.0;
                double greenValue = color.G / 255.0;
                double blueValue = color.B / 255.0;

                // Bytes are taken in blue, green, red order. For example, a red byte of 200 with
                // color.R 128 becomes 200 times 0.502, about 100.4, which truncates to 100.
                pixels[i] = (byte)(blue * blueValue);
                pixels[i + 1] = (byte)(green * greenValue);
                pixels[i + 2] = (byte)(red * redValue);
            }

            BitmapSource colorized = BitmapSource.Create(image.PixelWidth, image.PixelHeight, image.DpiX, image.DpiY, image.Format, null, pixels, stride);
            colorized.Freeze();
            return colorized;
        }
    }
}
