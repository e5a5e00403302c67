namespace App
{
    public enum MessageCode
    {
        Auto,
        Custom = 1,
        Status = 2,
        Position = 3,
        Velocity = 4,
        Time = 5,
        Satellite = 6,
        Edit = 7,
        Raw = 8,
        Target = 9,
        Error = 10,

        /// <summary>A point was stored (its name, the text it was found by, its position and the
        /// position it was measured from).</summary>
        PointStored = 11,

        /// <summary>A point staked out and stored: to an object (Normal), a line (Outline) or an
        /// arc (Filled), with its station, offset and the point of the target nearest to it.</summary>
        Normal = 12,
        Outline = 13,
        Filled = 14,

        None = Auto
    }
}
