using System;

namespace Import
{
    /// <summary>
    /// Plane geometry of the readers. Angles are radians; a bearing runs clockwise from the +Y
    /// (north) axis with X east, in [0, 2π), the way the alignment callbacks take it.
    /// </summary>
    internal static class MathUtil
    {
        public static bool IsZero(double value, double tolerance)
        {
            return Math.Abs(value) < tolerance;
        }

        public static double Magnitude(double dx, double dy)
        {
            return Math.Sqrt((dx * dx) + (dy * dy));
        }

        /// <summary>
        /// The vector from (x1, y1) to (x2, y2): its components, the unit normal to its right
        /// (normalX, normalY) and its length. A zero vector has a zero normal.
        /// </summary>
        public static void ComputeOffsets(double x1, double y1, double x2, double y2, out double dx, out double dy, out double normalX, out double normalY, out double length)
        {
            dx = x2 - x1;
            dy = y2 - y1;
            length = Magnitude(dx, dy);
            normalX = length > 0 ? dy / length : 0;
            normalY = length > 0 ? -dx / length : 0;
        }

        /// <summary>An azimuth read from a file, in degrees, as radians.</summary>
        public static double ConvertAngle(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// The chord from (x1, y1) to (x2, y2): its components, the quadrant (1 north-east to 4
        /// north-west, clockwise) of its bearing and of the reverse bearing, and its bearing.
        /// </summary>
        public static void EndSegments(double x1, double y1, double x2, double y2, out double dx, out double dy, out double startQuadrant, out double endQuadrant, out double bearing)
        {
            dx = x2 - x1;
            dy = y2 - y1;
            bearing = Azimuth_Original_Route(dx, dy);
            startQuadrant = Quadrant(bearing);
            endQuadrant = Quadrant(Azimuth_Original_Route(-dx, -dy));
        }

        /// <summary>The bearing of the vector (dx, dy): (1, 0) gives π/2.</summary>
        public static double Azimuth_Original_Route(double dx, double dy)
        {
            double angle = Math.Atan2(dx, dy);
            return angle < 0 ? angle + (2 * Math.PI) : angle;
        }

        private static double Quadrant(double bearing)
        {
            return Math.Min(4, Math.Floor(bearing / (Math.PI / 2)) + 1);
        }
    }
}
