namespace App
{
    /// <summary>How ItemListView shows its items: Details labels each point with its name, Compact
    /// leaves the names out, SelectNone takes no selection from taps.</summary>
    public enum ListViewMode
    {
        Details,
        Compact,
        Grouped,
        Chart,
        SelectNone
    }
}
