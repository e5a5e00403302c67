// Stand-in for the drawing code shared by the Resco mobile controls (not shipped): places and draws
// text, images and gradients by the 3 x 3 alignment that every Alignment enum of this stand-in encodes
// as row * 4 + column.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Resco.Controls
{
    internal static class Draw
    {
        internal static Rectangle Place(Size size, Rectangle r, int align)
        {
            return new Rectangle(r.X + (r.Width - size.Width) * (align & 3) / 2, r.Y + (r.Height - size.Height) * (align >> 2) / 2, size.Width, size.Height);
        }

        internal static void Text(Graphics g, string text, Font font, Color color, Rectangle r, int align)
        {
            if (string.IsNullOrEmpty(text) || color.A == 0 || font == null) return;
            using (var format = new StringFormat { Alignment = (StringAlignment)(align & 3), LineAlignment = (StringAlignment)(align >> 2) })
            using (var brush = new SolidBrush(color))
                g.DrawString(text, font, brush, r, format);
        }

        // autoTransparent: the colour of the top-left pixel is not drawn, as the mobile toolkits do.
        internal static void Image(Graphics g, Image image, Rectangle r, int align, bool stretch, bool autoTransparent, float alpha = 1f)
        {
            if (image == null) return;
            Rectangle to = stretch ? r : Place(image.Size, r, align);
            using (var attributes = new ImageAttributes())
            {
                if (autoTransparent && image is Bitmap bitmap) { Color key = bitmap.GetPixel(0, 0); attributes.SetColorKey(key, key); }
                if (alpha < 1f) attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha });
                g.DrawImage(image, to, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        // Two colours blend across the rectangle; four colours blend first to second over its first
        // half and third to fourth over the second half.
        internal static void Gradient(Graphics g, Rectangle r, Color[] colors, bool vertical)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            int halves = colors.Length / 2;
            for (int i = 0; i < halves; i++)
            {
                Rectangle part = vertical
                    ? Rectangle.FromLTRB(r.Left, r.Top + r.Height * i / halves, r.Right, r.Top + r.Height * (i + 1) / halves)
                    : Rectangle.FromLTRB(r.Left + r.Width * i / halves, r.Top, r.Left + r.Width * (i + 1) / halves, r.Bottom);
                if (part.Width <= 0 || part.Height <= 0) continue;
                using (var brush = new LinearGradientBrush(part, colors[2 * i], colors[2 * i + 1], vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
                    g.FillRectangle(brush, part);
            }
        }

        internal static void Fill(Graphics g, Color color, Rectangle r)
        {
            if (color.A == 0) return;
            using (var brush = new SolidBrush(color)) g.FillRectangle(brush, r);
        }
    }
}
