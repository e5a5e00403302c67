/*
 * Turns a Color into a "#RRGGBB" string of uppercase hex digits, dropping alpha, or into an empty
 * string for Color.Empty.
 */
namespace Reporting
{
    public sealed class ColorHex
    {
        private ColorHex()
        {
        }

        public static string ToHexString(System.Drawing.Color color)
        {
            if (color.IsEmpty)
            {
                return string.Empty;
            }
            return FormatRgb(color.R, color.G, color.B);
        }

        private static char HexDigit(int value)
        {
            // Maps 0–9 to '0'–'9' (48 + value) and 10–15 to 'A'–'F' (55 + value).
            return (char)(value > 9 ? 55 + value : 48 + value);
        }

        private static string FormatRgb(int red, int green, int blue)
        {
            const int Length = 7;

            var chars = new char[Length];
            chars[0] = '#';
            // Shift binds tighter than &, so this is the high nibble: red 200 gives 12, 'C', then
            // 200 & 15 gives 8, '8'.
            chars[1] = HexDigit(red >> 4 & 15);
            chars[2] = HexDigit(red & 15);
            chars[3] = HexDigit(green >> 4 & 15);
            chars[4] = HexDigit(green & 15);
            chars[5] = HexDigit(blue >> 4 & 15);
            chars[6] = HexDigit(blue & 15);
            return new string(chars);
        }
    }
}
