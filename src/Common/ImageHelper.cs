/*
 * Scales an image to an exact width and height in a new Bitmap, without keeping the aspect ratio,
 * using high-quality bicubic interpolation. The caller owns the returned bitmap and must dispose
 * it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace InstallDesigner.Common
{
    /// <summary>
    /// Helper for Images
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Resize an image
        /// </summary>
        /// <param name="image">image</param>
        /// <param name="width">new width</param>
        /// <param name="height">new height</param>
        /// <returns>Resized bitmap</returns>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            // Copies the source DPI so the resized bitmap keeps the same resolution metadata.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes source pixels, including alpha, directly instead of blending
                // them onto the blank bitmap.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors the image when sampling beyond its edges, which avoids a
                    // faint fringe along the border when bicubic filtering reaches past the last
                    // pixel.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    // Maps the whole source, in pixels, onto the full destination rectangle.
                    graphics.DrawImage(image, destRect, 0, 0, image.Width,
                        image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
