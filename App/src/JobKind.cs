namespace App
{
    /// <summary>The anchor kind of a measured extent (BoundsData.Anchor) and of a Job, stored as its number.</summary>
    internal enum JobKind
    {
        Default
    }
}
