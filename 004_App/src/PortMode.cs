namespace App
{
    /// <summary>
    /// How a device port talks (DetailedSettings.Mode, stored as its number): Standard or Extended
    /// output, or one of the wizard's numbered ports.
    /// </summary>
    internal enum PortMode
    {
        None,
        Standard,
        Extended,
        Port1,
        Port2,
        Port3
    }
}
