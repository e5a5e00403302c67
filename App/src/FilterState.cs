namespace App
{
    /// <summary>The filter the points screen lists its points through: none is set (the screen
    /// starts without one and lists every point).</summary>
    internal sealed class FilterState
    {
    }
}
