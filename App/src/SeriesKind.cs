namespace App
{
    /// <summary>What an alignment is: not yet said, a centreline, or a box (a side line).</summary>
    public enum SeriesKind : short
    {
        Undefined,
        Cl,
        Box
    }
}
