namespace App
{
    /// <summary>The entries a screen highlights: a selection of the drawing's entries (the
    /// screens that filter them make it).</summary>
    internal sealed partial class EntryHighlight
    {
    }
}
