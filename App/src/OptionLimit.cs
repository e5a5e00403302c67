namespace App
{
    /// <summary>The limit an editor or list applies to what it shows; None applies none.</summary>
    public enum OptionLimit
    {
        None
    }
}
