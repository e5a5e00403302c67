using System;
using System.Globalization;

namespace App
{
    /// <summary>
    /// The values of the range/angle instrument's text records (TextProtocolConnection): each is a
    /// data word of 15 characters, the word index (2), four information characters of which the
    /// last is the unit, the sign and eight digits.
    /// </summary>
    internal static partial class GeodeticMath
    {
        /// <summary>A distance word's value in metres; the unit character says where the decimal
        /// point stands and whether the digits are feet: 0 mm, 1 1/1000 ft, 6 1/10 mm, 7 1/10000 ft,
        /// 8 1/100 mm.</summary>
        public static double ParseCoordinate(string word)
        {
            double value = WordValue(word);
            switch (word[5])
            {
                case '1': return value / 1000.0 * 0.3048;
                case '6': return value / 10000.0;
                case '7': return value / 10000.0 * 0.3048;
                case '8': return value / 100000.0;
                default: return value / 1000.0;
            }
        }

        /// <summary>An angle word's value in radians: unit 2 gon, 3 decimal degrees (both with five
        /// decimals), 4 degrees, minutes, seconds and tenths (DDDMMSSs), 5 mil (four decimals).</summary>
        public static double ParseShortCoordinate(string word)
        {
            double value = WordValue(word);
            switch (word[5])
            {
                case '2': return value / 100000.0 * Math.PI / 200.0;
                case '4':
                    double magnitude = Math.Abs(value);
                    double degrees = Math.Floor(magnitude / 100000.0);
                    double minutes = Math.Floor(magnitude / 1000.0) % 100.0;
                    double seconds = magnitude % 1000.0 / 10.0;
                    return Math.Sign(value) * (degrees + minutes / 60.0 + seconds / 3600.0) * Math.PI / 180.0;
                case '5': return value / 10000.0 * Math.PI / 3200.0;
                default: return value / 100000.0 * Math.PI / 180.0;
            }
        }

        // The signed digits of a word; digits that are not a number count as 0.
        private static double WordValue(string word)
        {
            long digits;
            if (!long.TryParse(word.Substring(7, 8), NumberStyles.None, CultureInfo.InvariantCulture, out digits))
            {
                return 0.0;
            }
            return word[6] == '-' ? -digits : digits;
        }
    }
}
