namespace App
{
    /// <summary>What a value editor or indicator edits or shows, and how: the kind of angle
    /// (azimuth, horizontal, vertical), a length, a linked or read-only value.</summary>
    public enum EditMode
    {
        None,
        Standard,
        Extended,
        Azimuth,
        Horizontal,
        Vertical,
        Length,
        Linked,
        Line,
        Point,
        ReadOnly
    }
}
