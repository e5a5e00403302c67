namespace App
{
    /// <summary>The symbol ItemListView draws for a point: a cross in a circle (Normal, Default,
    /// Symbol), a filled dot (Marker, Current), a triangle (Station, Reference), an arrow head
    /// (Arrow), a target (Target) or a square (New).</summary>
    public enum DrawMode
    {
        Normal,
        Default,
        Symbol,
        Marker,
        Current,
        Reference,
        Station,
        Arrow,
        Target,
        New
    }
}
