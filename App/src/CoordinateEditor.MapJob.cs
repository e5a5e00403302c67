using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>
    /// The map command screen: the drawing on the map view, a toolbar of tools and, while a tool
    /// asks for input, the footer with its prompt, its input box and four buttons (close, cancel,
    /// start, next). A button or the Enter and Escape keys end the prompt that waits (the button's
    /// Tag tells the prompt which). A picking page (PageMode) asks for its pick at once and closes
    /// with it (SelectedEntry, Origin, GetFirstListItem...).
    /// The toolbar: the command menu, item details, zoom window, angle, area, station orientation
    /// (rotation), circles, the other constructions and rectangles; the keys 1 to 9 stand for
    /// its items.
    /// </summary>
    public sealed partial class CoordinateEditor : ScreenBase
    {
        // The screen's label table.
        private const int LabelTable = 175;

        /// <summary>The focus colour of the toolbar items.</summary>
        private static readonly Color COLOR_SELECTED = ScreenBase.HighlightColor;

        /// <summary>The least change of the instrument's direction (radians) that draws its
        /// heading line again.</summary>
        private const double CoordinateTolerance = 0.0002777777777777778;

        private IContainer components;
        private ComponentResourceManager resources;
        private readonly DataImporter session;
        private readonly string[] resourceStrings;
        private Rectangle m_FormLocation;
        private bool m_settingsForm;
        private bool m_pictureForm;

        // Widths (layout units) of the toolbar items and the footer buttons, by screen class.
        private int firstItemWidth, secondItemWidth, thirdItemWidth, fourthItemWidth, fifthItemWidth;
        private int sixthItemWidth, seventhItemWidth, eighthItemWidth, ninthItemWidth, routeItemWidth;
        private int closeButtonWidth, cancelButtonWidth, startButtonWidth, nextButtonWidth;
        private int cancelButtonLeft, startButtonLeft, nextButtonLeft;

        private ItemListView document;
        private ToolbarControl toolbar;
        private ToolbarItem firstToolbarItem, secondToolbarItem, thirdToolbarItem, fourthToolbarItem, fifthToolbarItem;
        private ToolbarItem sixthToolbarItem, seventhToolbarItem, eighthToolbarItem, ninthToolbarItem, routeLabelItem;
        private BrushStyle contentPanel;
        private BrushStyle spacerPanel;
        private TransparentLabel promptLabel;
        private InputBox busyPanel;
        private ValueField entryBox;
        private ValueField bearingBox;
        private AngleIndicator angleIndicator;
        private ActionButton closeButton;
        private ActionButton cancelButton;
        private ActionButton startButton;
        private ActionButton nextButton;
        private ConfirmDialog dialog;
        private Timer pollTimer;
        private Timer inputTimer;

        // The page and what its tools picked.
        private PageKind currentPage;
        private int[] pageIndices;
        private EntryEventArgs projection;
        private EntryEventArgs otherItem;
        private BrushTool activeSurface;
        private Point2D origin;
        private ArrayList results;
        private List<SettingsRecord> segments;
        private bool isBusy;
        private bool deferredRefresh;
        private CallbackQueue paintHandler;
        private CallbackQueue beforeShow;

        // The position, and the instrument's heading line drawn from the station.
        private ConnectionState validator;
        private AppContext2 positionTracker;
        private readonly DataSource locationService;
        private Measurement lastPosition;
        private Measurement targetPosition;
        private bool hasPendingMove;
        private short markerStyle = 2;

        public CoordinateEditor(DataImporter session) : this(session, null)
        {
        }

        /// <summary>The screen over the context's drawing, following the position source (none:
        /// a source without a position).</summary>
        public CoordinateEditor(DataImporter session, DataSource locationService)
        {
            this.session = session;
            this.locationService = locationService ?? new DataSource(null, session);
            this.resourceStrings = ResourceStrings.GetStrings(LabelTable);
            this.components = new Container();
            this.resources = new ComponentResourceManager(typeof(CoordinateEditor));
            // The toolbar and the footer take the bottom of the screen: no soft key bar; the title
            // bar's close box and the back key close it.
            base.ShowMenuBar = false;
            base.ShowCloseButton = true;
            this.m_FormLocation = base.ContentArea;
            base.Caption = this.resourceStrings[0];
            this.InitializeLayout();
            // The footer's buttons are laid out for 320 units: on a narrower screen they share its width.
            int footer = this.nextButton.Right;
            foreach (Control button in new Control[] { this.closeButton, this.cancelButton, this.startButton, this.nextButton })
            {
                if (footer > this.contentPanel.Width)
                {
                    button.Bounds = new Rectangle(button.Left * this.contentPanel.Width / footer, button.Top, button.Width * this.contentPanel.Width / footer, button.Height);
                }
            }
            // A prompt reads the buttons' Tags as numbers; none is pressed yet.
            this.closeButton.Tag = 0;
            this.cancelButton.Tag = 0;
            this.startButton.Tag = 0;
            this.nextButton.Tag = 0;
            this.inputTimer = new Timer(this.components);
            this.inputTimer.Interval = 1000;
            this.inputTimer.Tick += new EventHandler(this.OnInputTimerTick);
            this.inputTimer.Enabled = true;
            // The map opens on what the drawing holds now (the stored view is written only when the map closes).
            this.document.ZoomTo(this.document.GetExtent(), true, false);
        }

        /// <summary>The hub's map jobs: the screen on the page kind, with the hub's document
        /// state and measuring session.</summary>
        internal static CoordinateEditor MapJob(NavigationForm hub, PageKind page)
        {
            CoordinateEditor screen = new CoordinateEditor(hub.Importer, hub.PositionSource);
            screen.PageMode = page;
            screen.SetValidator(hub.DocumentState);
            screen.SetChecker(hub.CurrentContext);
            return screen;
        }

        // The footer's buttons: each marks itself pressed (Tag 1) and ends the wait of the prompt.

        private void OnStartClick(object sender, EventArgs e)
        {
            this.Press(this.startButton);
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            this.Press(this.nextButton);
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.Press(this.cancelButton);
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Press(this.closeButton);
        }

        private void Press(ActionButton button)
        {
            if (button.Enabled)
            {
                button.Tag = 1;
                this.document.CancelEdit();
            }
        }

        /// <summary>In a prompt's box, Enter presses start, Escape cancel (or next where cancel is
        /// off).</summary>
        private void OnInputKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.Press(this.startButton);
                e.Handled = true;
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                this.Press(this.cancelButton.Enabled ? this.cancelButton : this.nextButton);
                e.Handled = true;
            }
        }

        private void EntryBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnInputKeyPress(sender, e);
        }

        /// <summary>Escape ends the prompt waiting (as a refusal), or outside a tool closes the
        /// screen; the keys 1 to 9 run the toolbar's items.</summary>
        private void OnScreenKeyDown(object sender, KeyEventArgs e)
        {
            if (base.IsBackKey(e.KeyCode))
            {
                if (this.isBusy)
                {
                    this.document.CancelEdit();
                }
                else
                {
                    base.DialogResult = DialogResult.Cancel;
                    base.Close();
                }
                e.Handled = true;
                return;
            }
            int key = e.KeyCode >= Keys.NumPad1 && e.KeyCode <= Keys.NumPad9 ? e.KeyCode - Keys.NumPad1 : e.KeyCode - Keys.D1;
            if (!this.isBusy && this.toolbar.Visible && key >= 0 && key < 9 && this.toolbar.Items[key].Visible)
            {
                this.RunToolbarItem(this.toolbar.Items[key]);
                e.Handled = true;
            }
        }

        private void ToolbarControl_ItemEntered(object sender, EventArgs e)
        {
            int index = this.toolbar.SelectedIndex;
            if (!this.isBusy && index >= 0 && index < this.toolbar.Items.Count)
            {
                this.RunToolbarItem(this.toolbar.Items[index]);
            }
        }

        /// <summary>
        /// Runs the item's tool with the footer shown in place of the toolbar; its drawing outside
        /// the map's own is dropped when it ends. The command menu and the segments switch handle
        /// the footer themselves.
        /// </summary>
        private void RunToolbarItem(ToolbarItem item)
        {
            if (item == this.firstToolbarItem)
            {
                this.ShowActionMenu();
                this.document.ClearTemporaryGraphics();
                return;
            }
            if (item == this.routeLabelItem)
            {
                this.ToggleSegments();
                return;
            }
            this.isBusy = true;
            this.RestoreContentPanel(true);
            try
            {
                if (item == this.secondToolbarItem)
                {
                    this.RunLoop(false);
                }
                else if (item == this.thirdToolbarItem)
                {
                    this.SyncSelected();
                }
                else if (item == this.fourthToolbarItem)
                {
                    this.RunMeasureTool();
                }
                else if (item == this.fifthToolbarItem)
                {
                    this.RunPolygonTool();
                }
                else if (item == this.sixthToolbarItem)
                {
                    this.RunEditSession(false);
                }
                else if (item == this.seventhToolbarItem)
                {
                    this.ShowPromptMenu();
                }
                else if (item == this.eighthToolbarItem)
                {
                    this.ShowConstructionMenu();
                }
                else if (item == this.ninthToolbarItem)
                {
                    this.ComputeOffsets(false);
                }
            }
            finally
            {
                this.ShowToolbar();
                this.isBusy = false;
                this.document.ClearTemporaryGraphics();
            }
        }

        /// <summary>The constructions the other items leave: points typed or picked, line
        /// records, name labels, arcs through three points and rectangles round a centre.</summary>
        private void ShowConstructionMenu()
        {
            Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[6];
            int[] labels = { 24, 25, 26, 27, 28, 31 };
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[labels[i]], i + 1);
            }
            switch (MessageDialog.ShowMenu<int>(MessageBoxIcon.Exclamation, this.resourceStrings[22], this.resourceStrings[23], 0, false, false, items))
            {
                case 1:
                    this.AddPointRecords(false, true);
                    break;
                case 2:
                    this.AddPointRecords(true, true);
                    break;
                case 3:
                    this.ShowItemPrompt();
                    break;
                case 4:
                    this.EditTangentNames();
                    break;
                case 5:
                    this.BuildTangentCircles(true);
                    break;
                case 6:
                    this.ComputeOffsets(true);
                    break;
            }
        }

        /// <summary>The toolbar shows all its tools; the segments switch only while an object
        /// is active.</summary>
        private void UpdateToolbarItems()
        {
            foreach (ToolbarItem item in new ToolbarItem[] { this.firstToolbarItem, this.secondToolbarItem, this.thirdToolbarItem, this.fourthToolbarItem, this.fifthToolbarItem, this.sixthToolbarItem, this.seventhToolbarItem, this.eighthToolbarItem, this.ninthToolbarItem })
            {
                item.Visible = true;
            }
            this.routeLabelItem.Visible = this.activeSurface != null;
        }

        // The map view's notices

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            this.UpdateToolbarItems();
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            this.document.IsModified = true;
        }

        private void OnItemTapped(object sender, int index)
        {
            this.UpdateToolbarItems();
        }

        /// <summary>A map position chosen outside a tool: the map moves to it.</summary>
        private void OnItemChanged(double x, double y)
        {
            if (!this.isBusy)
            {
                this.MoveMapTo(x, y, 0d);
            }
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            this.m_FormLocation = base.ContentArea;
        }

        /// <summary>Each second: the instrument's heading line follows its readings.</summary>
        private void OnInputTimerTick(object sender, EventArgs e)
        {
            if (this.positionTracker != null && !this.isBusy)
            {
                this.UpdateTracking();
            }
        }

        private void ClearSelection()
        {
            this.document.ClearSelection();
            this.UpdateToolbarItems();
        }

        /// <summary>The map stops drawing the drawing while two corners are picked, and draws it
        /// again afterwards.</summary>
        private void SuspendRefresh()
        {
            this.document.Detach();
        }

        private void ResumeRefresh()
        {
            this.document.Attach();
        }

        // Helpers of the tools

        /// <summary>A new line batch of the dataset, on its default layer; a lasting one is held
        /// by the project (the default layer's) or the aggregator and joins the drawing, a preview
        /// is held by no one.</summary>
        private Batch CreateBatch(bool lasting)
        {
            Batch batch = new Batch();
            batch.DatasetId = this.session.Dataset.Id;
            batch.Layer = this.session.Dataset.DefaultLayer;
            if (lasting)
            {
                if (batch.Layer == this.session.Project.DefaultLayer)
                {
                    this.session.Project.Batches.Insert(0, batch);
                }
                else
                {
                    this.session.Aggregator.Batches.Insert(0, batch);
                }
                this.session.Attach(batch);
            }
            return batch;
        }

        /// <summary>
        /// Makes a line record interactively: its vertices are picked one after another until a
        /// pick is declined, each taking the label and id of the point it was picked on. A record
        /// needs two vertices; with fewer none is made.
        /// </summary>
        private void SubmitItem(short command, bool defaultAction, string item, string name)
        {
            List<Point2D> vertices = new List<Point2D>();
            List<EntryEventArgs> entries = new List<EntryEventArgs>();
            Point2D point = default(Point2D);
            string text;
            EntryEventArgs entry;
            while (this.PickLocation(this.resourceStrings[32], "", vertices.Count == 0 ? LocationQuery.First : LocationQuery.Next, ErrorCode.Standard,
                out point.X, out point.Y, out point.Z, out text, out entry))
            {
                if (vertices.Count > 0)
                {
                    Point2D last = vertices[vertices.Count - 1];
                    this.document.DrawLine(last.X, last.Y, last.Z.Value, point.X, point.Y, point.Z.Value, 4, 2);
                }
                this.document.MarkPoint(point.X, point.Y, point.Z.Value);
                vertices.Add(point);
                entries.Add(entry);
            }
            this.document.ClearOverlay();
            if (vertices.Count < 2)
            {
                return;
            }
            ListRecord record = this.CreateRecord(item, name);
            for (int i = 0; i < vertices.Count; i++)
            {
                this.AddNamedFieldValue(record, entries[i] != null ? entries[i].Text : "", vertices[i], 0d, entries[i] != null ? entries[i].Id : 0u);
            }
            record.Finish();
            this.ExecuteRecord(record);
        }

        /// <summary>A point under a title: its easting, northing and, where it has one, height.</summary>
        private void AddPointLines(string title, Point2D point, ArrayList lines)
        {
            lines.Add(title);
            this.AddCoordinateLines(point, lines);
        }

        /// <summary>An entry: the title with its name, then its coordinates.</summary>
        private void AddEntryLines(EntryEventArgs entry, ArrayList lines, string title)
        {
            lines.Add(title + entry.Name);
            this.AddCoordinateLines(entry.Position, lines);
        }

        private void AddCoordinateLines(Point2D point, ArrayList lines)
        {
            lines.Add(this.resourceStrings[87] + this.session.Items2.FormatCoordinate(point.X));
            lines.Add(this.resourceStrings[88] + this.session.Items2.FormatCoordinate(point.Y));
            if (point.Z.IsSet)
            {
                lines.Add(this.resourceStrings[89] + this.session.Items2.FormatHeight(point.Z.Value));
            }
        }

        /// <summary>
        /// Orients the station set up at station on target (a point, or the point of an object
        /// at along): the bearing and distance are shown and, once confirmed, the station's
        /// orientation becomes the bearing less the instrument's direction now (none: 0), so its
        /// heading line points at the target. A target on the station itself is refused.
        /// </summary>
        private void ApplyRotation(Point2D station, Point2D target, EntryEventArgs stationEntry, EntryEventArgs targetEntry, bool onObject, double along)
        {
            double distance = Geometry.CenterDistance(station, target);
            if (distance == 0d)
            {
                Logger.Notify(this.resourceStrings[100]);
                return;
            }
            double bearing = Geometry.Bearing(station.X, station.Y, target.X, target.Y);
            double reading = 0d;
            if (this.positionTracker != null && this.positionTracker.CurrentPosition.IsValid)
            {
                reading = this.positionTracker.CurrentPosition.Angle;
            }
            ArrayList lines = new ArrayList();
            lines.Add(this.resourceStrings[110] + this.session.Items2.FormatAngle(bearing));
            lines.Add(this.resourceStrings[132] + this.session.Items2.FormatDistance(distance));
            if (onObject)
            {
                lines.Add(this.resourceStrings[155] + this.session.Items2.FormatStation(along, true));
            }
            lines.Add("");
            if (stationEntry != null)
            {
                this.AddEntryLines(stationEntry, lines, this.resourceStrings[91]);
            }
            else
            {
                this.AddPointLines(this.resourceStrings[91], station, lines);
            }
            lines.Add("");
            if (targetEntry != null)
            {
                this.AddEntryLines(targetEntry, lines, this.resourceStrings[92]);
            }
            else
            {
                this.AddPointLines(this.resourceStrings[92], target, lines);
            }
            this.document.DrawLine(station.X, station.Y, station.Z.Value, target.X, target.Y, target.Z.Value, 4, 2);
            if (this.dialog == null)
            {
                this.dialog = new ConfirmDialog(true);
            }
            this.dialog.Setup(this.resourceStrings[95], lines, this.resourceStrings[94]);
            if (NavigationForm.ShowModal(this.dialog) == DialogResult.OK)
            {
                FrameDecoder setup = this.session.Channel;
                setup.Origin = station;
                setup.StationName = stationEntry != null ? stationEntry.Name : "";
                setup.Orientation = Geometry.NormalizeAngle(bearing - reading);
                setup.IsActive = true;
                if (this.session.Store != null)
                {
                    setup.Save(this.session.Store);
                }
                // The heading line is drawn anew from the new setup.
                this.hasPendingMove = false;
            }
        }

        /// <summary>What a tapped position snaps to: nothing, the points, the points and the
        /// lines' vertices, or these and the lines themselves.</summary>
        private void ConfigureSnapOnCreate()
        {
            int[] targets = { 0, DataImporter.SnapToPoints, DataImporter.SnapToPoints | DataImporter.SnapToVertices, DataImporter.SnapToPoints | DataImporter.SnapToVertices | DataImporter.SnapToLines };
            int[] labels = { 54, 55, 56, 58 };
            Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[targets.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[labels[i]], i + 1);
            }
            int choice = MessageDialog.ShowMenu<int>(MessageBoxIcon.Question, this.resourceStrings[52], this.resourceStrings[53], 0, false, false, items);
            if (choice > 0)
            {
                this.session.Dataset.SnapTargets = targets[choice - 1];
                this.session.Dataset.Save(this.session.SettingsFile);
            }
        }

        /// <summary>Snapping onto the lines themselves goes on or off.</summary>
        private void ToggleParallelSnap()
        {
            this.session.Dataset.SnapTargets ^= DataImporter.SnapToLines;
            this.session.Dataset.Save(this.session.SettingsFile);
        }

        /// <summary>Which entries the map shows and picks: all, the points only, or the
        /// features (layers) only.</summary>
        private void ConfigureFilters()
        {
            int[] labels = { 61, 63, 64 };
            Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[labels.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[labels[i]], i + 1);
            }
            int choice = MessageDialog.ShowMenu<int>(MessageBoxIcon.Question, this.resourceStrings[59], this.resourceStrings[60], 0, false, false, items);
            if (choice <= 0)
            {
                return;
            }
            foreach (EntryEventArgs entry in this.session.Project.GetEntries())
            {
                bool feature = entry.Filter == FilterKind.Standard;
                entry.IsVisible = choice == 1 || (choice == 2 ? !feature : feature);
            }
            this.document.Redraw();
        }
    }
}
