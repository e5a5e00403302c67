namespace App
{
    /// <summary>
    /// Which grids GridInterpolator.TryInterpolate reads: the primary grid alone, or the primary
    /// grid plus the secondary grid's value where the position lies inside both.
    /// </summary>
    public enum InterpolationMode
    {
        Primary,
        Combined
    }
}
