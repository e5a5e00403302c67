using System.Collections.Generic;
using System.Xml.Serialization;

namespace App
{
    /// <summary>Reports the progress of a page list being loaded.</summary>
    public delegate void StatusCallback(string text);

    /// <summary>
    /// The state of the document the map and point screens work on: its settings (refresh, zoom,
    /// location, the last position, receiver options), what is switched on (position tracking
    /// with the measuring session, shown content) and the connection to the page source. The
    /// page providers derive from it and load their lists through LoadPageList.
    /// </summary>
    public partial class ConnectionState
    {
        private readonly DataImporter importer;
        private readonly AppContext2 session;
        private readonly StateSettings settings = new StateSettings();
        private readonly ElementState element = new ElementState();
        private ToggleFlags flags;
        private bool open;

        /// <summary>A page source without a document of its own.</summary>
        protected ConnectionState()
        {
        }

        public ConnectionState(DataImporter importer, AppContext2 session)
        {
            this.importer = importer;
            this.session = session;
            if (importer != null)
            {
                this.settings.Load(importer.SettingsFile);
                this.settings.Path = importer.SettingsFile;
            }
        }

        /// <summary>
        /// Adds the entry of one line of a caster's source table: a stream record (STR) gives
        /// its mount point (Name), identifier (Path) and data format (Size); other lines add none.
        /// </summary>
        public static void AddEntry(List<PageEntry2> entries, string line)
        {
            string[] fields = line.Split(';');
            if (fields.Length < 4 || fields[0] != Strings.Get(100409) || fields[1].Length == 0)
            {
                return;
            }
            PageEntry2 entry = new PageEntry2();
            entry.Name = fields[1];
            entry.Path = fields[2];
            entry.Size = fields[3];
            entries.Add(entry);
        }

        public StateSettings Settings { get { return this.settings; } }
        public StateSettings Options { get { return this.settings; } }

        /// <summary>The state itself, under the name the data browser reads the language by.</summary>
        public ConnectionState Current { get { return this; } }
        public LanguageInfo Language { get { return this.settings.Language; } }

        /// <summary>The element whose amount is split (type and total).</summary>
        internal ElementState Element { get { return this.element; } }

        // What is switched on

        /// <summary>Switches flags on; Tracking opens the measuring session and takes its epochs.</summary>
        public void Activate(ToggleFlags on)
        {
            this.flags |= on;
            if ((on & ToggleFlags.Tracking) != 0 && this.session != null)
            {
                this.session.Open(false, true);
                this.session.SetActive(true);
            }
        }

        /// <summary>Switches tracking off: the session stops taking epochs (the receiver stays connected).</summary>
        public void Deactivate()
        {
            if ((this.flags & ToggleFlags.Tracking) != 0 && this.session != null)
            {
                this.session.SetActive(false);
            }
            this.flags &= ~ToggleFlags.Tracking;
        }

        /// <summary>Whether tracking is already switched on.</summary>
        public bool IsConfigured()
        {
            return (this.flags & ToggleFlags.Tracking) != 0;
        }

        public void ShowContent(ToggleFlags content)
        {
            this.flags |= content;
        }

        public void HideContent()
        {
            this.flags &= ~ToggleFlags.Content;
        }

        public bool IsActive { get; private set; }

        public void SetActive(bool active)
        {
            this.IsActive = active;
        }

        /// <summary>Whether the receiver is connected.</summary>
        public bool IsConnected { get { return this.session != null && this.session.IsReady(); } }

        /// <summary>Whether the page source is not open.</summary>
        public bool IsOffline { get { return !this.IsOpen; } }

        /// <summary>Whether no drawing file has been opened or saved yet.</summary>
        public bool IsNewDocument { get { return this.importer == null || string.IsNullOrEmpty(this.importer.FilePath); } }

        public bool CenterOnPosition { get; set; }
        public bool ShowImages { get { return this.settings.Display.ShowImages; } }
        public bool IsTimed { get { return this.settings.Display.IsTimed; } }
        public bool ClockEnabled { get { return this.settings.Display.ClockEnabled; } }

        /// <summary>The point the receiver is set up on: the station's name, whether it is set, and
        /// its position (radians, metres).</summary>
        public void GetReferencePoint(out string name, out bool isSet, out BoundsInfo position)
        {
            name = this.importer == null ? "" : this.importer.Channel.StationName ?? "";
            position = default(BoundsInfo);
            Receiver receiver = this.session == null ? null : this.session.Instrument;
            isSet = receiver != null && receiver.Station.IsSet;
            if (isSet)
            {
                position.Latitude = Geometry.ToRadians(receiver.Station.Latitude);
                position.Longitude = Geometry.ToRadians(receiver.Station.Longitude);
                position.Altitude = receiver.Station.Height;
            }
        }

