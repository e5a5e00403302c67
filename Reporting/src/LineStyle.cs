/*
 * Holds a text line's font size, bold flag and color, storing the color as a hex string built from
 * its red, green and blue channels only.
 */
using System.Drawing;

namespace Reporting
{
    public sealed class LineStyle
    {
        public bool Bold;
        public string ColorHex;
        public int FontSize;

        public LineStyle()
        {
            FontSize = 11;
            Bold = false;
            // Rebuilding from the channels drops alpha, as the other constructors do; size
            // defaults to 11.
            ColorHex = Reporting.ColorHex.ToHexString(Color.FromArgb(Color.Black.R, Color.Black.G, Color.Black.B));
        }

        public LineStyle(Color color, bool bold)
        {
            FontSize = 11;
            Bold = bold;
            ColorHex = Reporting.ColorHex.ToHexString(Color.FromArgb(color.R, color.G, color.B));
        }

        public LineStyle(int fontSize, Color color, bool bold)
        {
            FontSize = fontSize;
            Bold = bold;
            ColorHex = Reporting.ColorHex.ToHexString(Color.FromArgb(color.R, color.G, color.B));
        }
    }
}
