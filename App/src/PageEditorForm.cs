/*
 * Holds the controls and state of a page-editing screen: tabs, labels, text boxes, a toolbar,
 * three Windows Forms timers and many flags. The constructor takes the caller's importer,
 * connection state, data source and position mode. It sets most flags and references to known
 * starting values, syncs the coordinate format and preview setting with the session, then calls
 * InitializeControls and InitializeData in that order. Two shared objects are read from the
 * NavigationForm singleton, so that instance and its Importer must already exist when this form is
 * built.
 */
using Resco.Controls.CommonControls;
using Timer = System.Windows.Forms.Timer;

namespace App
{
    internal sealed partial class PageEditorForm : ScreenBase
    {
        private TabControl mainTabs;

        private TabPage contentTab;

        private TabPage searchTab;

        private LayoutEngine navigator;

        private BrushStyle titleButton;

        private TransparentLabel titleLabel;

        private ItemListView pageList;

        private BrushStyle saveButton;

        private TransparentLabel statusLabel;

        private InputBox headerStyle;

        private TransparentLabel footerLabel;

        private HistoryTextBox currentPage;

        private ActionButton firstButton;

        private ActionButton previousButton;

        private ActionButton nextButton;

        private ProgressIndicator pageCounter;

        private TransparentLabel pageNumberLabel;

        private TransparentLabel totalLabel;

        private GroupPanel contentModel;

        private CaptionLabel activePage;

        private InputBox bodyStyle;

        private CaptionLabel[] pageItems;

        private HistoryTextBox[] pageRecords;

        private CaptionLabel selectedPage;

        private ColorScheme searchState;

        private CaptionLabel previousPage;

        private CaptionLabel nextPage;

        private ProgressIndicator zoomValue;

        private CaptionLabel firstPage;

        private CaptionLabel lastPage;

        private ToolbarControl mainToolbar;

        private ToolbarItem saveItem;

        private ToolbarItem printItem;

        private ToolbarItem exportItem;

        private ToolbarItem closeItem;

        private Timer autoSaveTimer;

        private Timer refreshTimer;

        private Timer blinkTimer;

        private int pageIndex;

        private string pageTitle;

        private DataImporter presenter;
        /// <summary>
        /// Read-only access to the importer passed to the constructor; there is no setter, so the
        /// reference changes only through the backing field.
        /// </summary>
        private DataImporter AppContext { get { return this.presenter; } }

        private ConnectionState session;

        private ConnectionBase formContext;

        private DataSource preferences;

        private DocumentModel colorScheme;

        private ChatHandler fontScheme;

        private bool isClosing;

        private EntryEventArgs currentSelection;

        private bool isReady;

        private bool isDirty;

        private bool isEnabled;

        private EntryEventArgs emptySelection;

        private Point2D dateRange;

        private bool isLoading;

        private bool isBusy;

        private bool isSearching;

        private bool isPrinting;

        private bool hasChanges;

        private bool isInitialized;

        private BoundsInfo lastLocation;

        private string lastSearchText;

        private BoundsInfo cursorLocation;

        private uint revision;

        private float zoomFactor;

        private bool isLocked;

        private object pendingAction;

        private bool showPreview;

        private bool isFocused;

        private bool keepOpen;

        private bool isUpdatingText;

        private PositionMode viewOptions;

        private bool isRendering;

        private bool isResizing;

        private Point2D visibleRange;

        private BoundsInfo anchorLocation;

        private long timestamp;

        private int lineCount;

        private bool isTrackingMouse;

        private Snapshot pageHandler;

        private Selection pageCollection;

        private Clock exporter;

        private string[] resourceNames;

        public PageEditorForm(DataImporter presenter, ConnectionState session, DataSource preferences, PositionMode viewOptions)
        {
            // The resource array is loaded before any other step, so it is already available when
            // InitializeControls and InitializeData run.
            this.resourceNames = ResourceStrings.GetStringArray(63);
            this.isClosing = false;
            this.currentSelection = null;
            this.isReady = true;
            this.isDirty = false;
            this.isEnabled = true;
            this.isBusy = false;
            this.isSearching = false;
            this.viewOptions = viewOptions;
            this.isRendering = false;
            this.isPrinting = false;
            this.hasChanges = false;
            this.isLocked = false;
            this.isTrackingMouse = false;
            this.isFocused = true;
            this.keepOpen = false;
            this.isInitialized = false;
            this.lastLocation = default(BoundsInfo);
            this.presenter = presenter;
            this.session = session;
            this.formContext = null;
            this.preferences = preferences;
            // Both schemes are read through NavigationForm.Instance; if that singleton or its
            // Importer is null, construction throws here.
            this.colorScheme = NavigationForm.Instance.Importer.Items2;
            this.fontScheme = NavigationForm.Instance.Importer.Chat;
            // This writes to the DataSource object the caller passed in, so the caller's own
            // object also picks up the session's coordinate format.
            this.preferences.CoordinateFormat = this.session.Settings.Location.CoordinateFormat;
            this.lastSearchText = "";
            this.revision = 0u;
            this.zoomFactor = 0f;
            this.cursorLocation = default(BoundsInfo);
            // currentSelection starts null while emptySelection is a real instance, so code that
            // needs a non-null selection argument can pass emptySelection.
            this.emptySelection = new EntryEventArgs();
            // showPreview is read before the session may be changed below. For a new document it
            // keeps the earlier value, which may be false, while the session setting becomes true.
            this.showPreview = this.session.Settings.Display.ShowPreview;
            if (this.session.IsNewDocument)
            {
                this.session.Settings.Display.ShowPreview = true;
            }
            // The fields assigned above are already set when InitializeControls runs. The two
            // assignments that follow clear pendingAction and pageHandler after it, so any value
            // InitializeControls gave them is discarded before InitializeData runs.
            this.InitializeControls();
            this.pendingAction = null;
            this.pageHandler = null;
            this.InitializeData();
        }
    }
}
