/*
 * Sets up the main screen form and gives all of its state a known starting value. The constructor
 * keeps the importer and the session passed to it. It reads two more objects from the importer of
 * the shared navigation form. It then resets the selection, drawing and view fields and picks a
 * row height from a compact flag in the dataset. Only after that does it call InitializeComponent.
 * The fields are grouped into controls, commands, state, drawing and view regions.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;

using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;
using Resco.Controls.AdvancedComboBox;


namespace App
{
    // Gestisce la schermata principale
    internal sealed partial class MainForm2 : ScreenBase
    {

    #region Costanti private
        /// <summary>
        /// Converts seconds to hours and equals 1/3600, so 7200 seconds times this constant gives 2
        /// hours.
        /// </summary>
        private const double HoursPerSecond = 0.0002777777777777778;
        private const double Tolerance = 0.02;
    #endregion
    #region Variabili private

  #region Controlli
        private Resco.Controls.CommonControls.TabControl mainTabs;
        private Resco.Controls.CommonControls.TabPage listTab;
        private Resco.Controls.CommonControls.TabPage detailTab;
        private NavigationState editPanel;
        private BrushStyle primaryTable;
        private Resco.Controls.CommonControls.TransparentLabel titleLabel;
        private ItemListView contentPanel;
        private BrushStyle footerPanel;
        private Resco.Controls.CommonControls.TransparentLabel statusLabel;
        private InputBox detailPanel;
        private Resco.Controls.CommonControls.TransparentLabel footerLabel;
        private HistoryTextBox activeField;
        private ActionButton addButton;
        private ActionButton prevButton;
        private ActionButton closeButton;
        private ProgressIndicator pageCursor;
        private GroupPanel pageNavigator;
        private CaptionLabel selectedItem;
        private InputBox headerPanel;
  #endregion

  #region Comandi
        private CaptionLabel[] itemList;
        private HistoryTextBox[] fieldItems;
        private CaptionLabel previousItem;
        private ActionButton helpButton;
        private ColorScheme exportOptions;
        private ProgressIndicator pageSource;
        private Resco.Controls.CommonControls.ToolbarControl commandToolbar;
        private Resco.Controls.CommonControls.ToolbarItem firstItem;
        private Resco.Controls.CommonControls.ToolbarItem previousItem2;
        private Resco.Controls.CommonControls.ToolbarItem exitItem;
        private Resco.Controls.CommonControls.ToolbarItem lastItem;
  #endregion

  #region Stato
        private System.Windows.Forms.Timer refreshTimer;
        private System.Windows.Forms.Timer autoSaveTimer;
        private System.Windows.Forms.Timer idleTimer;
        private int retryCount;
        private System.Windows.Forms.Timer blinkTimer;
        private System.Windows.Forms.Keys heldKey;
        private DataImporter appHost;
        /// <summary>
        /// Read-only access to the importer passed into the constructor; it returns the appHost
        /// reference itself, so both names refer to one object.
        /// </summary>
        private DataImporter AppContext { get { return this.appHost; } }
        /// <summary>
        /// Session object taken as the constructor's second argument and kept for the form's
        /// lifetime.
        /// </summary>
        private AppContext2 session;
        private DocumentModel localeInfo;
        private ChatHandler numberFormat;
        private bool isLoaded;
        private EntryEventArgs currentSelection;
        private bool isCompact2;
        private bool isDirty;
        private EntryEventArgs emptySelection;
        private bool isBusy;
        private bool dataLoaded;
        private bool isClosing;
        private Measurement startPoint;
        private Measurement endPoint;
  #endregion

  #region Disegno
        private bool isHovering;
        private bool isAnimating;
        private double currentValue;
        private double scaleX;
        private double scaleY;
        private double previousValue;
        private double offsetX;
        private double offsetY;
        private Measurement minPoint;
        private Measurement maxPoint;
        private Measurement cursorPoint;
        private double marginLeft;
        private double marginTop;
        private double marginRight;
        private double marginBottom;
        private double padding;
        private StateKind alignment;
        private StateKind wrapMode;
        private PlotDialog selectedRange;
        private bool isEnabled;
        private bool isReadOnly;
        private FilterState selectedFilter;
        private short navigationLevel;
        private object lastValue;
        private PlaneProjector viewMode;
        /// <summary>
        /// Set once in the constructor from the dataset's compact flag: one display factor when
        /// compact, two otherwise.
        /// </summary>
        private short rowHeight;
  #endregion

  #region Vista
        private Snapshot busySpinner;
        private bool isCompact;
        private bool showGrid;
        private SideMenu captionProvider;
        private CanvasRenderer filterMode;
        private Point2D defaultColumn;
        private bool isFocused;
        private string[] labelTexts;
  #endregion


    #endregion

    #region Inizializzazione schermata
    /// <summary>
    /// Needs a non-null b, because its Dataset flags are read below. NavigationForm.Instance and
    /// its Importer must also already exist, because localeInfo and numberFormat come from there
    /// and not from b.
    /// </summary>
    public MainForm2(DataImporter b, AppContext2 c)
{
  // Label texts for this screen are fetched by resource number before any other field is set.
  labelTexts = ResourceStrings.GetStrings(87);
  isLoaded = false;
  currentSelection = null;
  isCompact2 = true;
  isBusy = false;
  dataLoaded = false;
  isClosing = false;
  appHost = b;
  session = c;
  // These two objects come from the shared navigation form's importer, which may be a different
  // object from the b argument.
  localeInfo = NavigationForm.Instance.Importer.Items2;
  numberFormat = NavigationForm.Instance.Importer.Chat;
  isDirty = false;
  // emptySelection gets a fresh, blank EntryEventArgs while currentSelection stays null, so the
  // two start out different.
  emptySelection = new EntryEventArgs();
  isAnimating = false;
  currentValue = 0d;
  previousValue = 0d;
  minPoint = default(Measurement);
  scaleX = 0d;
  offsetX = 0d;
  maxPoint = default(Measurement);
  scaleY = 0d;
  offsetY = 0d;
  cursorPoint = default(Measurement);
  marginLeft = 0d;
  marginTop = 0d;
  marginRight = 0d;
  marginBottom = 0d;
  padding = 0d;
  navigationLevel = 0;
  isCompact = false;
  selectedRange = null;
  isEnabled = false;
  selectedFilter = null;
  isReadOnly = false;
  alignment = StateKind.Default;
  wrapMode = StateKind.Default;
  startPoint = default(Measurement);
  endPoint = default(Measurement);
  isHovering = false;
  lastValue = null;

  // Masked bit test on the dataset flags: it is true only when the Compact bit is set, whatever
  // other bits are present.
  if ((appHost.Dataset.Flags & StatusFlags.Compact) == StatusFlags.Compact) {
    // With a display factor of 3, for example, the row height is 3 here and 6 in the other branch;
    // either result is cast to short.
    rowHeight = (short)DisplayMetrics.Factor;
  } else {
    rowHeight = (short)(2 * DisplayMetrics.Factor);
  }
  busySpinner = null;
  isFocused = false;
  // Runs last, after every field above holds its starting value.
  InitializeComponent();
}
  #endregion
    }
}
