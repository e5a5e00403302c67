/*
 * Holds the state of the main screen form: its controls, timers, injected services, and a set of
 * flags, positions and buffers. The constructor stores the five dependencies it is given and pulls
 * two members out of the importer. It then resets the state fields to false, zero, empty or
 * default values and copies a provider setting across when a connection was given. Finally it
 * loads a label array from resources and only then calls InitializeComponent. Two private enums
 * track the form's load stage and which page it is on.
 */
using Resco.Controls.CommonControls;
using App.Resources;

namespace App {
    public sealed partial class MainForm : ScreenBase {
        private TabControl pageTabs;
        private TabPage mapPage;
        private ToolbarControl toolbar;
        private ToolbarItem mapItem, satelliteItem, routeItem, toolbarItemSync;
        private System.Windows.Forms.Timer refreshTimer;
        private LayoutEngine dataSource;
        private NavigationState searchProvider;
        private ProgressIndicator syncManager;
        private ActionButton detailsPanel, headerPanel;
        private CaptionLabel gridView;
        private TransparentLabel titleLabel;

        private TransparentLabel subtitleLabel, countLabel, statusLabel,
                dateLabel, authorLabel, sizeLabel,
                footerLabel, hintLabel;
        private ActionButton checkPanel, filterPanel,
            sortPanel, actionPanel;
        private ColorScheme bindingSource;
        private Clock settingsStore;
        private DataImporter appContext;
        /// <summary>
        /// Private read-only access to the importer that the constructor stores in appContext.
        /// </summary>
        private DataImporter AppContext { get { return this.appContext; } }
        private ConnectionState pageLoader;
        private DataSource locationService;
        private AppContext2 messageBus;
        private ItemListView itemsView;

        private DocumentModel userProfile;
        private ChatHandler deviceInfo;
        private bool cleanedUp, isBusy, isDirty;
        private PendingAction logger;
        /// <summary>
        /// Stages of the form's lifecycle. The constructor starts the form at Ready.
        /// </summary>
        private enum LoadState {
            Ready,
            Loading,
            Loaded,
            Drawing,
            Drawn,
            Saving,
            Closing,
            Closed
        };
        private MainForm.LoadState currentState;
        private Measurement primaryOptions;
        private Measurement secondaryOptions;

        private bool isInitialized;
        private Point2D selectionState;
        private BoundsInfo pendingRequest;
        private bool isRefreshing;
        private Point2D2 lastResult;
        private bool isVisible;
        private bool isEnabled;
        private double zoomLevel, scrollOffset;
        private Measurement dragStart;
        private Measurement dragEnd;
        /// <summary>
        /// 360 / 1296000 reduces to 1/3600, so multiplying a count of seconds by this gives hours.
        /// For example, 7200 seconds times this constant is 2.
        /// </summary>
        private const double HoursPerSecond = 360d / 1296000d;
        private string[] itemLabels;
        private short pageIndex;
        private float currentScale;
        private Snapshot cachedItem;
        private string searchText;
        private uint revision;
        private float ratio;
        private Measurement anchorPoint,
            hitPoint, lastPoint;
        private ImageHandle activeFilter;
        private MotionStateBase summaryModel;
        private TrackSegment historyStore;
        private BoundingBox primaryBuffer;
        private BoundingBox secondaryBuffer;
        private BoundingBox tertiaryBuffer;
        private double paddingTop, paddingBottom;

        /// <summary>
        /// Backed by uint with implicit values, so Start is 0 and Step1 through Step40 are 1
        /// through 40, which makes 41 members in all. The constructor begins at Start.
        /// </summary>
        private enum PageKind : uint {

            Start,
            Step1,
            Step2,
            Step3,
            Step4,
            Step5,
            Step6,
            Step7,
            Step8,
            Step9,
            Step10,
            Step11,
            Step12,
            Step13,
            Step14,
            Step15,
            Step16,
            Step17,
            Step18,
            Step19,
            Step20,
            Step21,
            Step22,
            Step23,
            Step24,
            Step25,
            Step26,
            Step27,
            Step28,
            Step29,
            Step30,
            Step31,
            Step32,
            Step33,
            Step34,
            Step35,
            Step36,
            Step37,
            Step38,
            Step39,
            Step40
        };

        private MainForm.PageKind pageKind;
        private Selection displayMode;
        private ActionButton footerPanel;
        private SideMenu colorScheme;
        private CanvasRenderer fontSet;
        private System.Windows.Forms.Timer autoSaveTimer;

        /// <summary>
        /// The importer must not be null, because its Items2 and Chat members are read straight
        /// away. The connection may be null, and in that case source keeps whatever provider it
        /// already had.
        /// </summary>
        public MainForm(DataImporter importer, ConnectionState connection, DataSource source, AppContext2 context, PendingAction log) {
            appContext = importer;
            pageLoader = connection;
            locationService = source;
            messageBus = context;
            logger = log;
            // These are read from the importer once, so the fields keep the references they get
            // here even if the importer's members later change.
            userProfile = appContext.Items2;
            deviceInfo = appContext.Chat;
            cleanedUp = false;
            isBusy = false;
            isDirty = false;
            currentState = MainForm.LoadState.Ready;
            primaryOptions.IsSet = false;
            primaryOptions.Value = 0d;
            secondaryOptions.IsSet = false;
            secondaryOptions.Value = 0d;
            isInitialized = false;
            selectionState = default(Point2D);
            pendingRequest = default(BoundsInfo);
            isRefreshing = false;
            lastResult = default(Point2D2);
            dragEnd = default(Measurement);
            isEnabled = false;
            isVisible = false;
            zoomLevel = 0d;
            scrollOffset = 0d;
            dragStart = default(Measurement);
            pageIndex = 0;
            cachedItem = null;
            // Starts as an empty string rather than null.
            searchText = "";
            revision = 0u;
            ratio = 0f;
            hitPoint = default(Measurement);
            anchorPoint = default(Measurement);
            lastPoint = default(Measurement);
            activeFilter = null;
            paddingTop = paddingBottom = 0d;
            summaryModel = null;
            historyStore = null;
            pageKind = MainForm.PageKind.Start;
            // A connection's configured location provider overrides the one on source only when a
            // connection was given. Source is dereferenced here, so it must not be null whenever a
            // connection is passed.
            if (pageLoader != null) {
                locationService.Provider = pageLoader.Settings.Location.Provider;
            }
            // Fetches a string array from the resource strings by numeric id and keeps it as the
            // item labels.
            itemLabels = ResourceStrings.GetStrings(133);
            // Runs last, so any field read during component setup already holds the values
            // assigned above.
            InitializeComponent();
        }
    }
}
