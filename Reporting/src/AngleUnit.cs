namespace Reporting
{
    /// <summary>
    /// The unit an angle is shown in. The host chooses it; AngleFormatter.ToUnit and Format turn a
    /// value in radians into it. Decimal, Default and Unknown leave the value as it is.
    /// </summary>
    public enum AngleUnit
    {
        Default,
        Unknown,
        Radians,
        Degrees,
        DecimalDegrees,
        Decimal,
        DegreesMinutes,
        DegreesMinutesSeconds,
        DegMinSecSymbols,
        Gradians,
        sxgon200,
        sxgrad
    }
}
