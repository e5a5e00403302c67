namespace App
{
    /// <summary>Which set of defaults a screen takes its look from.</summary>
    internal enum Defaults
    {
        Standard
    }
}
