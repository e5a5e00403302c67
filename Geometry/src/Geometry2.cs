namespace Geometry
{
    using System;

    /// <summary>
    /// Angle, tolerance and coordinate-system helpers shared by the drawing objects, the reader and
    /// the writer.
    /// </summary>
    public static class Geometry2
    {
        /// <summary>
        /// Below this magnitude a value counts as zero.
        /// </summary>
        public const double Epsilon = 1e-12;

        /// <summary>
        /// The two coordinate systems a point can be given in: DefaultOffset is the world system,
        /// DefaultScale the object system of a plane given by its normal (points stored in a
        /// file for planar objects are in the object system).
        /// </summary>
        public enum Defaults
        {
            DefaultOffset,
            DefaultScale
        }

        public static bool IsZero(double value)
        {
            return value >= -Epsilon && value <= Epsilon;
        }

        /// <summary>
        /// Wraps an angle in degrees into [0, 360): -90 gives 270 and 450 gives 90.
        /// </summary>
        public static double NormalizeAngle(double angle)
        {
            double normalized = angle % 360.0;
            return normalized < 0 ? normalized + 360.0 : normalized;
        }

        /// <summary>
        /// The object system of a plane, by the arbitrary-axis rule of the exchange format: X is
        /// world Y × normal when the normal is within 1/64 of world Z, else world Z × normal; Y is
        /// normal × X. The rows of the result are the unit X, Y and Z axes, so multiplying by it
        /// takes world coordinates into the object system and its transpose goes back.
        /// </summary>
        public static Matrix3x3 ArbitraryAxis(Vector3 normal)
        {
            normal.Normalize();
            Vector3 axisX = (Math.Abs(normal.X) < 1.0 / 64.0 && Math.Abs(normal.Y) < 1.0 / 64.0)
                ? Vector3.CrossProduct(Vector3.UnitY, normal)
                : Vector3.CrossProduct(Vector3.UnitZ, normal);
            axisX.Normalize();
            Vector3 axisY = Vector3.CrossProduct(normal, axisX);
            axisY.Normalize();
            return new Matrix3x3(axisX.X, axisX.Y, axisX.Z, axisY.X, axisY.Y, axisY.Z, normal.X, normal.Y, normal.Z);
        }

        /// <summary>
        /// Takes a point from one system to the other for the plane with the given normal.
        /// </summary>
        public static Vector3 Transform(Vector3 point, Vector3 normal, Defaults from, Defaults to)
        {
            if (from == to)
            {
                return point;
            }
            Matrix3x3 axes = ArbitraryAxis(normal);
            return Matrix3x3.Multiply(from == Defaults.DefaultOffset ? axes : axes.Transpose(), point);
        }

        /// <summary>
        /// Takes a plane point between a system turned by rotation radians and the unturned one:
        /// from object to world the point turns by +rotation, back by -rotation.
        /// </summary>
        public static Vector2 Transform(Vector2 point, double rotation, Defaults from, Defaults to)
        {
            if (from == to)
            {
                return point;
            }
            double angle = from == Defaults.DefaultScale ? rotation : -rotation;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            return new Vector2((point.X * cos) - (point.Y * sin), (point.X * sin) + (point.Y * cos));
        }
    }
}
