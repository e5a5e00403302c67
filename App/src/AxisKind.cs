namespace App
{
    /// <summary>The scale of a chart axis, and which value a value button (ActionButton2) shows:
    /// none chosen yet (Initial), linear, time, logarithmic or percent.</summary>
    public enum AxisKind
    {
        Initial,
        Linear,
        Time,
        Logarithmic,
        Percent
    }
}
