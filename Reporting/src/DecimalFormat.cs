namespace Reporting
{
    /// <summary>
    /// The decimal separator AngleFormatter.FormatCoordinate writes: a point (Default) or a comma.
    /// </summary>
    public enum DecimalFormat
    {
        Default,
        Comma
    }
}
