using System;
using System.Globalization;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace Reporting
{
    /// <summary>
    /// Angle, number and plane-geometry helpers for the exporters and LandXmlFile. Angles are in
    /// radians unless a name says degrees; bearings run clockwise from the +Y (north) axis, with X
    /// east. Numbers are written and read with the invariant culture, so '.' is the decimal point.
    /// </summary>
    internal static class AngleFormatter
    {
        private const double FullCircle = 2 * Math.PI;

        public static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Wraps an angle into [0, 2π).
        /// </summary>
        public static double Normalize(double radians)
        {
            double angle = radians % FullCircle;
            return angle < 0 ? angle + FullCircle : angle;
        }

        /// <summary>
        /// Wraps degrees into (-180, 180], so a longitude of 190 becomes -170 and a latitude keeps
        /// its sign.
        /// </summary>
        public static double NormalizeDegrees(double degrees)
        {
            double angle = degrees % 360.0;
            if (angle > 180.0)
            {
                return angle - 360.0;
            }
            return angle <= -180.0 ? angle + 360.0 : angle;
        }

        /// <summary>
        /// The angle as a number in the unit: radians stay, gradians are gon (400 a circle),
        /// Decimal, Default and Unknown leave the value as it is, and every other unit is degrees.
        /// </summary>
        public static double ToUnit(double radians, AngleUnit unit)
        {
            switch (unit)
            {
                case AngleUnit.Radians:
                case AngleUnit.Decimal:
                case AngleUnit.Default:
                case AngleUnit.Unknown:
                    return radians;
                case AngleUnit.Gradians:
                    return radians * 200.0 / Math.PI;
                default:
                    return ToDegrees(radians);
            }
        }

        /// <summary>
        /// Splits an angle into degrees, minutes and seconds, the seconds rounded to the given
        /// decimals with the carry passed on (59.9999995" with 6 decimals gives one more minute and
        /// 0"). A negative angle gives all three parts negative, so d + m/60 + s/3600 is the angle
        /// in degrees.
        /// </summary>
        public static void SplitAngle(double radians, int decimals, out double degrees, out double minutes, out double seconds)
        {
            double total = Math.Round(Math.Abs(ToDegrees(radians)) * 3600.0, decimals);
            degrees = Math.Floor(total / 3600.0);
            minutes = Math.Floor((total - (degrees * 3600.0)) / 60.0);
            seconds = Math.Round(total - (degrees * 3600.0) - (minutes * 60.0), decimals);
            if (radians < 0)
            {
                // Adding 0.0 turns -0 into 0, so a zero part never prints as "-0".
                degrees = -degrees + 0.0;
                minutes = -minutes + 0.0;
                seconds = -seconds + 0.0;
            }
        }

        /// <summary>
        /// Writes an angle in the unit. Degrees-minutes-seconds (also sxgrad) give "D MM SS.s…"
        /// with the seconds to the given decimals, degrees-minutes give "D MM.m…"; padded widens
        /// the degrees to three digits with zeros, and symbols writes °, ' and " instead of the
        /// spaces (DegMinSecSymbols always does). Every other unit writes ToUnit's number with the
        /// decimals, followed by ° for a degree unit when symbols is set. A negative angle starts
        /// with '-'.
        /// </summary>
        public static string Format(double radians, AngleUnit unit, int decimals, bool padded, bool symbols)
        {
            string sign = radians < 0 ? "-" : "";
            double degrees, minutes, seconds;
            symbols = symbols || (unit == AngleUnit.DegMinSecSymbols);
            switch (unit)
            {
                case AngleUnit.DegreesMinutesSeconds:
                case AngleUnit.DegMinSecSymbols:
                case AngleUnit.sxgrad:
                    SplitAngle(Math.Abs(radians), decimals, out degrees, out minutes, out seconds);
                    return sign + Part(degrees, padded ? 3 : 1, 0) + (symbols ? "°" : " ") + Part(minutes, 2, 0) + (symbols ? "'" : " ")
                        + Part(seconds, 2, decimals) + (symbols ? "\"" : "");
                case AngleUnit.DegreesMinutes:
                    minutes = Math.Round(Math.Abs(ToDegrees(radians)) * 60.0, decimals);
                    degrees = Math.Floor(minutes / 60.0);
                    return sign + Part(degrees, padded ? 3 : 1, 0) + (symbols ? "°" : " ") + Part(minutes - (degrees * 60.0), 2, decimals) + (symbols ? "'" : "");
                default:
                    bool inDegrees = (unit != AngleUnit.Radians) && (unit != AngleUnit.Gradians) && (unit != AngleUnit.Decimal)
                        && (unit != AngleUnit.Default) && (unit != AngleUnit.Unknown);
                    return ToUnit(radians, unit).ToString("F" + decimals, CultureInfo.InvariantCulture) + (symbols && inDegrees ? "°" : "");
            }
        }

        /// <summary>
        /// Format with the decimal separator chosen by decimalFormat.
        /// </summary>
        public static string FormatCoordinate(double radians, AngleUnit unit, DecimalFormat decimalFormat, int decimals, bool padded, bool symbols)
        {
            string text = Format(radians, unit, decimals, padded, symbols);
            return decimalFormat == DecimalFormat.Comma ? text.Replace('.', ',') : text;
        }

        /// <summary>
        /// Writes a number with the given decimals. Sexagesimal takes the value as degrees and
        /// packs it as D.MMSS… (12.5125 with 4 decimals gives "12.3045"). plusSign puts '+' before a
        /// positive value.
        /// </summary>
        public static string FormatNumber(double value, ExportFormat format, int decimals, bool plusSign)
        {
            if (format == ExportFormat.Sexagesimal)
            {
                double degrees, minutes, seconds;
                SplitAngle(ToRadians(value), Math.Max(decimals - 4, 0), out degrees, out minutes, out seconds);
                value = degrees + (minutes / 100.0) + (seconds / 10000.0);
            }
            string text = value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            return (plusSign && value > 0) ? "+" + text : text;
        }

        /// <summary>
        /// Reads a number written by FormatNumber in the same format; Sexagesimal unpacks D.MMSS…
        /// to degrees. Text that is not a number gives 0 with converted false.
        /// </summary>
        public static double ParseNumber(string text, ExportFormat format, out bool converted)
        {
            double value;
            converted = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            if (!converted)
            {
                return 0;
            }
            if (format == ExportFormat.Sexagesimal)
            {
                // Rounding the packed digits first keeps 12.3045 from splitting into 30' 44.99…".
                double packed = Math.Round(Math.Abs(value) * 10000.0, 6);
                double degrees = Math.Floor(packed / 10000.0);
                double minutes = Math.Floor((packed - (degrees * 10000.0)) / 100.0);
                double seconds = packed - (degrees * 10000.0) - (minutes * 100.0);
                value = Math.Sign(value) * (degrees + (minutes / 60.0) + (seconds / 3600.0));
            }
            return value;
        }

        /// <summary>
        /// Bearing of the vector (dx, dy), clockwise from +Y, in [0, 2π): (1, 0) gives π/2.
        /// </summary>
        public static double Bearing(double dx, double dy)
        {
            return Normalize(Math.Atan2(dx, dy));
        }

        /// <summary>
        /// The plane vector from (x1, y1) to (x2, y2): its components, the unit normal to its right
        /// (the side a positive offset lies on) and its length. A zero vector has a zero normal.
        /// </summary>
        public static void ComputeOffsets(double x1, double y1, double x2, double y2, out double dx, out double dy, out double normalX, out double normalY, out double length)
        {
            dx = x2 - x1;
            dy = y2 - y1;
            length = Math.Sqrt((dx * dx) + (dy * dy));
            normalX = length > 0 ? dy / length : 0;
            normalY = length > 0 ? -dx / length : 0;
        }

        /// <summary>
        /// Length of the arc of the given radius around the centre from start to end, turning
        /// clockwise (bearings growing) or anticlockwise; start equal to end gives 0.
        /// </summary>
        public static double TrueNorthAngle(double centerX, double centerY, double startX, double startY, double endX, double endY, double radius, bool clockwise)
        {
            double startBearing = Bearing(startX - centerX, startY - centerY);
            double endBearing = Bearing(endX - centerX, endY - centerY);
            return Math.Abs(radius) * Normalize(clockwise ? endBearing - startBearing : startBearing - endBearing);
        }

        /// <summary>
        /// The integer part padded with zeros to width, then the decimals.
        /// </summary>
        private static string Part(double value, int width, int decimals)
        {
            string text = value.ToString("F" + decimals, CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return text.PadLeft(text.Length + width - (point < 0 ? text.Length : point), '0');
        }
    }
}
