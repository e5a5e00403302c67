using System;
using System.IO;

namespace App
{
    /// <summary>
    /// The program's context: the data folder and the settings file in it, the drawing's parts
    /// (profile, options, station, header, source, geoid), the session, and the naming of new
    /// points and layers. One is made at start and handed to every screen.
    /// </summary>
    public sealed partial class DataImporter
    {
        /// <summary>The name of the settings file in the data folder.</summary>
        public const string SettingsFileName = "Settings.xml";

        private readonly string dataFolder;
        private readonly ValueCycler valueCycler = new ValueCycler();
        private readonly DisplayState display = new DisplayState();
        private readonly Auth auth = new Auth();
        private readonly Customer customer = new Customer();
        private readonly DrawingHeader clock = new DrawingHeader();
        private readonly UserSession userSession;
        private readonly SecurityLock security;
        private readonly ChatHandler chat;
        private readonly ExportColumns exportColumns = new ExportColumns();
        private DocumentModel items2 = new StateReader();
        private FrameDecoder channel = new FrameDecoder();
        private FirstStage firstStage = new FirstStage();
        private Guild guild = new Guild();
        private readonly Project project = new Project();
        private readonly Project aggregator = new Project();

        /// <summary>
        /// Makes the context over dataFolder and reads the settings file there; a setting the
        /// file does not hold keeps its default.
        /// </summary>
        public DataImporter(string dataFolder)
        {
            // The folder ends with its separator, so a file name can be appended to it.
            this.dataFolder = dataFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dataFolder : dataFolder + Path.DirectorySeparatorChar;
            this.chat = new ChatHandler(this);
            this.clock.ProjectWith(this.chat);
            this.userSession = new UserSession(this);
            this.security = new SecurityLock(this.userSession);
            this.FilePath = "";
            this.items2.Load(this.SettingsFile);
            this.chat.Load(this.SettingsFile);
            DisplayMetrics.UseLeadtools = this.chat.UseLeadtools;
            DisplayMetrics.DefaultStyle = this.items2.Display.DefaultStyle;
            if (!string.IsNullOrEmpty(this.chat.GeoidFile))
            {
                this.guild.GeoidModel.Load(Path.Combine(this.dataFolder, this.chat.GeoidFile));
            }
            this.Dataset.Load(this.SettingsFile);
            this.exportColumns.Load(this.SettingsFile);
            this.userSession.Load(this.SettingsFile);
            OptionsContext.Current.Load(this.SettingsFile);
        }

        /// <summary>The folder the settings and the drawings are kept in, with the separator at
        /// its end.</summary>
        public string DataFolder { get { return this.dataFolder; } }

        /// <summary>The settings file in the data folder.</summary>
        public string SettingsFile { get { return Path.Combine(this.dataFolder, SettingsFileName); } }
        public string SettingsPath { get { return this.SettingsFile; } }
        public string SettingsStore { get { return this.SettingsFile; } }

        /// <summary>The drawing file open in the program.</summary>
        public string FilePath { get; set; }

        /// <summary>The drawing's profile: units, decimals, labels and the names used last.</summary>
        public DocumentModel Items2 { get { return this.items2; } set { this.items2 = value; } }
        public DocumentModel Profile { get { return this.items2; } }
        public DocumentModel SessionData { get { return this.items2; } }

        /// <summary>The open drawing's records, and those still to be written.</summary>
        public Project Project { get { return this.project; } }
        public Project Aggregator { get { return this.aggregator; } }

        /// <summary>True when the drawing holds a control point: a reference point not deleted.</summary>
        public bool HasControlPoints
        {
            get
            {
                foreach (object item in this.project.Points)
                {
                    EntryEventArgs point = item as EntryEventArgs;
                    if (point != null && point.IsReference && !point.IsDeleted)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>The program's options.</summary>
        public ChatHandler Chat { get { return this.chat; } }

        /// <summary>The station setup.</summary>
        public FrameDecoder Channel { get { return this.channel; } set { this.channel = value; } }

        /// <summary>The drawing's header: save time, coordinate system, view state.</summary>
        public DrawingHeader Clock { get { return this.clock; } }

        public FirstStage FirstStage { get { return this.firstStage; } set { this.firstStage = value; } }
        public Guild Guild { get { return this.guild; } set { this.guild = value; } }
        public UserSession UserSession { get { return this.userSession; } }
        public Customer Customer { get { return this.customer; } }
        public Auth Auth { get { return this.auth; } }
        public DisplayState Display { get { return this.display; } }
        public SecurityLock Security { get { return this.security; } }
        public ExportColumns ExportColumns { get { return this.exportColumns; } }
        public ValueCycler ValueCycler { get { return this.valueCycler; } }

        /// <summary>The program run on start, if any.</summary>
        public string BootProgram { get { return ""; } }

        /// <summary>The user new records are made and changed by.</summary>
        public string CurrentUser { get { return this.chat.UserName ?? ""; } }
        public string Owner { get { return this.CurrentUser; } }

        /// <summary>The name the stake-out store offers: the next point's, as the other stores offer.</summary>
        public string GetFileName()
        {
            return this.NextPointName();
        }

        /// <summary>The drawing's title: its file name without the extension.</summary>
        public string GetTitle()
        {
            return Path.GetFileNameWithoutExtension(this.FilePath);
        }

        // Names of new points, entries and layers. Each comes from the name used last by
        // stepping its trailing number (ValueCycler.Next); a name without one gets "1" added.

        /// <summary>The name after name: "P9" gives "P10", "Tree" gives "Tree1", "" gives "1".</summary>
        public static string NextName(string name)
        {
            string next = new ValueCycler().Next(name);
            return next.Length > 0 ? next : name + "1";
        }

        /// <summary>name, or the first name after it that inUse does not claim.</summary>
        public static string UniqueName(string name, Predicate<string> inUse)
        {
            while (inUse(name))
            {
                name = NextName(name);
            }
            return name;
        }

        /// <summary>name, or the first name after it that no point of the drawing has.</summary>
        public string GetUniqueName(string name)
        {
            EntryEventArgs point;
            return UniqueName(name, delegate (string candidate) { return this.project.TryFindPoint(candidate, true, true, out point); });
        }

        /// <summary>name, or the first name after it that no entry of the drawing has.</summary>
        public string MakeUniqueName(string name)
        {
            EntryEventArgs entry;
            return UniqueName(name, delegate (string candidate) { return this.project.TryFindEntry(candidate, true, true, out entry); });
        }

        /// <summary>The name offered for the next point measured: after the last point's.</summary>
        public string NextPointName()
        {
            return NextName(this.items2.LastPoint.PointName);
        }

        public string GetNextPointName()
        {
            return this.NextPointName();
        }

        /// <summary>The name offered for the next entry: after the last one used.</summary>
        public string GetNextName()
        {
            return NextName(this.items2.History.LastName);
        }

        /// <summary>The name of the entry made last.</summary>
        public string GetCurrentName()
        {
            return this.items2.Current.LastEntryName;
        }

        /// <summary>The name offered for the next layer: after the last layer's.</summary>
        public string GetDefaultLayerName()
        {
            return NextName(this.items2.Defaults.LastLayerName);
        }

        /// <summary>The number offered for the next point: one after the last one stored.</summary>
        public int NextPointNumber()
        {
            return this.items2.Counter.LastNumber + 1;
        }
    }
}
