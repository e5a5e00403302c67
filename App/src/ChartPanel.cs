/*
 * Declares part of a screen class derived from ScreenBase that holds the controls of a tabbed
 * panel with a toolbar, plus the drawing, sampling, playback and axis state the panel works with.
 * The constructor stores the importer, application context and correction mode it is given, resets
 * that state to empty or zero values, and prepares a sound player. It may start the context's chat
 * before it builds the controls through InitializeComponent.
 */
namespace App {
	internal sealed partial class ChartPanel: ScreenBase {
		/// <summary>
		/// Equals 1/3600, one degree divided into 3600 parts, which is one arc second.
		/// </summary>
		private const double OneArcSecond=0.0002777777777777778;
		private Resco.Controls.CommonControls.TabControl tabControl;
		private Resco.Controls.CommonControls.TabPage firstTabPage;
		private Resco.Controls.CommonControls.TabPage secondTabPage;
		private NavigationState dataSource;
		private ItemListView canvas;
		private CatalogSource formatter;
		private ActionButton2 priceSeries;
		private ActionButton2 endTime;
		private ActionButton2 elapsedTime;
		private CaptionLabel minimumValue;
		private CaptionLabel maximumValue;
		private CaptionLabel captionLabel;
		private CaptionLabel detailLabel;
		private CaptionLabel scaleFactor;
		private ColorScheme colorScheme;
		private ActionButton headerFont;
		private ActionButton bodyFont;
		private ActionButton footerFont;
		private ProgressIndicator layout;
		private System.Windows.Forms.PictureBox logoPictureBox;
		private BrushStyle footerPanel;
		private Resco.Controls.CommonControls.TransparentLabel statusLabel;
		private DateCellSet selectionModel;
		private DividerLine leftPadding;
		private DividerLine rightPadding;
		private LabelCell thumbnailSize;
		private Resco.Controls.AdvancedList.ImageCell thumbnailCell;
		private LabelCell thumbnailMargin;
		private LabelCell thumbnailOffset;
		private DividerLine topPadding;
		private DividerLine bottomPadding;
		private Resco.Controls.CommonControls.ToolbarControl toolbar;
		private Resco.Controls.CommonControls.ToolbarItem saveItem;
		private Resco.Controls.CommonControls.ToolbarItem cancelItem;
		private Resco.Controls.CommonControls.ToolbarItem deleteItem;
		private Resco.Controls.CommonControls.ToolbarItem refreshItem;
		private Resco.Controls.CommonControls.ToolbarItem printItem;
		private Resco.Controls.CommonControls.ToolbarItem helpItem;
		private BrushStyle secondaryBrush;
		private CanvasRenderer renderer;
		private System.Windows.Forms.Timer refreshTimer;
		private DataImporter context;
		private AppContext2 fixSource;
		private ErrorLevel dataContext;
		private bool isDirty;
		private Point2D startPoint;
		private Point2D endPoint;
		private Point2D anchorPoint;
		private double zoomLevel=0.0,panOffset=0.0,rotationAngle=0.0;
		private BrushTool cursor;
		private bool canvasReady;
		private Point2D defaultPoint;
		private bool hasSecondary;
		private Point2D dragStart;
		private Point2D dragEnd;
		private Measurement clipRegion;
		private bool isCaptured;
		private double velocityX=0.0,velocityY=0.0;
		private Measurement previousSample;
		private Measurement currentSample;
		private Measurement headingFix;
		private bool hasFix;
		private short pollCounter=0;
		private string statusText="";
		private bool isPlaying;
		private System.Threading.Thread playbackThread;
		private System.Media.SoundPlayer soundPlayer;
		private double priceDelta=0.0,volume=0.0,balance=0.0,baseOffset=0.0;
		private Measurement lastReading;
		private Measurement calibration;
		private Measurement baseline;
		private CorrectionSource mode;
		private InternalState state;
		private bool isInitialized,isRefreshing,isExpanded=false;
		private double minZoom=0.0,leftOffset=0.0,tickInterval=0.0,leftLimit=0.0,fadeDuration=0.0;
		private bool isVisible;
		private Point2D focusPoint;
		private Point2D selectionStart;
		private Point2D selectionEnd;
		private PendingAction pendingAction;
		private ImageHandle leftImage;
		private ImageHandle rightImage;
		private Defaults theme;
		private PlaneProjector layoutOptions;
		private short lineWidth;
		private MotionStateBase pageDescriptor;
		private TrackSegment tooltip;
		private Snapshot documentInfo;
		private bool isSaved;
		private bool isCollapsed,isFirstLaunch=false;
		/// <summary>
		/// Field initializers like this one run before the constructor body, so the table is
		/// already loaded when the constructor starts; 58 is passed as it stands.
		/// </summary>
		private string[] labels=ResourceStrings.GetTable(58);
		private AxisKind animator;
		private double axisMin=0.0,axisMax=0.0,axisCenter=0.0,offsetBottom=0.0,elapsedSeconds=0.0;
		/// <summary>
		/// Many assignments below give fields the same values their initializers already set, such
		/// as pollCounter and statusText, so changing an initializer alone will not change those
		/// starting values, because the body overwrites them.
		/// </summary>
		public ChartPanel(DataImporter importer,AppContext2 source,CorrectionSource correctionMode,bool flag){
			context=importer;fixSource=source;mode=correctionMode;isCaptured=false;
			velocityX=velocityY=0.0;previousSample=currentSample=headingFix=default(Measurement);hasFix=false;
			pollCounter=0;statusText="";
			state=InternalState.Idle;isPlaying=false;playbackThread=null;priceDelta=0.0;
			lastReading=new Measurement(0.0,false);baseOffset=volume=0.0;calibration.IsValid=false;
			calibration.Value=balance=0.0;documentInfo=null;cursor=null;
			leftImage=rightImage=null;pendingAction=null;theme=Defaults.Standard;
			defaultPoint=new Point2D(0.0,0.0,0.0,false);canvasReady=hasSecondary=false;isVisible=true;
			// Line width scales with DisplayMetrics.Factor and the cast to short truncates: a
			// factor of 1.5 gives 3, while a factor of 1.2 gives 2.4, which becomes 2. The sound
			// file path joins AppPath directly to a resource string, with no separator added
			// between them.
			lineWidth=(short)(2*DisplayMetrics.Factor);soundPlayer=new System.Media.SoundPlayer(NavigationForm.AppPath+Strings.Get(41607));
			pageDescriptor=null;tooltip=null;isSaved=false;isFirstLaunch=true;
			animator=AxisKind.Initial;axisMin=axisMax=axisCenter=offsetBottom=elapsedSeconds=0.0;
			// The nested conditional sets isCollapsed to true when mode is Bar, Edit or Preview,
			// and to false for any other mode; for example, Edit takes the inner true branch. Only
			// in those cases is context.Chat started, and this happens before InitializeComponent
			// runs.
			isCollapsed=mode!=CorrectionSource.Bar?mode!=CorrectionSource.Edit?mode==CorrectionSource.Preview:true:true;if(isCollapsed)context.Chat.Start();
			// Runs after the fields above are set, so the designer-built controls, and any
			// handlers they attach, see the initialized state rather than the type defaults.
			InitializeComponent();
		}
	}
}
