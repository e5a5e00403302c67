namespace App
{
    /// <summary>The mode of a bound value (BindingData.Mode), stored as its number.</summary>
    internal enum BindingMode2
    {
        Default,
        GEODETIC,
        PERSPECTIVE,
        ACADEMIC
    }
}
