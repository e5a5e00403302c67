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

        // What each bit shows on the map view, as SaveRecord (the view settings) names them.
        ShowScale = 1,
        ShowNorthArrow = 2,
        ShowGrid = 4,
        ShowCoordinates = 8,
        ShowStatus = 0x10,
        ShowToolbar = 0x20,
        ShowCompass = 0x40,
        ShowSatellites = 0x80,
        ShowTrack = 0x100,
        // A snapped pick waits for a second tap near it (CoordinateEditor.PickLocation).
        ConfirmSnap = 0x200,
        // The points screen's rows are one factor high, not two.
        Compact = 0x400,
        // The station set up is being changed (the free station, ItemDetailsView).
        Editing = 0x800
    }
}
