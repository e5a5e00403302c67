using System;

namespace App
{
    /// <summary>
    /// The flag values are single bits and can be OR-ed together, so a field of this type may hold
    /// several bits at once. None (0) means no bit is set.
    /// </summary>
    [Flags]
    public enum StatusFlags
    {
        None,
        Bit0 = 1,
        Bit1 = 2,
        Bit2 = 4,
        Bit3 = 8,
        Bit4 = 0x10,
        Bit5 = 0x20,
        Bit6 = 0x40,
        Bit7 = 0x80,
        Bit8 = 0x100,
        Bit9 = 0x200,
        Bit10 = 0x400,
        Bit11 = 0x800,
        Bit12 = 0x1000,
        Bit13 = 0x2000,
        Bit14 = 0x4000,
        Bit15 = 0x8000,

        // What each bit shows on the map view, as SaveRecord (the view settings) names them.
        ShowScale = Bit0,
        ShowNorthArrow = Bit1,
        ShowGrid = Bit2,
        ShowCoordinates = Bit3,
        ShowStatus = Bit4,
        ShowToolbar = Bit5,
        ShowCompass = Bit6,
        ShowSatellites = Bit7,
        ShowTrack = Bit8,
        // A snapped pick waits for a second tap near it (CoordinateEditor.PickLocation).
        ConfirmSnap = Bit9,
        // The points screen's rows are one factor high, not two.
        Compact = Bit10,
        // The station set up is being changed (the free station, ItemDetailsView).
        Editing = Bit11
    }
}
