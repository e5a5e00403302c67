namespace App
{
    /// <summary>How a value is scaled or wrapped: none, squared, a length unit, or the range an
    /// angle is wrapped into (Geometry.NormalizeAngle).</summary>
    public enum ExponentKind
    {
        None,
        Square,
        Meters,
        Feet,
        Kilometers,
        Miles,
        FullCircle,
        Positive,
        SphericalSurface
    }
}
