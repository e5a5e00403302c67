using System;

namespace App
{
    internal static partial class GeodeticMath
    {
        public const double Wgs84SemiMajorAxis = 6378137.0;
        public const double Wgs84InverseFlattening = 298.257223563;

        /// <summary>The earth-centred position of a WGS 84 geographic one (radians, metres).</summary>
        public static Vector3 GeodeticToCartesian(BoundsInfo position)
        {
            return GeodeticToCartesian(position.Latitude, position.Longitude, position.Altitude, Wgs84SemiMajorAxis, Wgs84InverseFlattening);
        }

        /// <summary>The earth-centred position of a geographic one (radians, metres) on the
        /// ellipsoid given.</summary>
        public static Vector3 GeodeticToCartesian(double latitude, double longitude, double height, double semiMajorAxis, double inverseFlattening)
        {
            double e2 = EccentricitySquared(inverseFlattening);
            double sin = Math.Sin(latitude);
            double n = semiMajorAxis / Math.Sqrt(1d - e2 * sin * sin);
            return new Vector3
            {
                X = (n + height) * Math.Cos(latitude) * Math.Cos(longitude),
                Y = (n + height) * Math.Cos(latitude) * Math.Sin(longitude),
                Z = (n * (1d - e2) + height) * sin
            };
        }

        /// <summary>The geographic position (radians, metres) of an earth-centred one on the
        /// ellipsoid given.</summary>
        public static void CartesianToGeodetic(Vector3 point, double semiMajorAxis, double inverseFlattening, out double latitude, out double longitude, out double height)
        {
            double e2 = EccentricitySquared(inverseFlattening);
            double p = Math.Sqrt(point.X * point.X + point.Y * point.Y);
            longitude = Math.Atan2(point.Y, point.X);
            latitude = Math.Atan2(point.Z, p * (1d - e2));
            height = 0d;
            for (int i = 0; i < 10; i++)
            {
                double sin = Math.Sin(latitude);
                double n = semiMajorAxis / Math.Sqrt(1d - e2 * sin * sin);
                height = p / Math.Cos(latitude) - n;
                latitude = Math.Atan2(point.Z, p * (1d - e2 * n / (n + height)));
            }
        }

        public static double EccentricitySquared(double inverseFlattening)
        {
            double f = 1d / inverseFlattening;
            return f * (2d - f);
        }
    }
}
