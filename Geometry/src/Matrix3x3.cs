namespace Geometry
{
    using System;

    /// <summary>
    /// A 3 × 3 matrix, row by row: M11 M12 M13 is the first row.
    /// </summary>
    public struct Matrix3x3
    {
        private readonly double m11, m12, m13, m21, m22, m23, m31, m32, m33;

        public Matrix3x3(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            this.m11 = m11; this.m12 = m12; this.m13 = m13;
            this.m21 = m21; this.m22 = m22; this.m23 = m23;
            this.m31 = m31; this.m32 = m32; this.m33 = m33;
        }

        public double M11 => this.m11;
        public double M12 => this.m12;
        public double M13 => this.m13;
        public double M21 => this.m21;
        public double M22 => this.m22;
        public double M23 => this.m23;
        public double M31 => this.m31;
        public double M32 => this.m32;
        public double M33 => this.m33;

        /// <summary>
        /// The frame turned by angle radians about Z, rows being its axes: the first row is
        /// (cos, sin, 0), the new X axis.
        /// </summary>
        public static Matrix3x3 RotationZ(double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            return new Matrix3x3(cos, sin, 0, -sin, cos, 0, 0, 0, 1);
        }

        public Matrix3x3 Transpose()
        {
            return new Matrix3x3(this.m11, this.m21, this.m31, this.m12, this.m22, this.m32, this.m13, this.m23, this.m33);
        }

        public static Matrix3x3 Multiply(Matrix3x3 a, Matrix3x3 b)
        {
            return new Matrix3x3(
                (a.m11 * b.m11) + (a.m12 * b.m21) + (a.m13 * b.m31), (a.m11 * b.m12) + (a.m12 * b.m22) + (a.m13 * b.m32), (a.m11 * b.m13) + (a.m12 * b.m23) + (a.m13 * b.m33),
                (a.m21 * b.m11) + (a.m22 * b.m21) + (a.m23 * b.m31), (a.m21 * b.m12) + (a.m22 * b.m22) + (a.m23 * b.m32), (a.m21 * b.m13) + (a.m22 * b.m23) + (a.m23 * b.m33),
                (a.m31 * b.m11) + (a.m32 * b.m21) + (a.m33 * b.m31), (a.m31 * b.m12) + (a.m32 * b.m22) + (a.m33 * b.m32), (a.m31 * b.m13) + (a.m32 * b.m23) + (a.m33 * b.m33));
        }

        public static Vector3 Multiply(Matrix3x3 a, Vector3 v)
        {
            return new Vector3(
                (a.m11 * v.X) + (a.m12 * v.Y) + (a.m13 * v.Z),
                (a.m21 * v.X) + (a.m22 * v.Y) + (a.m23 * v.Z),
                (a.m31 * v.X) + (a.m32 * v.Y) + (a.m33 * v.Z));
        }
    }
}
