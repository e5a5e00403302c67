namespace App
{
    /// <summary>
    /// How a device port talks (DetailedSettings.Mode, stored as its number): Standard or Extended
    /// output, or one of the wizard's numbered ports, which the receiver's power-save settings NONE,
    /// ON and STATIC name (ChannelWizardForm).
    /// </summary>
    public enum PortMode
    {
        None,
        Standard,
        Extended,
        Port1,
        Port2,
        Port3,
        // The power-save settings are the numbered ports' choices under the receiver's names.
        NONE = None,
        ON = Port2,
        STATIC = Port3
    }
}
