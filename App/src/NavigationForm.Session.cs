namespace App
{
    /// <summary>The values a new measuring session starts with (the hub's settings), as the line
    /// panel's fields take them.</summary>
    public sealed partial class NavigationForm
    {
        public NavigationSettings.SessionOptions Session { get { return this.Settings.Session; } }
    }
}
