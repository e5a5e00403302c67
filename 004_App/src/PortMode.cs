namespace App
{
    /// <summary>
    /// How a device port talks (DetailedSettings.Mode, stored as its number): Standard or Extended
    /// output, one of the wizard's numbered ports, or the receiver's power-save settings NONE, ON
    /// and STATIC (ChannelWizardForm).
    /// </summary>
    internal enum PortMode
    {
        None,
        Standard,
        Extended,
        Port1,
        Port2,
        Port3,
        NONE,
        ON,
        STATIC
    }
}
