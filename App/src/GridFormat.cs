namespace App
{
    /// <summary>Layout of a GridInterpolator's value arrays (GridInterpolator.Format).</summary>
    public enum GridFormat
    {
        Default
    }
}
