/*
 * Keeps the state of one screen: control references, flags, offsets, positions and measurements,
 * with a constructor that gives each of them its starting value. The constructor keeps the
 * importer and app context it is passed and loads a string array and a sound file path through
 * resource lookups. It sizes a column count from the display factor. Its last step is
 * InitializeComponent, so every field already holds its default when that call runs.
 */
using System.Threading;

namespace App
{
    internal sealed partial class MainScreen2 : ScreenBase
    {
        /// <summary>
        /// Equals 1/3600, so multiplying a count of seconds by it gives hours: 5400 seconds times
        /// this value is 1.5 hours.
        /// </summary>
        private const double HoursPerSecond = (2.7777777777777778E-4);
        private Resco.Controls.CommonControls.TabControl mainTabs;
        private Resco.Controls.CommonControls.TabPage firstTab;
        private Resco.Controls.CommonControls.TabPage secondTab;
        private NavigationState detailsState;
        private ItemListView itemsView;
        private CatalogSource sourceCatalog;
        private ActionButton2 upButton;
        private ActionButton2 downButton;
        private ActionButton2 cancelButton;
        private CaptionLabel statusIndicator;
        private CurveSeries playbackController;
        private CaptionLabel secondaryIndicator;
        private System.Windows.Forms.PictureBox coverPicture;
        private ColorScheme trackList;
        private ActionButton playButton;
        private ActionButton pauseButton;
        private ActionButton stopButton;
        private ProgressIndicator volumeSlider;
        private BrushStyle seekBar;
        private Resco.Controls.CommonControls.TransparentLabel titleLabel;
        private DateCellSet navigator;
        private DividerLine headerCell;
        private DividerLine footerCell;
        private LabelCell nameCell;
        private Resco.Controls.AdvancedList.ImageCell thumbnailCell;
        private LabelCell titleCell;
        private LabelCell subtitleCell;
        private DividerLine dateCell;
        private DividerLine sizeCell;
        private Resco.Controls.CommonControls.ToolbarControl bottomToolbar;
        private Resco.Controls.CommonControls.ToolbarItem backItem;
        private Resco.Controls.CommonControls.ToolbarItem forwardItem;
        private Resco.Controls.CommonControls.ToolbarItem refreshItem;
        private Resco.Controls.CommonControls.ToolbarItem homeItem;
        private Resco.Controls.CommonControls.ToolbarItem searchItem;
        private Resco.Controls.CommonControls.ToolbarItem settingsItem;
        private BrushStyle progressSlider;
        private CanvasRenderer loader;
        private System.Windows.Forms.Timer refreshTimer;
        private DataImporter host;
        private AppContext2 context;
        private ErrorLevel session;
        private string searchText;
        private Point2D location;
        private Point2D endPosition;
        private bool isBusy;
        private double elapsedSeconds;
        private Point2D currentPosition;
        private EntryEventArgs layoutMode;
        private bool isInitialized;
        private bool isStopRequested;
        private Thread workerThread;
        private double lastUpdateTime;
        private double pendingOffset;
        private double scrollOffset;
        private Measurement savedBounds;
        private bool isVisible;
        private Snapshot currentItem;
        private DataRate mediaState;
        private bool isMuted;
        private bool isFullscreen;
        private double offsetX;
        private double offsetY;
        private Measurement format;
        private Measurement dragStartRect;
        private Measurement dragEndRect;
        private bool isDirty;
        private short pageIndex;
        private short columnCount;
        private bool isLoading;
        private bool isRefreshing;
        private bool isClosing;
        private System.Media.SoundPlayer clickSound;
        private PlaneProjector settingsStore;
        private bool isCancelled;
        private int selectedIndex;
        private EntryHighlight selectedEntry;
        private bool isSearchActive;
        private bool isInteractive;
        private CurveSeries.PlaybackMode initialMediaState;
        private string[] historyItems;
        /// <summary>
        /// Assigns every field in a fixed order and stores the caller's importer and context
        /// without checking them for null. InitializeComponent is left until the end, so it runs
        /// after all the defaults are set, and none of the assignments above can overwrite anything
        /// it sets.
        /// </summary>
        public MainScreen2(DataImporter importer, AppContext2 appContext) {
            // Fills the history array from resource index 60. Its length and contents depend
            // entirely on that resource lookup.
            historyItems = ResourceStrings.GetStrings(60);
            isLoading = false;
            isRefreshing = false;
            isClosing = false;
            host = importer;
            context = appContext;
            isVisible = true;
            isStopRequested = false;
            workerThread = null;
            lastUpdateTime = 0;
            pendingOffset = 0;
            // Marks savedBounds as holding no value and also zeroes the stored number, so nothing
            // stale remains behind the flag.
            savedBounds.HasValue = false;
            savedBounds.Value = 0;
            scrollOffset = 0;
            currentItem = null;
            mediaState = DataRate.None;
            isMuted = false;
            isFullscreen = false;
            offsetX = 0;
            offsetY = 0;
            format = default(Measurement);
            dragStartRect = default(Measurement);
            dragEndRect = default(Measurement);
            isDirty = false;
            pageIndex = 0;
            isInitialized = false;
            // The position starts at zero on all three coordinates, with the trailing flag set to
            // false.
            currentPosition = new Point2D(0, 0, 0, false);
            isBusy = false;
            elapsedSeconds = 0;
            // The file path is the application path joined directly to a resource string, with no
            // separator added here. Passing a path only sets the sound location. The file is not
            // read until the player loads or plays it, so a bad path will not fail at this line.
            clickSound = new System.Media.SoundPlayer(NavigationForm.AppPath + Strings.Get(41607));
            // The column count scales with the display: a factor of 1 gives 2 columns, and a
            // factor of 2 gives 4. The result is then cast to short.
            columnCount = (short)(2 * DisplayMetrics.Factor);
            isSearchActive = false;
            isInteractive = true;
            initialMediaState = CurveSeries.PlaybackMode.None;
            selectedEntry = null;
            isCancelled = false;
            // Starts at -1, which is below every zero-based index, so the starting value never
            // matches a real position.
            selectedIndex = -1;
            // Runs last, after every field above has been given its starting value.
            InitializeComponent();
        }
    }
}
