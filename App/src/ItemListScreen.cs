/*
 * Sets up part of a Windows Forms screen built on Resco list and common controls. Its fields hold
 * tab pages, list cells, toolbar items, buttons and a timer, along with the state the screen
 * tracks: measurements, points, flags and a page index. The constructor stores the data importer
 * and the application context it is given and loads a string table. It then sets most state fields
 * to a known starting value, and only after that calls BuildLayout.
 */
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;

namespace App
{
    internal sealed partial class ItemListScreen : ScreenBase
    {
        /// <summary>
        /// Holds the value 1/3600 as a double literal.
        /// </summary>
        private const double HourFraction = 0.0002777777777777778;

        private Resco.Controls.CommonControls.TabControl tabControl;
        private Resco.Controls.CommonControls.TabPage firstTabPage;
        private Resco.Controls.CommonControls.TabPage secondTabPage;
        private NavigationState pageLoader;
        private ItemListView itemFormatter;
        private CatalogSource layout;
        private ActionButton2 okButton;
        private ActionButton2 cancelButton;
        private ActionButton2 helpButton;
        private CaptionLabel statusPanel;
        private System.Windows.Forms.PictureBox logoBox;
        private ColorScheme theme;
        private ActionButton headerRow;
        private ActionButton footerRow;
        private ActionButton selectedRow;
        private ProgressIndicator scrollState;
        private BrushStyle summaryLabel;
        private Resco.Controls.CommonControls.TransparentLabel captionLabel;
        private DateCellSet commands;
        private DividerLine nameCell;
        private DividerLine valueCell;
        private LabelCell labelCell;
        private Resco.Controls.AdvancedList.ImageCell imageCell;
        private LabelCell amountCell;
        private LabelCell totalCell;
        private DividerLine unitCell;
        private DividerLine noteCell;
        private Resco.Controls.CommonControls.ToolbarControl toolbar;
        private Resco.Controls.CommonControls.ToolbarItem saveItem;
        private Resco.Controls.CommonControls.ToolbarItem cancelItem;
        private Resco.Controls.CommonControls.ToolbarItem printItem;
        private Resco.Controls.CommonControls.ToolbarItem shareItem;
        private Resco.Controls.CommonControls.ToolbarItem refreshItem;
        private Resco.Controls.CommonControls.ToolbarItem closeItem;
        private BrushStyle detailLabel;
        private CanvasRenderer pageState;
        private System.Windows.Forms.Timer refreshTimer;

        private DataImporter context;
        /// <summary>
        /// Read-only access to the importer passed to the constructor; the Context field below
        /// holds the separate AppContext2 argument.
        /// </summary>
        private DataImporter AppContext { get { return this.context; } }
        private AppContext2 Context;
        private RenderMode itemSource;
        private Toggle unitSystem;
        private Toggle fallbackUnitSystem;
        private bool isLoaded;
        private Point2D origin;
        private Point2D target;
        private Point2D offset;
        private double minValue;
        private double maxValue;
        private double stepValue;
        private BrushTool selection;
        private bool isDirty;
        private Point2D anchorPoint;
        private bool isBusy;
        private Point2D backupPath;
        private Point2D endPoint;
        private Measurement measure;
        private bool isDragging;
        private double left;
        private double pointerY;
        private Measurement lastMeasure;
        private Measurement previousMeasure;
        private Measurement pendingMeasure;
        private bool isScrolling;
        private short pageIndex;
        private double scale;
        private Measurement currentMeasure;
        private Measurement scrollMeasure;
        private Measurement nextMeasure;
        private InternalState viewMode;
        private bool isInitialized;
        private bool isNavigating;
        private bool isRefreshing;
        private PlaneProjector snapshot;
        private short rowHeight;
        private Snapshot valueProvider;
        private bool isEditable;
        private bool isReady;
        private string[] labels;

        public ItemListScreen(DataImporter importer, AppContext2 appContext, bool flag)
        {
            // The string table is loaded before any other state is set, so the labels array is
            // already in place when BuildLayout runs at the end.
            labels = ResourceStrings.GetStrings(58);
            isInitialized = false;
            isNavigating = false;
            isRefreshing = false;
            context = importer;
            Context = appContext;
            isDragging = false;
            left = 0d;
            pointerY = 0d;
            lastMeasure = default(Measurement);
            previousMeasure = default(Measurement);
            pendingMeasure = default(Measurement);
            isScrolling = false;
            pageIndex = 0;
            // The screen starts in the Normal view mode. The primary toggle is the active unit
            // system and the secondary one is its fallback.
            viewMode = InternalState.Normal;
            unitSystem = Toggle.Primary;
            fallbackUnitSystem = Toggle.Secondary;
            // The current measurement is built through its constructor. The scroll measurement
            // below is instead reset member by member, with HasValue false and Value zero.
            currentMeasure = new Measurement(0d, false);
            scale = 0d;
            scrollMeasure.HasValue = false;
            scrollMeasure.Value = 0d;
            valueProvider = null;
            selection = null;
            // The anchor starts at zero on every coordinate, with its final flag false.
            anchorPoint = new Point2D(0d, 0d, 0d, false);
            isDirty = false;
            isBusy = false;
            // The row height scales with the display factor. If the factor is fractional, the cast
            // to short drops the fraction: a factor of 1.25 gives 2.5, which is stored as 2.
            rowHeight = (short)(2 * DisplayMetrics.Factor);
            isEditable = false;
            // This is the only flag the constructor sets to true; the dirty, busy, editable,
            // dragging, scrolling and navigation flags all start false.
            isReady = true;
            // BuildLayout is called last, so any state it reads has already been given its
            // starting value above.
            BuildLayout();
        }
    }
}
