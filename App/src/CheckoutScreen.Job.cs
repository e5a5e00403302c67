using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The way to a target: the first page shows the target and the receiver's position on the
    /// map (or, toggled, the list of the points that can be targets), the distance to it and the
    /// target's name, which can be typed; the second lists the target, the position and how far
    /// and in which bearing the target lies. The position is the receiver's (position source),
    /// placed by the drawing's projection, or, for a local grid, by the place the screen was given
    /// as the grid's origin. The toolbar goes back, toggles map and list, draws them again and
    /// accepts the position (OriginPoint, IsValid); on the second page it stores the position as
    /// a point. NavigationForm.ShowEntry opens it for a target.
    /// </summary>
    internal sealed partial class CheckoutScreen
    {
        private const int LabelTable = 191;

        private readonly DataImporter presenter;
        private readonly ConnectionState settingsProvider;
        private readonly DataSource navigator;
        private readonly string[] labels;
        private readonly bool isCompact;

        private TabControl tabControl;
        private TabPage firstTabPage;
        private TabPage secondTabPage;
        private ToolbarControl toolbar;
        private ToolbarItem firstToolbarItem;
        private ToolbarItem secondToolbarItem;
        private ToolbarItem thirdToolbarItem;
        private ToolbarItem fourthToolbarItem;
        private Timer refreshTimer;

        private LayoutEngine headerBar;
        private CaptionLabel captionLabel;
        private CurveSeries curveSeries;
        private PictureBox iconPicture;
        private ColorScheme colorScheme;
        private ItemListView WizardHost;
        private CatalogSource catalogView;
        private ActionButton firstButton;
        private ActionButton secondButton;
        private ActionButton thirdButton;
        private ActionButton2 topToolButton;
        private ActionButton2 middleToolButton;
        private ActionButton2 bottomToolButton;
        private Clock cursorOverlay;
        private ProgressIndicator progressIndicator;
        private BrushStyle footerPanel;
        private DateCellSet detailsList;
        private bool showCatalog;

        // What Configure sets up: the mode, the entry and key the screen is for, the target, the
        // place given, whether the list of targets is filtered and refreshes are allowed.
        private ErrorLevel viewMode;
        private EntryEventArgs currentEntry;
        private string currentKey = "";
        private Point2D Target;
        private BoundsInfo selectedItem;
        private EntryHighlight filteredItems;
        private bool hasFilter;
        private bool isReadOnly;
        private bool showAll = true;
        private EnvelopeData recordEditor;
        private bool isDirty2;
        private double lastUpdateTime;

        // The position: where the receiver is on the map, and whether it is known.
        private Point2D Origin;
        private bool isValid;
        private DataRate parentView;

        private bool isDetaching;
        private bool isClosing;
        private bool isRefreshing;
        private bool reopenPending;

        // The entries that can be targets, in the order of the list and of the map's points.
        private readonly List<EntryEventArgs> targets = new List<EntryEventArgs>();
        private bool targetsShown;

        public CheckoutScreen(DataImporter presenter, ConnectionState settingsProvider, DataSource navigator)
        {
            this.presenter = presenter;
            this.settingsProvider = settingsProvider;
            this.navigator = navigator;
            this.labels = ResourceStrings.GetStrings(LabelTable);
            this.isCompact = DisplayMetrics.Mode == DeviceModel.Compact;
            this.seriesSource = presenter;
            this.InitializeComponent();
            base.Activated += new EventHandler(this.Screen_Activated);
            base.Deactivate += new EventHandler(this.Screen_Deactivate);
        }

        /// <summary>The hub's row: the screen for a target picked from the list (or typed).</summary>
        internal static CheckoutScreen NavigateJob(NavigationForm hub)
        {
            CheckoutScreen screen = new CheckoutScreen(hub.Importer, hub.DocumentState, hub.PositionSource);
            screen.Configure(ErrorLevel.None, null, "", default(Point2D), default(BoundsInfo), true, false, true);
            return screen;
        }

        // The context the target field looks names up in.
        private DataImporter seriesSource;

        // The handlers under the names InitializeComponent gives them.
        private void OnTabChanged(object sender, EventArgs e) { this.TabControl_SelectedIndexChanged(sender, e); }
        private void OnToolbarItemClick(object sender, EventArgs e) { this.Toolbar_ItemEntered(sender, e); }
        private void OnFormLoad(object sender, EventArgs e) { this.Screen_Load(sender, e); }
        private void OnDetach(object sender, EventArgs e) { this.Screen_Closed(sender, e); }
        private void OnKeyDown(object sender, KeyEventArgs e) { this.Screen_KeyDown(sender, e); }
        private void OnFormClosing(object sender, EventArgs e) { this.Screen_Deactivate(sender, e); }
        private void OnRefreshTick(object sender, EventArgs e) { this.RefreshTimer_Tick(sender, e); }

        /// <summary>The points that can be targets: the filtered entries, or every entry of the
        /// drawing; the list and the map show them once the map is drawn (ShowTargets).</summary>
        private void CollectTargets()
        {
            this.targets.Clear();
            if (this.hasFilter)
            {
                this.targets.AddRange(this.filteredItems.Entries);
            }
            else
            {
                foreach (object item in this.presenter.Project.Entries)
                {
                    EntryEventArgs entry = item as EntryEventArgs;
                    if (entry != null && !entry.IsDeleted)
                    {
                        this.targets.Add(entry);
                    }
                }
            }
            this.targetsShown = false;
        }

        // The targets in the list and on the map, numbered as in the list, the target's selected;
        // the view shows them all.
        private void ShowTargets()
        {
            this.targetsShown = true;
            this.catalogView.SetItems(this.targets.ConvertAll(entry => entry.Name));
            this.catalogView.SelectedIndex = this.targets.IndexOf(this.currentEntry);
            this.WizardHost.Clear();
            short id = 0;
            foreach (EntryEventArgs entry in this.targets)
            {
                this.WizardHost.DrawPoint(entry.Position.X, entry.Position.Y, entry.Position.Z.Value, entry.Name, entry.Code, entry.Position.Z, 6, -1, -1, 1, UpdateMode.Deferred, DrawMode.Normal, false, ref id);
            }
            this.UpdateFirstButton();
            this.UpdateSecondButton();
            this.UpdateThirdButton();
            if (this.targets.Count > 0)
            {
                this.WizardHost.ZoomToExtent();
            }
        }

        /// <summary>Whether there is a target: an entry, a named place, or the origin of a local grid.</summary>
        private bool HasTarget
        {
            get { return this.currentEntry != null || !string.IsNullOrEmpty(this.currentKey) || this.viewMode == ErrorLevel.LocalGrid || this.Target.X != 0.0 || this.Target.Y != 0.0; }
        }

        /// <summary>Makes entry the target (null: none, the target stays where it is).</summary>
        private void SelectTarget(EntryEventArgs entry)
        {
            this.currentEntry = entry;
            if (entry != null)
            {
                this.Target = entry.Position;
                this.currentKey = entry.Name;
            }
            if (entry != null && this.curveSeries.Parent == null)
            {
                // The target field is on the page only once there is a target (BuildLayout).
                ((Control)this.footerPanel ?? this.firstTabPage).Controls.Add(this.curveSeries);
            }
            this.curveSeries.Visible = entry != null;
            if (this.curveSeries.SelectedEntry != entry)
            {
                this.curveSeries.SelectedEntry = entry;
            }
            this.catalogView.SelectedIndex = this.targets.IndexOf(entry);
            this.UpdateFirstButton();
            this.UpdateThirdButton();
            this.RefreshTimer_Tick(null, null);
        }

        // Refreshes

        /// <summary>Starts following the position, listening to the position source again after
        /// the screen was left for another (Screen_Deactivate); open also opens the document state
        /// first, where the screen found it not set up (closed again by StopUpdates(true)).</summary>
        private void StartUpdates(bool open)
        {
            if (open)
            {
                this.settingsProvider.Open(false, true);
            }
            if (this.isDetaching && !this.isClosing)
            {
                this.isDetaching = false;
                this.navigator.EpochReceived += new EpochCallback(this.OnEpochReceived);
                this.navigator.ActionRequested += new ActionCallback(this.OnActionRequested);
            }
            this.refreshTimer.Enabled = true;
            this.RefreshTimer_Tick(null, null);
        }

        private void StopUpdates(bool close)
        {
            if (this.refreshTimer != null)
            {
                this.refreshTimer.Enabled = false;
            }
            if (close)
            {
                this.settingsProvider.Close(false);
            }
        }

        private void OnEpochReceived(short epoch)
        {
            this.isDirty2 = true;
        }

        private void OnActionRequested()
        {
            this.RefreshTimer_Tick(null, null);
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            this.RefreshTimer_Tick(sender, e);
        }

        /// <summary>Shows the position with the way to the target: on the map, as the distance in
        /// the value box and, on the second page, in the list.</summary>
        private void ShowPosition(double latitude, double longitude, double height, bool valid, double x, double y, Measurement z, double accuracy)
        {
            this.lastUpdateTime = Environment.TickCount / 1000.0;
            this.isDirty2 = false;
            if (!valid)
            {
                this.ClearPosition();
                return;
            }
            if (this.WizardHost != null)
            {
                if (this.HasTarget)
                {
                    this.WizardHost.ShowPositionWithTarget(x, y, Geometry.Bearing(x, y, this.Target.X, this.Target.Y), true, false, this.Target.X, this.Target.Y);
                }
                else
                {
                    this.WizardHost.ShowPosition(x, y, 0.0, true, false);
                }
            }
            if (this.colorScheme != null && this.HasTarget)
            {
                ((IValueEditor)this.colorScheme).Value = Geometry.CenterDistance(x, y, this.Target.X, this.Target.Y);
            }
            if (this.tabControl.SelectedIndex == 1)
            {
                this.FillDetails();
            }
        }

        private void ClearPosition()
        {
            if (this.colorScheme != null)
            {
                this.colorScheme.Text = "";
            }
            if (this.tabControl.SelectedIndex == 1)
            {
                this.FillDetails();
            }
        }

        // The toolbar

        /// <summary>Gives the toolbar the first page's items again (the second page changes them).</summary>
        private void UpdateToolbar(bool firstPage)
        {
            this.firstToolbarItem.Enabled = firstPage;
            this.firstToolbarItem.Text = firstPage ? this.labels[0] : "";
            this.thirdToolbarItem.Enabled = firstPage && this.showAll;
            this.thirdToolbarItem.Text = firstPage && this.showAll ? this.labels[2] : "";
            this.fourthToolbarItem.Text = firstPage ? this.labels[3] : this.labels[9];
        }

        /// <summary>Shows the list of targets instead of the map, or the map again.</summary>
        private void ToggleCatalog()
        {
            this.showCatalog = !this.showCatalog;
            this.catalogView.Visible = this.showCatalog;
            this.WizardHost.Visible = !this.showCatalog;
            this.UpdateSecondButton();
        }

        /// <summary>Reads the targets again and draws them.</summary>
        private void RefreshTargets()
        {
            this.CollectTargets();
            this.ShowTargets();
            this.RefreshTimer_Tick(null, null);
        }

        /// <summary>Accepts the position: the screen closes with OK, the opener reads OriginPoint.
        /// Refused while there is no position.</summary>
        private void AcceptPosition()
        {
            if (!this.isValid)
            {
                Logger.ShowMessage(this.labels[11]);
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>Stores the position as a point (the store-point dialog); refused while there
        /// is no position.</summary>
        private void StoreTarget()
        {
            if (!this.isValid)
            {
                Logger.ShowMessage(this.labels[11]);
                return;
            }
            using (Snapshot dialog = Snapshot.ForPoint(this.presenter, true, this.Origin))
            {
                ScreenBase.ShowModal(dialog);
            }
            this.CollectTargets();
            this.ShowTargets();
        }

        // The second page

        private void BuildLayout2()
        {
            Rectangle area = this.secondTabPage.ClientRectangle;
            this.secondTabPage.BackColor = ScreenBase.DefaultBackground;
            LabelCell caption = new LabelCell();
            caption.CellSource.ColumnIndex = 0;
            caption.Location = new Point(4 * DisplayMetrics.Factor, 0);
            caption.Size = new Size(area.Width / 2, 22 * DisplayMetrics.Factor);
            caption.TextFont = DisplayMetrics.RegularFont;
            LabelCell value = new LabelCell();
            value.CellSource.ColumnIndex = 1;
            value.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            value.Location = new Point(area.Width / 2, 0);
            value.Size = new Size(area.Width / 2 - 4 * DisplayMetrics.Factor, 22 * DisplayMetrics.Factor);
            value.TextFont = DisplayMetrics.BoldFont;
            value.ForeColor = DateCellSet.ValueForeColor;
            ListRowTemplate row = new ListRowTemplate();
            row.CellTemplates.Add(caption);
            row.CellTemplates.Add(value);
            row.Height = 22 * DisplayMetrics.Factor;
            row.GradientBackColor = DateCellSet.RowGradient;
            this.detailsList = new DateCellSet();
            this.detailsList.Bounds = area;
            this.detailsList.Templates.Add(row);
            this.secondTabPage.Controls.Add(this.detailsList);
        }

        /// <summary>Lists the target, the position and the way from the position to the target.</summary>
        private void FillDetails()
        {
            DocumentModel format = this.presenter.Items2;
            this.detailsList.BeginUpdate();
            this.detailsList.DataRows.Clear();
            this.AddDetail(this.labels[12], this.currentEntry == null ? this.currentKey : this.currentEntry.Name);
            this.AddDetail(this.labels[13], format.FormatCoordinate(this.Target.X));
            this.AddDetail(this.labels[14], format.FormatCoordinate(this.Target.Y));
            if (this.isValid && this.HasTarget)
            {
                this.AddDetail(this.labels[15], format.FormatCoordinate(this.Origin.X));
                this.AddDetail(this.labels[16], format.FormatCoordinate(this.Origin.Y));
                this.AddDetail(this.labels[17], format.FormatDistance(Geometry.CenterDistance(this.Origin.X, this.Origin.Y, this.Target.X, this.Target.Y)));
                this.AddDetail(this.labels[18], format.FormatAngle(Geometry.Angle(this.Origin.X, this.Origin.Y, this.Target.X, this.Target.Y)));
                if (this.Origin.Z.IsSet && this.Target.Z.IsSet)
                {
                    this.AddDetail(this.labels[19], format.FormatHeight(this.Target.Z.Value - this.Origin.Z.Value));
                }
            }
            else
            {
                this.AddDetail(this.labels[11], "");
            }
            this.detailsList.EndUpdate();
        }

        private void AddDetail(string caption, string value)
        {
            Row row = new Row();
            row.StringData = new string[] { caption, value };
            this.detailsList.DataRows.Add(row);
        }

        // The first page's controls

        /// <summary>A name typed in the target field makes its point the target.</summary>
        private void OnCurveSeriesValueChanged(object sender, EventArgs e)
        {
            EntryEventArgs entry;
            if (this.presenter.Project.TryFindPoint(this.curveSeries.Text.Trim(), true, true, out entry) && entry != this.currentEntry)
            {
                this.SelectTarget(entry);
            }
        }

        /// <summary>A double tap on the list makes its point the target and shows the map.</summary>
        private void OnCatalogDoubleClick(object sender, EventArgs e)
        {
            int index = this.catalogView.SelectedIndex;
            if (index >= 0 && index < this.targets.Count)
            {
                this.SelectTarget(this.targets[index]);
                this.ToggleCatalog();
            }
        }

        /// <summary>A tap on a point of the map makes it the target.</summary>
        private void OnListItemTapped(object sender, int index)
        {
            if (index >= 0 && index < this.targets.Count)
            {
                this.SelectTarget(this.targets[index]);
            }
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            this.RefreshTimer_Tick(null, null);
        }

        /// <summary>The map drawn the first time (or after the targets were read again) gets the
        /// targets.</summary>
        private void OnListRefreshed(object sender, EventArgs e)
        {
            if (!this.targetsShown)
            {
                this.ShowTargets();
            }
        }

        private void OnListItemActivated(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = 1;
        }

        private void OnListClosed(object sender, EventArgs e)
        {
            this.targets.Clear();
        }

        // The map raises no item or value notices (ItemListView), so these have nothing to do.
        private void OnListValueChanged()
        {
        }

        private void OnListItemAdded()
        {
        }

        private void OnListItemRemoved()
        {
        }

        /// <summary>The clock is hidden with a tap.</summary>
        private void OnClockClick(object sender, EventArgs e)
        {
            this.cursorOverlay.Visible = false;
        }

        // The buttons beside the map: the target before, the second page, the target after.

        private void OnFirstButtonClick(object sender, EventArgs e)
        {
            int index = this.targets.IndexOf(this.currentEntry);
            if (index > 0)
            {
                this.SelectTarget(this.targets[index - 1]);
            }
        }

        private void OnSecondButtonClick(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = 1;
        }

        private void OnThirdButtonClick(object sender, EventArgs e)
        {
            int index = this.targets.IndexOf(this.currentEntry);
            if (index + 1 < this.targets.Count)
            {
                this.SelectTarget(this.targets[index + 1]);
            }
        }

        private void UpdateFirstButton()
        {
            this.firstButton.Text = "<";
            this.firstButton.Enabled = this.targets.IndexOf(this.currentEntry) > 0;
        }

        private void UpdateSecondButton()
        {
            this.secondButton.Text = this.labels[this.showCatalog ? 5 : 4];
        }

        private void UpdateThirdButton()
        {
            this.thirdButton.Text = ">";
            this.thirdButton.Enabled = this.targets.IndexOf(this.currentEntry) + 1 < this.targets.Count;
        }
    }
}
