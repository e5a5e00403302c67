using System;

namespace App
{
    /// <summary>What a GNSS record's bits say: an antenna height is given, the point is a base, it
    /// has projected coordinates, a reference, it is stored.</summary>
    [Flags]
    public enum ChannelFlags
    {
        None = 0,
        Antenna = 1,
        Base = 2,
        Projected = 4,
        Referenced = 8,
        Stored = 0x10
    }
}
