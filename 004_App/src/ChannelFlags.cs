using System;

namespace App
{
    [Flags]
    public enum ChannelFlags
    {
        None = 0,
        Bit0 = 1,
        Bit1 = 2,
        Bit2 = 4,
        Bit3 = 8,
        Bit4 = 0x10,
        Bit5 = 0x20,
        Bit6 = 0x40,
        Bit7 = 0x80,
        Bit8 = 0x100,

        // What a GNSS record's bits say: an antenna height is given, the point is a base, it has
        // projected coordinates, a reference, it is stored.
        Antenna = Bit0,
        Base = Bit1,
        Projected = Bit2,
        Referenced = Bit3,
        Stored = Bit4
    }
}
