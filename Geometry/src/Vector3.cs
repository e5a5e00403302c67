namespace Geometry
{
    using System;

    /// <summary>
    /// A point or direction in space. A struct, so a local copy can be changed one coordinate at a
    /// time while a file is read.
    /// </summary>
    public struct Vector3
    {
        private double x;
        private double y;
        private double z;

        public Vector3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Zero => new Vector3(0, 0, 0);

        public static Vector3 UnitX => new Vector3(1, 0, 0);

        public static Vector3 UnitY => new Vector3(0, 1, 0);

        public static Vector3 UnitZ => new Vector3(0, 0, 1);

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

        public double Z
        {
            get { return this.z; }
            set { this.z = value; }
        }

        public static double DotProduct(Vector3 u, Vector3 v)
        {
            return (u.x * v.x) + (u.y * v.y) + (u.z * v.z);
        }

        public static Vector3 CrossProduct(Vector3 u, Vector3 v)
        {
            return new Vector3((u.y * v.z) - (u.z * v.y), (u.z * v.x) - (u.x * v.z), (u.x * v.y) - (u.y * v.x));
        }

        public static double DistanceTo(Vector3 u, Vector3 v)
        {
            return (v - u).Modulus();
        }

        public static Vector3 Midpoint(Vector3 u, Vector3 v)
        {
            return new Vector3((u.x + v.x) * 0.5, (u.y + v.y) * 0.5, (u.z + v.z) * 0.5);
        }

        /// <summary>
        /// True when the dot product is zero within Geometry2's tolerance.
        /// </summary>
        public static bool ArePerpendicular(Vector3 u, Vector3 v)
        {
            return Geometry2.IsZero(DotProduct(u, v));
        }

        public double Modulus()
        {
            return Math.Sqrt(DotProduct(this, this));
        }

        /// <summary>
        /// Scales this vector to unit length in place; a zero vector stays zero.
        /// </summary>
        public void Normalize()
        {
            double modulus = this.Modulus();
            if (Geometry2.IsZero(modulus))
            {
                return;
            }
            this.x /= modulus;
            this.y /= modulus;
            this.z /= modulus;
        }

        public bool IsApproximately(Vector3 other)
        {
            return Geometry2.IsZero(this.x - other.x) && Geometry2.IsZero(this.y - other.y) && Geometry2.IsZero(this.z - other.z);
        }

        public static Vector3 operator +(Vector3 u, Vector3 v)
        {
            return new Vector3(u.x + v.x, u.y + v.y, u.z + v.z);
        }

        public static Vector3 operator -(Vector3 u, Vector3 v)
        {
            return new Vector3(u.x - v.x, u.y - v.y, u.z - v.z);
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", this.x, this.y, this.z);
        }
    }
}
