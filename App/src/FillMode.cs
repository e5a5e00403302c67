namespace App
{
    /// <summary>The background of a text drawn with ItemListView.DrawText; None draws the text
    /// alone.</summary>
    public enum FillMode
    {
        None
    }
}
