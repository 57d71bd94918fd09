using System.Drawing;
using System.IO;

namespace RalneFen.Content
{
    /// <summary>Image helpers for the product pictures of the family selector.</summary>
    internal static class ImageHelper
    {
        /// <summary>The image of the stream scaled to fit width x height, centred on a transparent canvas of that size.</summary>
        public static Image GetFixedSizeImage(Stream stream, int width, int height)
        {
            using (Image source = Image.FromStream(stream))
            {
                double scale = System.Math.Min((double)width / source.Width, (double)height / source.Height);
                int scaledWidth = (int)(source.Width * scale);
                int scaledHeight = (int)(source.Height * scale);
                Bitmap result = new Bitmap(width, height);
                using (Graphics graphics = Graphics.FromImage(result))
                {
                    graphics.Clear(Color.Transparent);
                    graphics.DrawImage(source, (width - scaledWidth) / 2, (height - scaledHeight) / 2, scaledWidth, scaledHeight);
                }
                return result;
            }
        }
    }
}
