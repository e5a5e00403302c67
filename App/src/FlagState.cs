namespace App
{
    /// <summary>The datum coordinates refer to.</summary>
    public enum FlagState
    {
        None,
        Nad83
    }
}
