using System;

namespace App
{
    /// <summary>
    /// The station computations of the free station (ItemDetailsView): the horizontal and vertical
    /// parts of a reading, the station from two readings to known points, and the station from
    /// the angles between three known points (resection). Directions and bearings count
    /// clockwise from north, in radians.
    /// </summary>
    internal static partial class GeodeticMath
    {
        /// <summary>
        /// The horizontal distance of a reading: the slope distance corrected by the atmospheric
        /// correction (ppm) times the sine of the zenith angle; when reduce is set it also takes
        /// the grid scale factor (1 or 0: none). The refraction coefficient only bears on the
        /// height (ComputeVerticalOffset).
        /// </summary>
        public static double ComputeRange(double slopeDistance, double zenithAngle, bool reduce, double refraction, double scaleFactor, double atmospheric)
        {
            double horizontal = slopeDistance * (1.0 + atmospheric * 1e-6) * Math.Sin(zenithAngle);
            if (reduce && scaleFactor > 0.0)
            {
                horizontal *= scaleFactor;
            }
            return horizontal;
        }

        /// <summary>
        /// The height difference from the instrument to the target of a reading; when reduce is
        /// set it takes the earth's curvature less refraction (coefficient refraction).
        /// </summary>
        public static double ComputeVerticalOffset(double slopeDistance, double zenithAngle, bool reduce, double refraction)
        {
            double vertical = slopeDistance * Math.Cos(zenithAngle);
            if (reduce)
            {
                double horizontal = slopeDistance * Math.Sin(zenithAngle);
                vertical += (1.0 - refraction) * horizontal * horizontal / (2.0 * EarthRadius);
            }
            return vertical;
        }

        /// <summary>Resets the filter of readings: the program keeps none (readings are taken as measured), so there is nothing to reset.</summary>
        public static void ResetFilter()
        {
        }

        /// <summary>
        /// The station from readings to two known points: the directions read to them and the
        /// horizontal distances where measured (IsSet). With both distances the station is where
        /// the two circles cross, with one where its circle crosses the arc from which the two
        /// points are seen under the angle between the directions; of the crossings the one that
        /// sees the points in the order read is taken. False with no distance, or when nothing
        /// fits.
        /// </summary>
        public static bool TryComputeArcPoint(double x1, double y1, double x2, double y2, double direction1, Measurement range1, double direction2, Measurement range2, out double x, out double y)
        {
            x = 0.0;
            y = 0.0;
            double angle = Geometry.NormalizeAngle(direction2 - direction1);
            Point2D first = new Point2D(x1, y1, 0.0, false);
            Point2D second = new Point2D(x2, y2, 0.0, false);
            Point2D a, b;
            int count;
            if (range1.IsSet && range2.IsSet)
            {
                count = Geometry.CircleIntersections(first, range1.Value, second, range2.Value, out a, out b);
            }
            else if (range1.IsSet || range2.IsSet)
            {
                double cx, cy, radius;
                if (!AngleCircle(x1, y1, x2, y2, angle, out cx, out cy, out radius))
                {
                    return false;
                }
                Point2D center = new Point2D(cx, cy, 0.0, false);
                count = range1.IsSet
                    ? Geometry.CircleIntersections(first, range1.Value, center, radius, out a, out b)
                    : Geometry.CircleIntersections(second, range2.Value, center, radius, out a, out b);
            }
            else
            {
                return false;
            }
            double best = double.MaxValue;
            for (int i = 0; i < count; i++)
            {
                Point2D candidate = i == 0 ? a : b;
                double seen = Geometry.NormalizeAngle(Geometry.Bearing(candidate.X, candidate.Y, x2, y2) - Geometry.Bearing(candidate.X, candidate.Y, x1, y1));
                double miss = Geometry.NormalizeAngle(seen - angle);
                miss = Math.Min(miss, 2.0 * Math.PI - miss);
                // Only the sense of the angle picks the crossing; with two distances its size
                // need not match the directions.
                if (miss < Math.PI / 2.0 && miss < best)
                {
                    best = miss;
                    x = candidate.X;
                    y = candidate.Y;
                }
            }
            return best < double.MaxValue;
        }

        /// <summary>
        /// Resection: the station that sees the second point alpha clockwise from the first and the
        /// third beta clockwise from the second. Each angle puts the station on a circle through
        /// its two points; the circles meet at the second point and at the station. False when the
        /// station and the points lie on one circle, or an angle is 0 or a half turn.
        /// </summary>
        public static bool TryIntersectBearings(double x1, double y1, double x2, double y2, double x3, double y3, double alpha, double beta, out double x, out double y)
        {
            x = 0.0;
            y = 0.0;
            double c1x, c1y, r1, c2x, c2y, r2;
            if (!AngleCircle(x1, y1, x2, y2, alpha, out c1x, out c1y, out r1) || !AngleCircle(x2, y2, x3, y3, beta, out c2x, out c2y, out r2))
            {
                return false;
            }
            double footX, footY, along, across;
            if (Geometry.CenterDistance(c1x, c1y, c2x, c2y) < 1e-9 * (r1 + r2)
                || !Geometry.SolveTangentParams(c1x, c1y, c2x, c2y, x2, y2, out footX, out footY, out along, out across))
            {
                return false;
            }
            // The second meeting point is the second point mirrored in the line of the centres.
            x = 2.0 * footX - x2;
            y = 2.0 * footY - y2;
            return true;
        }

        // The circle of the points that see the chord from the first point to the second under
        // the clockwise angle given: its centre lies on the chord's bisector, right of the chord
        // by half the chord over the angle's tangent.
        private static bool AngleCircle(double x1, double y1, double x2, double y2, double angle, out double cx, out double cy, out double radius)
        {
            double ux, uy, nx, ny, length;
            Geometry.GetCircleAngles(x1, y1, x2, y2, out ux, out uy, out nx, out ny, out length);
            double sine = Math.Sin(angle);
            cx = 0.0;
            cy = 0.0;
            radius = 0.0;
            if (length == 0.0 || Math.Abs(sine) < 1e-12)
            {
                return false;
            }
            double offset = length / 2.0 * Math.Cos(angle) / sine;
            cx = (x1 + x2) / 2.0 + uy * offset;
            cy = (y1 + y2) / 2.0 - ux * offset;
            radius = Math.Abs(length / (2.0 * sine));
            return true;
        }
    }
}
