/*
 * Sets up an editor screen: the constructor resets its view, drag, measurement and selection state
 * to neutral defaults and stores the importer context, connection state and data source it is
 * given. It seeds the data source's zoom from the connection's view-scale setting, works out a
 * step direction of +1 or -1 from the clock's mode, speed and orientation unit, and only then
 * calls BuildLayout. SyncZoomFromNavigator later pushes the data source's zoom back into the zoom
 * editor control.
 */
using System;
using System.Linq;

namespace App
{
    internal sealed partial class EditorDialog : ScreenBase
    {
        private const int PrimaryTabIndex = 1;

        private Resco.Controls.CommonControls.TabControl mainTabs;
        private Resco.Controls.CommonControls.TabPage detailsTab;
        private Resco.Controls.CommonControls.TabPage detailPage;
        private LayoutEngine itemPresenter;
        private ItemListView detailPanel;
        private CatalogSource footerPanel;
        private ActionButton2 captionState;
        private ActionButton2 priceInput;
        private ActionButton2 discountInput;
        private CaptionLabel imageSource;
        private System.Windows.Forms.PictureBox thumbnail;
        private ColorScheme zoomControl;
        private ActionButton nameEdit;
        private ActionButton codeEdit;
        private ActionButton noteEdit;
        private ProgressIndicator validationRule;
        private BrushStyle dateValue;
        private Resco.Controls.CommonControls.TransparentLabel titleLabel;
        private DateCellSet itemList;
        private DividerLine spacerRow;
        private DividerLine mainRow;
        private LabelCell cellStyle;
        private Resco.Controls.AdvancedList.ImageCell iconCell;
        private LabelCell subtitleStyle;
        private LabelCell headerStyle;
        private DividerLine secondRow;
        private DividerLine stateLabel;
        private Resco.Controls.CommonControls.ToolbarControl actionBar;
        private Resco.Controls.CommonControls.ToolbarItem nextItem;
        private Resco.Controls.CommonControls.ToolbarItem confirmItem;
        private Resco.Controls.CommonControls.ToolbarItem clearItem;
        private Resco.Controls.CommonControls.ToolbarItem deleteButton;
        private Clock preview;
        private System.Windows.Forms.Timer refreshTimer;
        private DataImporter appContext;
        private DataImporter AppContext { get { return this.appContext; } }
        private ConnectionState connectionState;
        private DataSource controller;
        private RenderMode deviceInfo;
        private Toggle primaryScheme;
        private Toggle secondaryScheme;
        private bool isDirty;
        private Point2D minimumBounds;
        private Point2D maximumBounds;
        private Point2D currentPosition;
        private double scaleX;
        private double scaleY;
        private double scaleZ;
        private bool hasPendingChange;
        private Point2D bounds;
        private bool isLoaded;
        private Point2D dragStart;
        private BoundsInfo queryArgs;
        private bool isVisibleHint;
        private Point2D viewOffset;
        private Measurement initialSize;
        private Measurement finalSize;
        private string statusText;
        private uint revision;
        private float opacity;
        private double elapsedSeconds;
        private Measurement currentMeasure;
        private Measurement pendingMeasure;
        private bool isLocked;
        private double threshold;
        private BrushTool selection;
        private Snapshot commandHandler;
        private bool isReady;
        private bool isBusy;
        private InternalState viewMode;
        private bool suppressEvents;
        private bool wasCancelled;
        private bool isInitialized;
        /// <summary>
        /// Holds +1 or -1 and is set only in the constructor; a zero speed never yields 0 here,
        /// because that case falls through to the default of 1.
        /// </summary>
        private int pendingDirection;
        private BrushStyle lastDate;
        private string[] labels;

        public EditorDialog(DataImporter context, ConnectionState state, DataSource source, bool option)
        {
            // The returned label array is kept in labels for the screen's own text.
            labels = ResourceStrings.GetLabels(58);
            suppressEvents = false;
            wasCancelled = false;
            isInitialized = false;
            appContext = context;
            connectionState = state;
            controller = source;
            statusText = "";
            revision = 0u;
            opacity = 0f;
            // Reads through Settings.View, so a connection state without settings throws before
            // any layout is built.
            controller.Zoom = connectionState.Settings.View.Scale;
            currentMeasure = new Measurement(0d, false);
            elapsedSeconds = 0d;
            // The measurement is cleared member by member here rather than built with the
            // two-argument constructor used for currentMeasure.
            pendingMeasure.HasValue = false;
            pendingMeasure.Value = 0d;
            isLocked = false;
            threshold = 0d;
            commandHandler = null;
            selection = null;
            isReady = false;
            bounds = new Point2D(0d, 0d, 0d, false);
            hasPendingChange = false;
            isVisibleHint = false;
            viewMode = InternalState.None;
            primaryScheme = Toggle.Primary;
            secondaryScheme = Toggle.Secondary;
            isLoaded = false;
            dragStart = new Point2D(0d, 0d, 0d, false);
            // queryArgs is zeroed field by field; the screen starts with no width, height or scale
            // to query with.
            queryArgs.Width = 0d;
            queryArgs.Height = 0d;
            queryArgs.Scale = 0d;

            // Direction rules: forward mode with a non-zero speed uses the sign of the speed, but
            // a Normal unit takes its absolute value. With speed -2.5, a Normal unit gives 1 and
            // any other unit gives -1. Backward or Reverse mode with an Inverted unit gives -1.
            // Every other case, including forward at speed 0, gives 1.
            CommandKind mode = appContext.Clock.Mode;
            double speed = appContext.Clock.Motion.Speed;
            if (mode == CommandKind.Forward && Math.Abs(speed) > 0d)
            {
                if (appContext.Clock.Orientation.GetUnit() == PlotUnit.Normal)
                {
                    pendingDirection = Math.Abs(Math.Sign(speed));
                }
                else
                {
                    pendingDirection = Math.Sign(speed);
                }
            }
            else if ((mode == CommandKind.Backward || mode == CommandKind.Reverse)
                && appContext.Clock.Orientation.GetUnit() == PlotUnit.Inverted)
            {
                pendingDirection = -1;
            }
            else
            {
                pendingDirection = 1;
            }

            // Runs last, so the controls it creates can read every field set above, including the
            // seeded zoom.
            BuildLayout();
        }

        /// <summary>
        /// Copies controller.Zoom into the zoom editor through its IValueEditor interface; it does
        /// nothing while zoomControl is still null.
        /// </summary>
        private void SyncZoomFromNavigator()
        {
            if (zoomControl != null)
            {
                ((IValueEditor)zoomControl).Value = controller.Zoom;
            }
        }
    }
}
