using System;
using System.Drawing;
using System.Globalization;

namespace Import
{
    /// <summary>
    /// The display scale the dialog lays itself out by, its small font, and the number and name
    /// helpers the readers share. Numbers are read with either '.' or ',' as the decimal separator.
    /// </summary>
    internal static class Shared
    {
        /// <summary>The factor that turns the layouts' QVGA units into pixels (2 on a VGA
        /// device); the host sets its own.</summary>
        public static int Scale = 2;

        public const string NewLine = "\r\n";
        public const string LINE_BREAK = NewLine;

        private static Font smallFont;
        private static int smallFontScale;

        public static Font SmallFont
        {
            get
            {
                if (smallFont == null || smallFontScale != Scale)
                {
                    smallFont = new Font(FontFamily.GenericSansSerif, 11f * Scale, FontStyle.Regular, GraphicsUnit.Pixel);
                    smallFontScale = Scale;
                }
                return smallFont;
            }
        }

        /// <summary>Text that is no number gives 0 and sets error.</summary>
        public static double ParseDouble(string text, out bool error)
        {
            double value = 0d;
            error = text == null || !double.TryParse(text.Trim().Replace(',', '.'),
                NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return error ? 0d : value;
        }

        public static double ParseDouble(string text)
        {
            bool error;
            return ParseDouble(text, out error);
        }

        public static double ToDouble(string text) { return ParseDouble(text); }

        /// <summary>Text that is no whole number gives 0 and sets error.</summary>
        public static int ParseInt(string text, out bool error)
        {
            int value = 0;
            error = text == null || !int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return error ? 0 : value;
        }

        public static int ToInteger(string text)
        {
            bool error;
            return ParseInt(text, out error);
        }

        /// <summary>
        /// The name after this one: the number it ends in counts up, keeping its width ("S09" gives
        /// "S10", "S99" gives "S100"); a name without one gets "1" appended.
        /// </summary>
        public static string NextName(string name)
        {
            int start = name.Length;
            while (start > 0 && char.IsDigit(name[start - 1]))
            {
                start--;
            }
            if (start == name.Length)
            {
                return name + "1";
            }
            string digits = name.Substring(start);
            string next = (decimal.Parse(digits, CultureInfo.InvariantCulture) + 1).ToString(CultureInfo.InvariantCulture);
            return name.Substring(0, start) + next.PadLeft(digits.Length, '0');
        }
    }
}
