namespace Geometry
{
    using System;

    /// <summary>
    /// A point or direction in a plane.
    /// </summary>
    public struct Vector2
    {
        private double x;
        private double y;

        public Vector2(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Zero => new Vector2(0, 0);

        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        public double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        /// <summary>
        /// The direction from u to v in radians, counter-clockwise from +X, in [0, 2π): from (0,0)
        /// to (1,1) it is π/4.
        /// </summary>
        public static double AngleBetween(Vector2 u, Vector2 v)
        {
            double angle = Math.Atan2(v.y - u.y, v.x - u.x);
            return angle < 0 ? angle + (2 * Math.PI) : angle;
        }

        public static Vector2 operator +(Vector2 u, Vector2 v)
        {
            return new Vector2(u.x + v.x, u.y + v.y);
        }

        public static Vector2 operator -(Vector2 u, Vector2 v)
        {
            return new Vector2(u.x - v.x, u.y - v.y);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}", this.x, this.y);
        }
    }
}
