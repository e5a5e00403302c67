namespace App
{
    /// <summary>The start and setup options (DataImporter.Dataset.Options): each value is one
    /// bit that the setup wizard sets or clears.</summary>
    [System.Flags]
    public enum PaletteStyle
    {
        Default = 0,
        ShowIntro = 1,
        ShowLicense = 2,
        ShowOptions = 4,
        EnableLogging = 8,
        CreateShortcut = 16,
        RegisterFileTypes = 32,
        VerifyInstall = 64
    }
}
