using System.Xml.Serialization;

namespace App
{
    /// <summary>
    /// The measuring session's settings (AppContext2.Settings, Config, Configuration): refresh,
    /// recording and state options, the map scale and the display. Kept in the settings file as
    /// one chapter; Save writes it there.
    /// </summary>
    public sealed partial class SessionSettings : SettingsChapter
    {
        private readonly TrackingOptions options = new TrackingOptions();
        private readonly MapOptions map = new MapOptions();
        private readonly DisplayOptions display = new DisplayOptions();
        private readonly ThemeOptions theme = new ThemeOptions();
        private readonly NavigationOptions navigation = new NavigationOptions();

        /// <summary>The settings file Save writes to.</summary>
        [XmlIgnore]
        public string Path { get; set; }

        public TrackingOptions Options { get { return this.options; } }
        public TrackingOptions Tracking { get { return this.options; } }
        public TrackingOptions Timing { get { return this.options; } }
        public MapOptions Map { get { return this.map; } }
        public DisplayOptions Display { get { return this.display; } }
        public ThemeOptions Theme { get { return this.theme; } }
        public NavigationOptions NavigationSettings { get { return this.navigation; } }
        public NavigationOptions ViewSettings { get { return this.navigation; } }

        public void Save()
        {
            if (!string.IsNullOrEmpty(this.Path))
            {
                this.Save(this.Path);
            }
        }

        public sealed class TrackingOptions
        {
            public TrackingOptions()
            {
                this.RefreshInterval = 1000;
                this.RecordInterval = 1d;
                this.CurrentState = JobState.Idle;
                this.DefaultState = JobState.Idle;
                this.RecordMode = RecordMode.Continuous;
            }

            /// <summary>Milliseconds between two refreshes of a screen.</summary>
            public int RefreshInterval { get; set; }

            /// <summary>Seconds between two epochs recorded, and metres moved between them.</summary>
            public double RecordInterval { get; set; }
            [XmlIgnore]
            public double Interval { get { return this.RecordInterval; } set { this.RecordInterval = value; } }
            public double RecordDistance { get; set; }

            public bool AutoRecord { get; set; }
            /// <summary>How the route is recorded while recording is on (the hub's track recording choice).</summary>
            public RecordMode RecordMode { get; set; }
            public bool AutoZoom { get; set; }
            public bool ShowTrack { get; set; }
            public JobState CurrentState { get; set; }
            public JobState DefaultState { get; set; }
        }

        public sealed class MapOptions
        {
            public MapOptions()
            {
                this.Scale = 1000f;
            }

            public float Scale { get; set; }
        }

        public sealed class DisplayOptions
        {
            public int SymbolSet { get; set; }
            public bool Inverted { get; set; }
        }

        public sealed class ThemeOptions
        {
            public int IconSize { get; set; }
        }

        public sealed class NavigationOptions
        {
            public NavigationOptions()
            {
                this.ListStyle = "";
            }

            public string ListStyle { get; set; }
            public int CoordinateFormat { get; set; }
            public UnitKind Units { get; set; }
        }
    }
}
