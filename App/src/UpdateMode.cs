namespace App
{
    /// <summary>How a drawing call updates the view: not at once (Deferred, None), at once
    /// (Immediate), or in one of the marked styles (selected, highlighted, erased...).</summary>
    public enum UpdateMode
    {
        None,
        Normal,
        Deferred,
        Immediate,
        Highlight,
        Selected,
        Draw,
        Points,
        Lines,
        Overlay,
        Erase,
        Center,
        Mark,
        Hide,
        Default = Normal
    }
}
