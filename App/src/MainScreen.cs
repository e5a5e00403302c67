/*
 * Sets up a screen: the constructor stores the importer, connection state and data source it is
 * given, and seeds its UI-state fields with starting values. Several fields are derived from those
 * arguments or from the shared NavigationForm.Instance.Importer. The constructor turns off the
 * chat object's Topmost flag after saving its prior value. It builds the controls through
 * InitializeComponent only after all of this is done.
 */
namespace App
{
    public sealed partial class MainScreen : ScreenBase
    {
        private Resco.Controls.CommonControls.TabControl mainTabControl;
        private Resco.Controls.CommonControls.TabPage firstTab;
        private Resco.Controls.CommonControls.TabPage secondTab;
        private LayoutEngine contentView;
        private BrushStyle selectedItem;
        private Resco.Controls.CommonControls.TransparentLabel titleLabel;
        private ItemListView colorPalette;
        private BrushStyle pageItem;
        private Resco.Controls.CommonControls.TransparentLabel subtitleLabel;
        private ActionButton saveButton;
        private ActionButton cancelButton;
        private Resco.Controls.OutlookControls.ImageButton backImageButton;
        private Resco.Controls.CommonControls.TransparentLabel hintLabel;
        private ValueField nameInput;
        private Resco.Controls.CommonControls.TransparentLabel valueLabel;
        private ValueField valueInput;
        private ProgressIndicator navigator;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.CommonControls.ToolbarItem firstToolbarItem;
        private Resco.Controls.CommonControls.ToolbarItem secondToolbarItem;
        private Resco.Controls.CommonControls.ToolbarItem thirdToolbarItem;
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.Timer hideTimer;
        private int pageIndex;
        private string pageTitle;
        private DataImporter appContext;
        /// <summary>
        /// Read-only view of appContext, which is assigned only in the constructor here.
        /// </summary>
        private DataImporter AppContext { get { return this.appContext; } }
        private ConnectionState dataModel;
        private DataSource document;
        private DocumentModel formatter;
        private ChatHandler themeSource;
        private bool isLoaded;
        private EntryEventArgs measurement;
        private bool isBusy;
        private bool isDirty;
        private bool isClosing;
        private BoundsInfo lastBounds;
        private string lastPath;
        private BoundsInfo lastRecord;
        private uint lastId;
        /// <summary>
        /// A copy of the TouchEnabled preference taken once at construction; because it is a bool
        /// value, later changes to the preference do not update it.
        /// </summary>
        private bool isTouchMode;
        private bool isVisible;
        private PositionMode mode;
        private bool isLocked;
        private Point2D sequence;
        private BoundsInfo originalBounds;
        /// <summary>
        /// Set from either LargeFontSize or SmallFontSize, depending on the touch preference.
        /// </summary>
        private int fontSize;
        private Snapshot dialog;
        private Selection parentView;
        private MainScreen.StatusCode currentStatus;
        private MainScreen.EditMode currentLayout;
        private bool isAnimating;
        private bool isRefreshing;
        private bool isFocused;
        private EntryEventArgs labelMeasure;
        private EntryEventArgs sourceRecord;
        private EntryEventArgs hintMeasure;
        private double leftMargin;
        private double topMargin;
        private double rightMargin;
        private double bottomMargin;
        private double scrollOffset;
        private double zoomLevel;
        private double startX;
        private double startY;
        private double endX;
        private EntryEventArgs pendingMeasure;
        private bool showHints;
        private bool showTitle;
        private int maxItems;
        private bool isEnabled;
        private Point2D firstSequence;
        private Point2D endPoint;
        /// <summary>
        /// Holds the chat object's Topmost value as it was before the constructor set it to false,
        /// so that value is not lost.
        /// </summary>
        private bool wasTopmost;
        private short alphaLevel;
        private System.Drawing.Color accentColor;
        private string[] labels;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;

        /// <summary>
        /// Every argument is dereferenced here, so none may be null. The arguments are stored
        /// before any derived field that reads them is set.
        /// </summary>
        public MainScreen(DataImporter appContext, ConnectionState dataModel, DataSource document)
        {
            labels = ResourceStrings.GetStrings(63);
            isLoaded = true;
            isBusy = false;
            mode = PositionMode.Default;
            isLocked = false;
            isDirty = false;
            isVisible = true;
            isClosing = false;
            lastBounds = default(BoundsInfo);
            this.appContext = appContext;
            this.dataModel = dataModel;
            this.document = document;
            // These two come from NavigationForm.Instance.Importer, not from the appContext
            // argument. If the two importers differ, formatter and themeSource can differ from
            // appContext.Items2 and appContext.Chat.
            formatter = NavigationForm.Instance.Importer.Items2;
            themeSource = NavigationForm.Instance.Importer.Chat;
            lastPath = "";
            lastId = 0u;
            lastRecord = default(BoundsInfo);
            // Moves the data source to the last position saved in settings before the measurement
            // and layout state are built.
            this.document.Position = this.dataModel.Settings.LastPosition.Value;
            // Built from the dataset's category, the default item format and the importer's title.
            measurement = new EntryEventArgs();
            measurement.Category = this.appContext.Dataset.Category;
            measurement.Format = this.appContext.Items2.Defaults.Format;
            measurement.Text = this.appContext.GetTitle();
            isTouchMode = this.dataModel.Settings.PreferenceValues.TouchEnabled;
            // This reads the preference again instead of isTouchMode, but both hold the same value
            // at this point.
            if (this.dataModel.Settings.PreferenceValues.TouchEnabled)
            {
                fontSize = this.appContext.Chat.LargeFontSize;
            }
            else
            {
                fontSize = this.appContext.Chat.SmallFontSize;
            }
            // Both start as null, so any code that uses dialog or pendingMeasure has to handle the
            // case where it was never assigned.
            dialog = null;
            pendingMeasure = null;
            currentLayout = MainScreen.EditMode.None;
            currentStatus = MainScreen.StatusCode.Idle;
            isAnimating = false;
            isRefreshing = false;
            isFocused = false;
            // Each of these three argument objects gets only its Text, taken from Strings by a
            // fixed key.
            labelMeasure = new EntryEventArgs();
            labelMeasure.Text = Strings.Get(99001);
            sourceRecord = new EntryEventArgs();
            sourceRecord.Text = Strings.Get(99008);
            hintMeasure = new EntryEventArgs();
            hintMeasure.Text = Strings.Get(99015);
            leftMargin = 0d;
            topMargin = 0d;
            rightMargin = 0d;
            startX = 0d;
            startY = 0d;
            endX = 0d;
            bottomMargin = 0d;
            scrollOffset = 0d;
            zoomLevel = 0d;
            showHints = true;
            alphaLevel = 150;
            // alphaLevel is used as an index into ItemListView.Colors, so it must stay within that
            // collection's range. The entry is cast to int, and Color.FromArgb reads that int as a
            // packed ARGB value.
            accentColor = System.Drawing.Color.FromArgb((int)ItemListView.Colors[(int)alphaLevel]);
            wasTopmost = this.appContext.Chat.Topmost;
            // The previous value is already saved in wasTopmost, so it is safe to clear it here.
            this.appContext.Chat.Topmost = false;
            // Runs last, after every field is seeded, so anything it reads already holds its
            // starting value.
            InitializeComponent();
        }
    }
}
