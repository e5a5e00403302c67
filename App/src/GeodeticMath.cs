using System;

namespace App
{
    /// <summary>
    /// The survey computations of a total-station reading: the point a reading gives from its
    /// station, and the atmospheric correction of its distance.
    /// </summary>
    internal static partial class GeodeticMath
    {
        /// <summary>The earth's mean radius in metres, for the curvature of long sights.</summary>
        private const double EarthRadius = 6378000.0;

        /// <summary>
        /// The point a reading gives: from the station's position and instrument height, the
        /// target height, the horizontal angle (turned by the station's orientation to a bearing
        /// from north, clockwise), the zenith angle and the slope distance (radians, metres).
        /// The distance is first corrected by ppm; when reduce is set the height difference takes
        /// the earth's curvature less refraction (coefficient refraction) and the horizontal
        /// distance the scale correction (in ppm). The point has a height when the station has
        /// one. False, with the station's position, when there is no distance.
        /// </summary>
        public static bool Propagate(Point2D station, double stationHeight, double targetHeight, double horizontalAngle, double orientation, double zenithAngle, double slopeDistance, bool reduce, double ppm, double refraction, double scalePpm, out Point2D point)
        {
            point = station;
            if (slopeDistance <= 0.0)
            {
                return false;
            }
            double distance = slopeDistance * (1.0 + ppm * 1e-6);
            double horizontal = distance * Math.Sin(zenithAngle);
            double vertical = distance * Math.Cos(zenithAngle);
            if (reduce)
            {
                vertical += (1.0 - refraction) * horizontal * horizontal / (2.0 * EarthRadius);
                horizontal *= 1.0 + scalePpm * 1e-6;
            }
            double bearing = orientation + horizontalAngle;
            point.X = station.X + horizontal * Math.Sin(bearing);
            point.Y = station.Y + horizontal * Math.Cos(bearing);
            point.Z = new Measurement(station.Z.Value + stationHeight + vertical - targetHeight, station.Z.HasValue);
            return true;
        }

        /// <summary>
        /// The atmospheric correction of a measured distance in ppm for the air's temperature
        /// (degrees Celsius), pressure (hPa) and relative humidity (%), 0 in standard air
        /// (12 degrees, 1013.25 hPa, 60%). 0 when apply is clear.
        /// </summary>
        public static double ComputeCorrectionPpm(bool apply, double temperature, double pressure, double humidity)
        {
            if (!apply)
            {
                return 0.0;
            }
            return Refractivity(12.0, 1013.25, 60.0) - Refractivity(temperature, pressure, humidity);
        }

        // The group refractivity of the air (ppm) for a red measuring beam.
        private static double Refractivity(double temperature, double pressure, double humidity)
        {
            double alpha = 1.0 + temperature / 273.15;
            double vapour = humidity / 100.0 * 6.1078 * Math.Pow(10.0, 7.5 * temperature / (237.3 + temperature));
            return 0.29525 * pressure / alpha - 0.04126 * vapour / alpha;
        }
    }
}
