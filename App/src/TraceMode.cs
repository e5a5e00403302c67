namespace App
{
    /// <summary>Whether the track of the position is drawn.</summary>
    public enum TraceMode
    {
        Disabled,
        Enabled
    }
}
