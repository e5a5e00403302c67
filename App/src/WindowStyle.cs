namespace App
{
    /// <summary>
    /// How a screen's frame or one of its soft keys looks: a screen's Style (Normal, Dialog,
    /// Popup, Wizard), a soft key's style (Default or Normal, Done, Cancel).
    /// </summary>
    public enum WindowStyle
    {
        Default,
        Normal = Default,
        Dialog,
        Popup,
        Wizard,
        Done,
        Cancel
    }
}
