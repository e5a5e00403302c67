namespace App
{
    /// <summary>
    /// The hub's receiver and the objects that depend on it, which it hands to the job screens:
    /// the receiver (made from the hub's settings file's ReceiverSetup chapter and connected on
    /// first use), the measuring session over it (CurrentContext), the position source and the
    /// document state. Initialize makes them once the receiver is there; Restart makes a new
    /// session when the old one is no longer ready.
    /// </summary>
    public sealed partial class NavigationForm
    {
        private Receiver receiver;
        private AppContext2 currentContext;
        private DataSource positionSource;
        private ConnectionState documentState;

        /// <summary>The receiver, connected.</summary>
        public Receiver Receiver
        {
            get
            {
                if (this.receiver == null)
                {
                    ReceiverSetup setup = new ReceiverSetup();
                    if (this.importer != null)
                    {
                        setup.Load(this.importer.SettingsFile);
                    }
                    this.receiver = new Receiver(setup.ToDevice());
                    this.receiver.Config.Options = this.importer?.ExportColumns;
                    this.receiver.Connect();
                }
                return this.receiver;
            }
        }

        /// <summary>The tracking device used where there is no receiver: none, the program always has its receiver (Receiver).</summary>
        public Receiver Tracker { get { return null; } }

        /// <summary>The measuring session over the receiver.</summary>
        public AppContext2 CurrentContext
        {
            get
            {
                this.CreateSession();
                return this.currentContext;
            }
        }

        /// <summary>The position source the map and point screens read.</summary>
        public DataSource PositionSource
        {
            get
            {
                this.CreateSession();
                return this.positionSource;
            }
        }

        /// <summary>The state of the document the map and point screens work on.</summary>
        public ConnectionState DocumentState
        {
            get
            {
                this.CreateSession();
                return this.documentState;
            }
        }

        /// <summary>The drawing's active alignment, or null.</summary>
        public PendingAction ActiveAlignment
        {
            get
            {
                if (Configuration == null)
                {
                    return null;
                }
                for (int i = 0; i < Configuration.Quest.Count; i++)
                {
                    PendingAction alignment = (PendingAction)Configuration.Quest.GetItem(i);
                    if (alignment.Active)
                    {
                        return alignment;
                    }
                }
                return null;
            }
        }

        /// <summary>Makes the hub's session, position source and document state, once.</summary>
        public static void Initialize()
        {
            if (Instance != null)
            {
                Instance.CreateSession();
            }
        }

        /// <summary>Shuts the session down and makes a new one over the receiver.</summary>
        public void Restart()
        {
            if (this.currentContext != null)
            {
                this.currentContext.Shutdown();
            }
            this.currentContext = null;
            this.positionSource = null;
            this.documentState = null;
            this.CreateSession();
        }

        private void CreateSession()
        {
            if (this.currentContext == null)
            {
                this.currentContext = new AppContext2(this.importer, this.Receiver);
                this.positionSource = new DataSource(this.currentContext, this.importer);
                this.documentState = new ConnectionState(this.importer, this.currentContext);
                this.currentContext.Open(false, true);
            }
        }
    }
}
