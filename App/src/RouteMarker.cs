namespace App
{
    /// <summary>The marker a symbol draws at the ends of a line.</summary>
    public enum RouteMarker
    {
        None
    }
}
