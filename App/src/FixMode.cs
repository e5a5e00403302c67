namespace App
{
    /// <summary>The kind of position a GNSS receiver gave for a measured point.</summary>
    public enum FixMode : short
    {
        Autonomous,
        Differential,
        RtkFloat,
        RtkFixed,
        Sbas
    }
}
