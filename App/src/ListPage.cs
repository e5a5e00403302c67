/*
 * Builds a list screen whose constructor copies the injected host, controller, configuration and
 * mode into fields and resets the view state. It then derives the scroll and swipe directions from
 * host and controller state, clears some receiver settings and suspends chat for locked modes.
 * Only after all of that does it build the controls. SyncPreviewPage later pushes the
 * configuration's zoom into the preview editor, and that zoom value is the one the constructor
 * copies from the controller settings.
 */
using System;
using System.Windows.Forms;
using GestureKind = App.CommandKind;
namespace App
{
internal sealed partial class ListPage : ScreenBase
{
private const int DefaultTabIndex = 1;
private Resco.Controls.CommonControls.TabControl PageTabs;
private Resco.Controls.CommonControls.TabPage FirstTab;
private Resco.Controls.CommonControls.TabPage SecondTab;
private LayoutEngine LayoutEngine;
private ItemListView Scroller;
private CatalogSource Selector;
private ActionButton2 CenterVector;
private ActionButton2 ScrollVector;
private ActionButton2 DragVector;
private CaptionLabel ScrollRange;
private CaptionLabel ZoomRange;
private CaptionLabel OffsetRange;
private CaptionLabel AngleRange;
private CaptionLabel ExtentRange;
private System.Windows.Forms.PictureBox PreviewImage;
private ColorScheme PreviewHost;
private ActionButton TitleLine;
private ActionButton SubtitleLine;
private ActionButton FooterLine;
private ProgressIndicator TextMetrics;
private BrushStyle ContentMetrics;
private Resco.Controls.CommonControls.TransparentLabel StatusLabel;
private DateCellSet Renderer;
private DividerLine HeaderSummary;
private DividerLine FooterSummary;
private LabelCell ItemStyle;
private Resco.Controls.AdvancedList.ImageCell ThumbnailCell;
private LabelCell SelectedStyle;
private LabelCell HoverStyle;
private DividerLine LeftSummary;
private DividerLine RightSummary;
private Resco.Controls.CommonControls.ToolbarControl MainToolbar;
private Resco.Controls.CommonControls.ToolbarItem SaveItem;
private Resco.Controls.CommonControls.ToolbarItem PrintItem;
private Resco.Controls.CommonControls.ToolbarItem ZoomInItem;
private Resco.Controls.CommonControls.ToolbarItem ZoomOutItem;
private Clock Clock;
private System.Windows.Forms.Timer RefreshTimer;
private System.Windows.Forms.Timer AnimationTimer;
private DataImporter Host;
private ConnectionState Controller;
private DataSource Configuration;
private ErrorLevel Lookup;
private bool IsBusy;
private Point2D StartPosition;
private Point2D EndPosition;
private Point2D ControlPosition;
private double ZoomFactor;
private double OffsetX;
private double OffsetY;
private string LastStatus;
private bool IsDragging;
private Point2D CurrentPosition;
private bool IsAnimating;
private Point2D TargetPosition;
private BoundsInfo Scrollbar;
private bool IsRefreshPending;
private Point2D LastPosition;
private Measurement PollInterval;
private Measurement RetryInterval;
private string StatusText;
private uint Revision;
private float Opacity;
private bool IsSelectionLocked;
private System.Threading.Thread RenderThread;
private double LeftMargin;
private double RightMargin;
private double TopMargin;
private double BottomMargin;
private double ScrollOffset;
private double ZoomOffset;
private Measurement FrameInterval;
private Measurement CacheInterval;
private int FirstIndex;
private int LastIndex;
private int CurrentIndex;
private bool IsInitialized;
private InternalState ActiveTheme;
private bool IsHovering;
private double HoverOffset;
private BrushTool GridOrigin;
private Snapshot PreviousSnapshot;
private bool IsDirty;
private bool IsReadOnly;
private bool IsEditMode;
private bool IsPreviewShown;
private bool IsFullscreen;
private System.Media.SoundPlayer ClickSound;
private int SwipeDirection;
private int ScrollDirection;
private double ElapsedSeconds;
private double TotalWidth;
private double TotalHeight;
private double PageWidth;
private double PageHeight;
private bool IsPageReady;
private Point2D CursorPosition;
private Point2D DragStart;
private Point2D DragEnd;
private CorrectionSource Mode;
private PendingAction ActiveSession;
private ImageHandle SelectedItem;
private ImageHandle HoveredItem;
private Defaults DefaultsSource;
private MotionStateBase NavigationHistory;
private TrackSegment ActiveFilter;
private bool IsLocked;
private BrushStyle ViewMetrics;
private string [] Labels;
private AxisKind CurrentPhase;
private double AnchorX;
private double AnchorY;
private double ScaleX;
private double ScaleY;
private double Rotation;
public ListPage( DataImporter host , ConnectionState controller , DataSource configuration , CorrectionSource mode , bool flag)
{Labels = ResourceStrings.GetStringArray(58);
IsEditMode = false;
IsPreviewShown = false;
IsFullscreen = false;
Host = host;
Controller = controller;
Configuration = configuration;
Mode = mode;
StatusText = "";
Revision = 0u;
Opacity = 0;
LastStatus = "";
// The zoom is taken from the controller settings at construction, so SyncPreviewPage publishes
// this value until something else changes Configuration.Zoom.
Configuration.Zoom = Controller.Settings.Zoom.Value;
// Being offline or having the reversed-scroll preference each selects the alternate direction. The
// default direction applies only when both are false.
if (Controller.IsOffline || Controller.Settings.PreferenceValues.ScrollReversed)
{ScrollDirection = Host.Chat.AlternateDirection;
}
else
{ScrollDirection = Host.Chat.DefaultDirection;
}
ActiveTheme = InternalState.Normal;
IsSelectionLocked = false;
RenderThread = null;
LeftMargin = 0.0;
FrameInterval = new Measurement( 0.0 , false );
BottomMargin = 0.0;
RightMargin = 0.0;
CacheInterval.HasValue = false;
CacheInterval.Value = 0.0;
TopMargin = 0.0;
ScrollOffset = 0.0;
ZoomOffset = 0.0;
FirstIndex = 0;
LastIndex = 0;
CurrentIndex = 0;
IsHovering = false;
HoverOffset = 0.0;
PreviousSnapshot = null;
GridOrigin = null;
IsInitialized = false;
IsDirty = false;
CurrentPosition = new Point2D( 0.0 , 0.0 , 0.0 , false );
IsDragging = false;
IsRefreshPending = false;
IsPageReady = true;
IsAnimating = false;
TargetPosition = new Point2D( 0.0 , 0.0 , 0.0 , false );
Scrollbar.Minimum = 0.0;
Scrollbar.Maximum = 0.0;
Scrollbar.Value = 0.0;
SelectedItem = null;
HoveredItem = null;
ActiveSession = null;
DefaultsSource = Defaults.Standard;
NavigationHistory = null;
ActiveFilter = null;
// Only the Auto and Custom receiver models are reset to None; any other model is left as the host
// set it.
if (Host.Chat.Receiver == ReceiverModel.Auto || Host.Chat.Receiver == ReceiverModel.Custom)
{Host.Chat.Receiver = ReceiverModel.None;
}
// The application path and the resource string are joined without an added separator, so any
// separator must come from the string itself.
ClickSound = new System.Media.SoundPlayer( NavigationForm.ApplicationPath + Strings.Get(41607) );
// The Abs(...) > 0 test keeps a zero velocity out of this branch. It also keeps out NaN, because
// NaN compares false; Math.Sign would throw on NaN.
if (Host.Clock.Command == GestureKind.Forward && System.Math.Abs( Host.Clock.Motion.Velocity ) > 0)
{
// With an absolute plot unit the sign is folded to positive: a velocity of -3 gives Abs(Sign(-3))
// = 1, while a relative or other unit keeps Sign(-3) = -1.
if (Host.Clock.Plot.GetUnit() == PlotUnit.Absolute)
{SwipeDirection = System.Math.Abs( System.Math.Sign( Host.Clock.Motion.Velocity ) );
}
else
{SwipeDirection = System.Math.Sign( Host.Clock.Motion.Velocity );
}
}
else if ((Host.Clock.Command == GestureKind.Backward || Host.Clock.Command == GestureKind.Reverse) && Host.Clock.Plot.GetUnit() == PlotUnit.Relative)
{
// Backward or Reverse yields -1 only with a relative plot unit; with any other unit they fall
// through to the default.
SwipeDirection = -1;
}
else
{
// Every remaining case lands here, including Forward with zero velocity.
SwipeDirection = 1;
}
CurrentPhase = AxisKind.Initial;
AnchorX = 0.0;
AnchorY = 0.0;
ScaleX = 0.0;
ScaleY = 0.0;
Rotation = 0.0;
// Bar, Edit and Preview are the only modes that lock the page, and a locked page suspends the
// host's chat before the controls are built.
IsLocked = ( Mode == CorrectionSource.Bar || Mode == CorrectionSource.Edit || Mode == CorrectionSource.Preview);
if (IsLocked)
{
Host.Chat.Suspend();
}
// InitializeComponent runs last, so control setup sees every field above already assigned,
// including the directions and the lock state.
InitializeComponent();
}
/// <summary>
/// Copies the current configuration zoom into the preview control's editor value. The null check
/// skips this when no preview host exists. The cast requires the ColorScheme instance to implement
/// IValueEditor, otherwise it throws InvalidCastException.
/// </summary>
private void SyncPreviewPage()
{
if (null != PreviewHost)
{
((IValueEditor)PreviewHost).Value = Configuration.Zoom;
}
}
}
}
