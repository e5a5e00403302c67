namespace App
{
    /// <summary>
    /// The hub's settings the screens read and set (NavigationForm.Instance.Settings): the
    /// language of the help texts, how new points are named, the extent the map opens on, the
    /// layer and route new records go to, and whether the account name is shown; Profile is the
    /// context's profile.
    /// </summary>
    public sealed class NavigationSettings
    {
        private readonly DataImporter importer;

        public NavigationSettings(DataImporter importer)
        {
            this.importer = importer;
            this.Language = ResourceStrings.DefaultLanguage;
            this.NameTemplate = "";
            this.LayerName = "";
            this.LayerCode = "";
            this.RouteName = "";
            this.InputMode = ResourceStrings.WithName;
        }

        /// <summary>The language id (ResourceStrings.DefaultLanguage or LocalLanguage).</summary>
        public int Language { get; set; }

        /// <summary>The name new points are given, a token standing for the part that counts up;
        /// "" lets the screen choose.</summary>
        public string NameTemplate { get; set; }

        /// <summary>How new points are named: ResourceStrings.WithName or another input mode id.</summary>
        public int InputMode { get; set; }

        /// <summary>Whether the map opens on the extent last shown (Extent, when HasExtent).</summary>
        public bool UseExtentMode { get; set; }
        public bool HasExtent { get; set; }
        public App.Resources.BoundingBox Extent { get; set; }

        public string LayerName { get; set; }
        public string LayerCode { get; set; }
        public string RouteName { get; set; }
        public bool ShowAccountName { get; set; }

        /// <summary>The values a new measuring session starts with: Parameters.DefaultValue is the
        /// value the height fields show before one is known.</summary>
        public SessionOptions Session { get; } = new SessionOptions();

        public sealed class SessionOptions
        {
            public ParameterOptions Parameters { get; } = new ParameterOptions();

            /// <summary>The level and post-processing a measured value starts with, and the
            /// coordinate system (EPSG code) it is given in.</summary>
            public UserOptions UserSettings { get; } = new UserOptions();
            public CoordinateSystemOptions ActiveCoordSys { get; } = new CoordinateSystemOptions();

            /// <summary>The profile (list kinds, units) a session's values are shown in: the hub's.</summary>
            public DocumentModel Profile { get { return NavigationForm.Instance.Importer.Profile; } }
        }

        public sealed class UserOptions
        {
            public int Level { get; set; }
            public bool Postprocess { get; set; }
        }

        public sealed class CoordinateSystemOptions
        {
            public int Epsg { get; set; }
        }

        public sealed class ParameterOptions
        {
            public double DefaultValue { get; set; }
        }

        public DocumentModel Profile { get { return this.importer.Profile; } }
    }
}
