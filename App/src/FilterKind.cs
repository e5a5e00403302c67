namespace App
{
    /// <summary>What an entry of the drawing is, or how it came to be: a plain one, picked,
    /// a reference, a point, measured, imported from another drawing.</summary>
    public enum FilterKind : short
    {
        Standard,
        Selected,
        Reference,
        Points,
        Point,
        Measured,
        Imported,
        c97b8b97e1d32740f9e7e936195938636,
        cd227c64d9438585e343e6fd6e6a77af3,
        cde2bd776b6d63e32910914c654b9f225,
        cf7224185b8c8607a2bf1736bc67fc6ea
    }
}
