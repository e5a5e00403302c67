namespace App
{
    /// <summary>
    /// The drawing a measuring session measures into (AppContext2.Project), as its screens see
    /// it: the drawing's file and title, the job's state, the site and the options the points
    /// are shown with.
    /// </summary>
    public sealed class SessionProject
    {
        private readonly DrawingFile database;
        private readonly JobInfo job;
        private readonly SiteInfo site = new SiteInfo();
        private readonly ManagerInfo settings = new ManagerInfo();
        private readonly ProjectOptions options = new ProjectOptions();
        private readonly FormatInfo format = new FormatInfo();

        public SessionProject(DataImporter importer)
        {
            this.database = new DrawingFile(importer);
            this.job = new JobInfo(importer);
        }

        public DrawingFile Database { get { return this.database; } }
        public JobInfo Job { get { return this.job; } }
        public SiteInfo Site { get { return this.site; } }
        public ManagerInfo Settings { get { return this.settings; } }
        public ProjectOptions Options { get { return this.options; } }
        public FormatInfo Format { get { return this.format; } }

        public sealed class DrawingFile
        {
            private readonly DataImporter importer;

            public DrawingFile(DataImporter importer)
            {
                this.importer = importer;
            }

            /// <summary>The drawing's title (its file name without the extension).</summary>
            public string Name { get { return this.importer == null ? "" : this.importer.GetTitle(); } }

            /// <summary>The drawing's file.</summary>
            public string WorkingFile { get { return this.importer == null ? "" : this.importer.FilePath; } }

            /// <summary>The name of the drawing's newest point ("" with none).</summary>
            public string LastPointName
            {
                get
                {
                    EntryEventArgs point = this.importer == null || this.importer.Project.Entries.Count == 0 ? null : this.importer.Project.Entries[0] as EntryEventArgs;
                    return point == null ? "" : point.Name;
                }
            }
        }

        public sealed class JobInfo
        {
            private readonly DataImporter importer;

            public JobInfo(DataImporter importer)
            {
                this.importer = importer;
                this.State = JobState.Pending;
            }

            public string Title { get { return this.importer == null ? "" : this.importer.GetTitle(); } }
            public JobState State { get; set; }
        }

        public sealed class SiteInfo
        {
            public int Kind { get; set; }
        }

        public sealed class ManagerInfo
        {
            public ManagerInfo()
            {
                this.Manager = "";
            }

            public string Manager { get; set; }
        }

        public sealed class ProjectOptions
        {
            public ProjectOptions()
            {
                this.NavigationMode = "";
            }

            public string NavigationMode { get; set; }
            public UnitKind Units { get; set; }

            /// <summary>Whether points are measured with a receiver outside the program's own.</summary>
            public bool UseExternalReceiver { get; set; }
        }

        public sealed class FormatInfo
        {
            public FormatInfo()
            {
                this.Precision = 3;
            }

            public int Precision { get; set; }
        }
    }
}
