namespace App
{
    /// <summary>The pen of a line drawn with ItemListView.DrawLine.</summary>
    public enum PenStyle
    {
        Solid
    }
}
