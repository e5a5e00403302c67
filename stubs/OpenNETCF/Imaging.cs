// Stand-in for OpenNETCF.Drawing.Imaging (OpenNETCF Smart Device Framework, not shipped), the wrapper of
// the Windows CE imaging API: loads an image file through System.Drawing and draws it onto a device
// context. Methods return 0 (S_OK) on success, as the COM calls they stand for do.
using System;
using System.Drawing;

namespace OpenNETCF.Drawing.Imaging
{
    /// <summary>A rectangle by its edges.</summary>
    public class RECT
    {
        public int left, top, right, bottom;

        public RECT(Rectangle r) { left = r.Left; top = r.Top; right = r.Right; bottom = r.Bottom; }
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
        public double Xdpi;
    }

    public interface IImage
    {
        int GetImageInfo(out ImageInfo info);

        /// <summary>Draws the part src of the image (in 0.01 mm; null for all of it) into dst (pixels).</summary>
        int Draw(IntPtr hdc, RECT dst, RECT src);
    }

    public interface ImagingFactory
    {
        int CreateImageFromFile(string fileName, out IImage image);
    }

    public class ImagingFactoryClass : ImagingFactory
    {
        public int CreateImageFromFile(string fileName, out IImage image)
        {
            image = new BitmapImage(new Bitmap(fileName));
            return 0;
        }

        sealed class BitmapImage : IImage
        {
            readonly Bitmap bitmap;
            public BitmapImage(Bitmap bitmap) { this.bitmap = bitmap; }

            public int GetImageInfo(out ImageInfo info)
            {
                info = new ImageInfo { Width = (uint)bitmap.Width, Height = (uint)bitmap.Height, Xdpi = bitmap.HorizontalResolution };
                return 0;
            }

            public int Draw(IntPtr hdc, RECT dst, RECT src)
            {
                Rectangle from = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                if (src != null)
                {
                    double x = bitmap.HorizontalResolution / 2540d, y = x;
                    from = Rectangle.FromLTRB((int)Math.Round(src.left * x), (int)Math.Round(src.top * y), (int)Math.Round(src.right * x), (int)Math.Round(src.bottom * y));
                }
                using (Graphics g = Graphics.FromHdc(hdc))
                    g.DrawImage(bitmap, Rectangle.FromLTRB(dst.left, dst.top, dst.right, dst.bottom), from, GraphicsUnit.Pixel);
                return 0;
            }
        }
    }
}
