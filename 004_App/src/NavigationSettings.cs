namespace App
{
    /// <summary>
    /// The hub's settings the screens read and set (NavigationForm.Instance.Settings): the
    /// language of the help texts, the layer and route new records go to, and whether the account
    /// name is shown; Profile is the context's profile.
    /// </summary>
    public sealed class NavigationSettings
    {
        private readonly DataImporter importer;

        public NavigationSettings(DataImporter importer)
        {
            this.importer = importer;
            this.Language = ResourceStrings.DefaultLanguage;
            this.LayerName = "";
            this.LayerCode = "";
            this.RouteName = "";
        }

        /// <summary>The language id (ResourceStrings.DefaultLanguage or LocalLanguage).</summary>
        public int Language { get; set; }

        public string LayerName { get; set; }
        public string LayerCode { get; set; }
        public string RouteName { get; set; }
        public bool ShowAccountName { get; set; }

        public DocumentModel Profile { get { return this.importer.Profile; } }
    }
}
