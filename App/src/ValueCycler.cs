using System.Globalization;

namespace App
{
    /// <summary>
    /// Steps a name or value through its trailing number (DataImporter.ValueCycler, used by the
    /// left and right keys of the entry boxes): "P9" goes to "P10" and back to "P9", and a number
    /// written with zeros in front keeps its width ("P009" to "P010"). Text without a trailing number, or whose
    /// number would go below zero, gives "" so the caller keeps its text.
    /// </summary>
    public sealed class ValueCycler
    {
        public string Next(string text)
        {
            return Step(text, 1);
        }

        public string Previous(string text)
        {
            return Step(text, -1);
        }

        private static string Step(string text, int step)
        {
            int start = text.Length;
            while (start > 0 && char.IsDigit(text[start - 1]))
            {
                start--;
            }
            string digits = text.Substring(start);
            long number;
            if (digits.Length == 0 || !long.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out number) || number + step < 0)
            {
                return "";
            }
            string stepped = (number + step).ToString(CultureInfo.InvariantCulture);
            if (digits[0] == '0')
            {
                stepped = stepped.PadLeft(digits.Length, '0');
            }
            return text.Substring(0, start) + stepped;
        }
    }
}
