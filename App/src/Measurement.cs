using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// A value that may be unset: a height, an angle or a distance together with the flag that
    /// says whether it holds one. The files use several names for the value and for the flag;
    /// each set of names shares one storage, so all of them work as fields, ref and out too.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Measurement
    {
        [FieldOffset(0)] public double Value;
        [FieldOffset(0)] public double value;
        [FieldOffset(0)] public double Height;
        [FieldOffset(0)] public double Elevation;
        [FieldOffset(0)] public double Angle;
        [FieldOffset(0)] public double Distance;
        [FieldOffset(0)] public double Power;

        [FieldOffset(8)] public bool IsSet;
        [FieldOffset(8)] public bool isSet;
        [FieldOffset(8)] public bool HasValue;
        [FieldOffset(8)] public bool IsValid;
        [FieldOffset(8)] public bool Exists;
        [FieldOffset(8)] public bool Enabled;
        [FieldOffset(8)] public bool IsMeasured;
        [FieldOffset(8)] public bool IsUsed;

        /// <summary>True when the value was typed in rather than taken from the map or a
        /// receiver.</summary>
        [FieldOffset(9)] public bool IsManual;

        public Measurement(double value, bool isSet) : this()
        {
            Value = value;
            IsSet = isSet;
        }

        /// <summary>The value, as the reports read it.</summary>
        public static explicit operator double(Measurement measurement)
        {
            return measurement.Value;
        }

        /// <summary>A plain number is a value that is set.</summary>
        public static implicit operator Measurement(double value)
        {
            return new Measurement(value, true);
        }

        public void Clear()
        {
            Value = 0d;
            IsSet = false;
        }
    }
}