        // The page source

        public virtual void Open(bool wait, bool quiet)
        {
            this.open = true;
        }

        public virtual bool IsOpen { get { return this.open; } }

        /// <summary>Fills pages with the source's page list; the document's own state has no
        /// page source, so it gives none.</summary>
        public virtual bool LoadPageList(bool addNew, List<PageEntry2> pages, StatusCallback status, bool deleteSettings)
        {
            return false;
        }

        public virtual void Close(bool save)
        {
            this.open = false;
        }

        public virtual void Release(bool dispose)
        {
        }

        /// <summary>The document's settings, kept in the settings file as one chapter.</summary>
        public sealed class StateSettings : SettingsChapter
        {
            private readonly PreferenceOptions preferences = new PreferenceOptions();
            private readonly ViewOptions view = new ViewOptions();
            private readonly ZoomOptions zoom = new ZoomOptions();
            private readonly LocationOptions location = new LocationOptions();
            private readonly DisplayOptions display = new DisplayOptions();
            private readonly ReceiverOptions receiver = new ReceiverOptions();
            private readonly PositionOptions last = new PositionOptions();
            private readonly LanguageInfo language = new LanguageInfo();

            public StateSettings()
            {
                this.LogInterval = 1;
            }

            [XmlIgnore]
            public string Path { get; set; }

            public PreferenceOptions PreferenceValues { get { return this.preferences; } }
            public ViewOptions View { get { return this.view; } }
            public ZoomOptions Zoom { get { return this.zoom; } }
            public LocationOptions Location { get { return this.location; } }
            public DisplayOptions Display { get { return this.display; } }
            public ReceiverOptions Receiver { get { return this.receiver; } }
            public LanguageInfo Language { get { return this.language; } }

            /// <summary>Seconds between the epochs a point is measured with.</summary>
            public int LogInterval { get; set; }

            /// <summary>The position (radians, metres) kept from the last run.</summary>
            [XmlIgnore]
            public BoundsInfo? LastPosition
            {
                get
                {
                    BoundsInfo position = default(BoundsInfo);
                    position.Latitude = this.last.Latitude;
                    position.Longitude = this.last.Longitude;
                    position.Altitude = this.last.Height;
                    return position;
                }
                set
                {
                    BoundsInfo position = value.GetValueOrDefault();
                    this.last.Latitude = position.Latitude;
                    this.last.Longitude = position.Longitude;
                    this.last.Height = position.Altitude;
                }
            }

            public void Save()
            {
                if (!string.IsNullOrEmpty(this.Path))
                {
                    this.Save(this.Path);
                }
            }
        }

        public sealed class PreferenceOptions
        {
            public PreferenceOptions()
            {
                this.RefreshInterval = 1000;
            }

            /// <summary>Milliseconds between two refreshes of a screen.</summary>
            public int RefreshInterval { get; set; }
            public bool ScrollReversed { get; set; }
            public bool TouchEnabled { get; set; }
        }

        public sealed class ViewOptions
        {
            public ViewOptions()
            {
                this.Scale = 1000d;
            }

            public double Scale { get; set; }
        }

        public sealed class ZoomOptions
        {
            public ZoomOptions()
            {
                this.Value = 1d;
            }

            public double Value { get; set; }
        }

        public sealed class LocationOptions
        {
            public LocationOptions()
            {
                this.Provider = "";
            }

            public string Provider { get; set; }
            public int CoordinateFormat { get; set; }
        }

        public sealed class DisplayOptions
        {
            public bool ShowPreview { get; set; }
            public bool ShowImages { get; set; }
            public bool IsTimed { get; set; }
            public bool ClockEnabled { get; set; }
        }

        public sealed class ReceiverOptions
        {
            /// <summary>Whether points keep the receiver's positions on the local grid only.</summary>
            public bool UsesLocalGrid { get; set; }
            public bool GeoidEnabled { get; set; }
            public ReceiverModel ReceiverType { get; set; }

            public bool IsGeoidEnabled()
            {
                return this.GeoidEnabled;
            }
        }

        public sealed class PositionOptions
        {
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public double Height { get; set; }
        }

        public sealed class LanguageInfo
        {
            public bool HasLongCaptions { get; set; }
        }

        /// <summary>The element whose amount is split: its type and total.</summary>
        internal sealed class ElementState
        {
            private readonly ElementAttributes attributes = new ElementAttributes();

            public ElementAttributes Attributes { get { return this.attributes; } }

            /// <summary>The part of the total set aside for a type: none is.</summary>
            public double GetOffset(BindingMode2 mode)
            {
                return 0d;
            }
        }

        internal sealed class ElementAttributes
        {
            public BindingMode2 Descriptor { get; set; }
            public double Code { get; set; }
        }
    }
}
