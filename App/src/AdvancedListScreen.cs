/*
 * Holds the state of a screen built on ScreenBase: a tab control with its pages, two image lists,
 * several list templates made of divider, label, image and button cells, and the services passed
 * in at construction. The constructor stores those services and reads a document model from the
 * importer. It then resets the selection indices, the size limits and the scroll offsets to -1 and
 * clears the flags. InitializeComponent runs only after every one of these fields has a value.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace App
{
	internal sealed partial class AdvancedListScreen : ScreenBase
	{
		
		private Resco.Controls.CommonControls.TabControl tabControl;

		
		private Resco.Controls.CommonControls.TabPage firstTabPage;

		
		private Resco.Controls.CommonControls.TabPage secondTabPage;

		
		private Resco.Controls.CommonControls.TabPage tabPageThird;

		
		private Resco.Controls.CommonControls.TabPage fourthTabPage;

		
		private Resco.Controls.CommonControls.TabPage fifthTabPage;

		
		private ImageList imageListSmall;

		
		private ImageList imageListLarge;

		
		private DateCellSet itemViewPrimary;

		
		private DividerLine labelTitle;

		
		private DividerLine labelSubtitle;

		
		private DividerLine labelDetail;

		
		private DividerLine labelStatus;

		
		private DividerLine labelCount;
		
		private DividerLine labelFooter;

		
		private DividerLine labelHeader;

		
		private LabelCell textCellFirst;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellPrimary;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellSecondary;

		
		private LabelCell textCellSecond;

		
		private LabelCell textCellThird;

		
		private LabelCell textCellFourth;

		
		private LabelCell textCellFifth;

		
		private LabelCell textCellSixth;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellThird;

		
		private LabelCell textCellSeventh;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellFourth;

		
		private LabelCell textCellEighth;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellFifth;

		
		private LabelCell textCellNinth;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellSixth;

		
		private LabelCell textCellTenth;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellSeventh;
		private LabelCell textCellEleventh;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellEighth;

		
		private LabelCell textCellTwelfth;

		
		private Resco.Controls.AdvancedList.ButtonCell buttonCell;

		
		private DateCellSet itemViewSecondary;

		
		private DividerLine labelNote;

		
		private DividerLine labelCaption;

		
		private LabelCell textCellThirteenth;

		
		private LabelCell textCellFourteenth;

		
		private LabelCell textCellFifteenth;

		
		private StyleSettings styleSettings;

		
		private DateCellSet itemViewTertiary;

		private DividerLine labelValue;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellNinth;

		
		private LabelCell textCellSixteenth;

		
		private LabelCell textCellSeventeenth;

		
		private LabelCell textCellEighteenth;

		
		private LabelCell textCellNineteenth;

		
		private Resco.Controls.AdvancedList.ImageCell imageCellTenth;

		
		private LabelCell textCellTwentieth;

		
		private LabelCell textCellTwentyFirst;

		
		private DividerLine labelPrefix;

		
		private DividerLine labelSuffix;

		
		private LabelCell textCellTwentySecond;

		
		private LabelCell textCellTwentyThird;

		
		private LabelCell textCellTwentyFourth;

		
		private LabelCell textCellTwentyFifth;

		
		private LabelCell textCellTwentySixth;

		
		private LabelCell textCellTwentySeventh;

		private DateCellSet itemViewQuaternary;

		
		private DividerLine labelLeft;

		
		private DividerLine labelRight;

		
		private LabelCell textCellTwentyEighth;

		
		private LabelCell textCellTwentyNinth;

		
		private LabelCell textCellThirtieth;

		private Timer refreshTimer;

		
		private ConnectionState screenContext;

		
		private DataSource dataSource;

		
		private DataImporter appModel;

		
		private DocumentModel documentModel;

		private ReportExporter navigationService;

		
		private bool isLoading;

		
		private bool isInitialized;

		
		/// <summary>
		/// primaryIndex and the nine short index fields after it all start at -1 in the
		/// constructor.
		/// </summary>
		private short primaryIndex;

		
		private short secondaryIndex;

		
		private short tertiaryIndex;

		
		private short quaternaryIndex;

		
		private short fifthIndex;

		
		private short sixthIndex;

		
		private short seventhIndex;

		
		private short eighthIndex;

		
		private short ninthIndex;

		
		private short tenthIndex;

		
		/// <summary>
		/// The four width and height limits and the two scroll offsets all start at -1f, not 0f.
		/// </summary>
		private float minimumWidth;

		
		private float maximumWidth;

		
		private float minimumHeight;

		
		private float maximumHeight;

		
		private float scrollOffsetX;

		
		private float scrollOffsetY;

		
		private double averageDelay;

		
		/// <summary>
		/// Starts as RecordHeader.Default in the constructor.
		/// </summary>
		private RecordHeader viewMode;

		
		private ToggleFlags layoutState;

		
		private bool isDirty;

		
		private BoundsInfo scrollState;

		
		private int visibleItemCount;

		
		private int rowOffset;

		
		private int lastRowIndex;

		
		private bool isRefreshPending;

		
		/// <summary>
		/// Null until something assigns it; the constructor clears it explicitly.
		/// </summary>
		private ConfirmDialog selectedEntry;

		/// <summary>
		/// Filled from ResourceStrings in the constructor before any other field is set.
		/// </summary>
		private string[] textBuffer;

		/// <summary>
		/// appModel must not be null, because Items2 is read from it here. The other three
		/// arguments are stored as given, without checks.
		/// </summary>
		public AdvancedListScreen(ConnectionState screenContext, DataSource dataSource, DataImporter appModel, ReportExporter navigationService)
		{
			// Loaded first. Because InitializeComponent runs last, these strings are already in
			// place when it runs.
			this.textBuffer = ResourceStrings.GetStrings(32U);
			this.isInitialized = false;
			this.screenContext = screenContext;
			this.dataSource = dataSource;
			this.appModel = appModel;
			// Read once, so documentModel keeps whatever Items2 returned at construction time. A
			// null appModel throws NullReferenceException at this line.
			this.documentModel = appModel.Items2;
			this.navigationService = navigationService;
			this.isLoading = false;
			this.isDirty = false;
			this.scrollState = default(BoundsInfo);
			// Each of the ten short indices is set to -1. tenthIndex, ninthIndex and eighthIndex
			// are assigned in reverse order, which changes nothing because they are independent
			// fields.
			this.primaryIndex = -1;
			this.secondaryIndex = -1;
			this.tertiaryIndex = -1;
			this.quaternaryIndex = -1;
			this.fifthIndex = -1;
			this.sixthIndex = -1;
			this.seventhIndex = -1;
			this.tenthIndex = -1;
			this.ninthIndex = -1;
			this.eighthIndex = -1;
			// minimumWidth, maximumWidth, minimumHeight and maximumHeight start at -1f, like the
			// two scroll offsets that follow.
			this.minimumWidth = -1f;
			this.maximumWidth = -1f;
			this.minimumHeight = -1f;
			this.maximumHeight = -1f;
			this.scrollOffsetX = -1f;
			this.scrollOffsetY = -1f;
			// Starting view mode before any user action changes it.
			this.viewMode = RecordHeader.Default;
			// visibleItemCount and rowOffset start at 0, while lastRowIndex starts at -1 like the
			// other index fields.
			this.visibleItemCount = 0;
			this.lastRowIndex = -1;
			this.rowOffset = 0;
			this.selectedEntry = null;
			this.isRefreshPending = false;
			// Called after every field is assigned, so code it runs sees the stored services, the
			// strings and the -1 defaults.
			this.InitializeComponent();
		}
	}
}
