namespace App
{
    // The callbacks of ItemListView (the map and plot view) and of the screens that hand them on.

    /// <summary>A callback without arguments: the view's paint callbacks, in which the screens draw,
    /// and its change notices.</summary>
    public delegate void CallbackQueue();

    /// <summary>The view asks its screen for a number (an index, a length, a size or an axis
    /// direction).</summary>
    public delegate void IndexProvider(out int value);

    /// <summary>A tap at a map position (x east, y north).</summary>
    public delegate void ItemChangedHandler(double x, double y);

    public delegate void SelectionChangedHandler(object sender, System.EventArgs e);

    /// <summary>Something happened to the view's item at index (a point drawn into it).</summary>
    public delegate void ItemEventHandler(object sender, int index);
}
