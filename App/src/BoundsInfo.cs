using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// Three numbers that travel together: a position fix (latitude, longitude, altitude) and the
    /// same triple under the other names the files give it. Each set of names shares one storage,
    /// so all of them work as fields, ref and out too.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct BoundsInfo
    {
        [FieldOffset(0)] public double Latitude;
        [FieldOffset(0)] public double c413f47af286f9d512403a8a9f19a3440;
        [FieldOffset(0)] public double Minimum;
        [FieldOffset(0)] public double Width;
        [FieldOffset(0)] public double Current;
        [FieldOffset(0)] public double Y;

        [FieldOffset(8)] public double Longitude;
        [FieldOffset(8)] public double ce214b1f3b1269bbb0b75bfaf888736ca;
        [FieldOffset(8)] public double Maximum;
        [FieldOffset(8)] public double Scale;
        [FieldOffset(8)] public double Voltage;
        [FieldOffset(8)] public double X;

        [FieldOffset(16)] public double Altitude;
        [FieldOffset(16)] public double cd40f84429abb7059c9af19addd78c97b;
        [FieldOffset(16)] public double Height;
        [FieldOffset(16)] public double Value;
        [FieldOffset(16)] public double Z;

        /// <summary>The altitude as a value that may be unset (its flag is kept beside it).</summary>
        [FieldOffset(16)] public Measurement Level;

        /// <summary>True when other holds the same three numbers.</summary>
        public bool SameAs(BoundsInfo other)
        {
            return Latitude == other.Latitude && Longitude == other.Longitude && Altitude == other.Altitude;
        }
    }
}
