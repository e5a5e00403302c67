/*
 * Wraps a color and formats it as eight hexadecimal digits in alpha, blue, green, red order.
 */
using System.Drawing;

namespace App.Layout
{
    public struct HexColor
    {
        public Color Color;

        public string ToHexString()
        {
            string str;
            // For example, opaque red (A 255, R 255, G 0, B 0) gives "FF0000FF", because blue and
            // green come before red.
            byte alpha = this.Color.A;
            string text = alpha.ToString("X2");
            byte blue = this.Color.B;
            text += blue.ToString("X2");
            byte green = this.Color.G;
            text += green.ToString("X2");
            byte red = this.Color.R;
            str = text + red.ToString("X2");
            return str;
        }
    }
}
