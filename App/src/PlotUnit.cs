namespace App
{
    /// <summary>How a list or plot places its values: the default, plain or inverted order,
    /// metres, absolute or relative positions, or the alternate layout.</summary>
    public enum PlotUnit
    {
        Default,
        Normal,
        Inverted,
        Meter,
        Absolute,
        Relative,
        Alternate
    }
}
