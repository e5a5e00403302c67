using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// A surveyed point: its plan position and its height, which may be unset. The files use
    /// several names for each part (X, x, X2, Easting, East, Longitude, Voltage; Y, y, Y2, Northing, North, Latitude, Current;
    /// Z and the others for the height); each set of names shares one storage, so all of them
    /// work as fields, ref and out too.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Point2D
    {
        [FieldOffset(0)] public double X;
        [FieldOffset(0)] public double x;
        [FieldOffset(0)] public double X2;
        [FieldOffset(0)] public double Easting;
        [FieldOffset(0)] public double Longitude;
        [FieldOffset(0)] public double Voltage;
        [FieldOffset(0)] public double East;
        [FieldOffset(0)] public double Distance;

        [FieldOffset(8)] public double Y;
        [FieldOffset(8)] public double y;
        [FieldOffset(8)] public double Y2;
        [FieldOffset(8)] public double Northing;
        [FieldOffset(8)] public double Latitude;
        [FieldOffset(8)] public double Current;
        [FieldOffset(8)] public double North;
        [FieldOffset(8)] public double Angle;

        [FieldOffset(16)] public Measurement Z;
        [FieldOffset(16)] public Measurement h;
        [FieldOffset(16)] public Measurement Height;
        [FieldOffset(16)] public Measurement Elevation;
        [FieldOffset(16)] public Measurement Extras;
        [FieldOffset(16)] public Measurement Attributes;
        [FieldOffset(16)] public Measurement Anchors;
        [FieldOffset(16)] public Measurement Style;
        [FieldOffset(16)] public Measurement Parameter;
        [FieldOffset(16)] public Measurement State;
        [FieldOffset(16)] public Measurement Data;
        [FieldOffset(16)] public Measurement Level;

        public Point2D(double x, double y, double z, bool hasZ) : this()
        {
            X = x;
            Y = y;
            Z = new Measurement(z, hasZ);
        }

        public void Reset()
        {
            X = 0d;
            Y = 0d;
            Z.Clear();
        }
    }

    /// <summary>A plan position without height, under the names its files use (X, x, X2; Y, y,
    /// Y2), each set sharing one storage.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Point2D2
    {
        [FieldOffset(0)] public double X;
        [FieldOffset(0)] public double x;
        [FieldOffset(0)] public double X2;

        [FieldOffset(8)] public double Y;
        [FieldOffset(8)] public double y;
        [FieldOffset(8)] public double Y2;

        public Point2D2(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        /// <summary>The plan position of a surveyed point (a stored point reads back as either).</summary>
        public static implicit operator Point2D2(Point2D point)
        {
            return new Point2D2(point.X, point.Y);
        }
    }
}
