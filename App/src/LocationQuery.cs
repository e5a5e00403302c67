namespace App
{
    /// <summary>What a screen asks the map for when it waits for a tap (ItemListView.WaitForTap,
    /// TryGetPoint): a point, a crossing, the start or end of a line... The view answers each with
    /// the tapped position; the screen snaps it to its data.</summary>
    public enum LocationQuery
    {
        None,
        Default,
        Any,
        Point,
        Single,
        First,
        Next,
        FromPrevious,
        Start,
        End,
        Cross,
        DistPoint,
        GetLine,
        Rectangle
    }
}
