namespace App
{
    /// <summary>The hub as the GNSS stake-out screen uses it on closing: brought to the front,
    /// and where the screens store their view state (View.State: the settings file).</summary>
    public sealed partial class NavigationForm
    {
        /// <summary>The hub is brought to the front, with refresh its page listed again.</summary>
        internal void Activate(bool refresh)
        {
            this.Activate();
            if (refresh)
            {
                this.UpdateView();
            }
        }

        internal NavigationForm View { get { return this; } }

        internal string State { get { return this.Importer.SettingsFile; } }
    }
}
