using System;
using System.Runtime.InteropServices;

namespace App
{
    // The fields go by two names each (ContactTrack's Azimuth and Measure), so both names share
    // one storage.
    [Serializable, StructLayout(LayoutKind.Explicit)]
    public struct AzimuthRecord
    {
        [FieldOffset(0)]
        public double Offset;
        [FieldOffset(8)]
        public Measurement Length;

        [FieldOffset(0)]
        public double Azimuth;
        [FieldOffset(8)]
        public Measurement Measure;
    }
}
