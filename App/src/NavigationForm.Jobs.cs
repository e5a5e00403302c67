using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>
    /// The hub, the program's root window: a header with the page title between the previous
    /// and next page arrows, eight pages whose list rows are the program's jobs, and the bottom
    /// toolbar. A row opens its job's screen through ShowModal; closing the screen returns here.
    /// The static members give the other screens the hub, its context and the program's folders.
    /// </summary>
    public sealed partial class NavigationForm
    {
        // Layout units (QVGA; multiplied by DisplayMetrics.Factor).
        private const int BottomBarHeight = 26;
        private const int ButtonWidth = 40;
        private const int HeaderHeight = 24;
        private const int HeaderItemHeight = 24;
        private const int LargeHeaderItemHeight = 16;
        private const int StatusIconSize = 24;
        private const int RowHeight = 36;
        private const int IndicatorWidth = 24;

        // The hub's label table (page titles, button and row texts).
        private const int LabelTable = 1;

        // The header's items.
        private const int PreviousTabIndex = 0;
        private const int NextTabIndex = 2;

        /// <summary>The drawing the hub opens in the data folder at start and saves on exit.</summary>
        private const string DrawingName = "Drawing";

        private static string dataFolder;

        private ToolbarControl bottomToolbar;
        private ToolbarControl headerToolbar;
        private ToolbarItem firstButton;
        private ToolbarItem secondButton;
        private ToolbarItem thirdButton;
        private ToolbarItem lastButton;
        private ToolbarItem extraButtonOne;
        private ToolbarItem extraButtonTwo;
        private ToolbarItem previousTabItem;
        private ToolbarItem titleItem;
        private ToolbarItem nextTabItem;
        private Resco.Controls.CommonControls.TabControl tabControl;
        private Resco.Controls.CommonControls.TabPage firstTabPage;
        private Resco.Controls.CommonControls.TabPage secondTabPage;
        private Resco.Controls.CommonControls.TabPage thirdTabPage;
        private Resco.Controls.CommonControls.TabPage fourthTabPage;
        private Resco.Controls.CommonControls.TabPage fifthTabPage;
        private Resco.Controls.CommonControls.TabPage sixthTabPage;
        private Resco.Controls.CommonControls.TabPage seventhTabPage;
        private Resco.Controls.CommonControls.TabPage eighthTabPage;
        private Timer refreshTimer;
        private AdvancedList itemList;
        private ListScrollBar listScrollBar;
        private ImageCell statusImageCell;
        private LabelCell indicatorCell;
        private LabelCell titleCell;
        private ImageCell arrowImageCell;
        private DividerLine labelOne;
        private DividerLine labelTwo;
        private string[] pageTitles;
        private readonly string[] LabelTexts;

        // Bottom toolbar indexes; landscape and square screens put the extra buttons at 2 and 3.
        private int extraButtonOneIndex = -1;
        private int extraButtonTwoIndex = -1;
        private int thirdButtonIndex = 2;
        private int lastButtonIndex = 3;

        private readonly DataImporter importer;
        private readonly NavigationSettings settings;
        private bool openingJob;
        private bool keyStepping;

        /// <summary>A row of the job table: its text (an index of the hub's label table), the
        /// icon it shows and the screen it opens.</summary>
        private sealed class Job
        {
            public readonly int Label;
            public readonly int Icon;
            public readonly Func<NavigationForm, Form> Open;

            public Job(int label, int icon, Func<NavigationForm, Form> open)
            {
                this.Label = label;
                this.Icon = icon;
                this.Open = open;
            }
        }

        /// <summary>
        /// The job table: for each of the eight pages, its rows in order. A screen joins the hub
        /// with one line here, on the page of its kind of job; pages hold no rows until their
        /// screens are in the build.
        /// </summary>
        private static readonly Job[][] Jobs =
        {
            // 1: data collection
            new Job[]
            {
                new Job(25, 5, hub => Snapshot.StorePointJob(hub)),
                new Job(26, 3, hub => ItemModel.NewItemJob(hub)),
                // how a track is recorded (steps, GPS, pedestrian) for the route new records go to
                new Job(60, 0, hub => ChooseRecording(hub)),
                // the drawing's points on a map: add, move, rename, delete; with the instrument's readings
                new Job(87, 0, hub => new PageEditorForm(hub.Importer, hub.DocumentState, hub.PositionSource, hub.PositionSource.Source)),
                // the drawing's points on the map and in edit fields, with the menu of new item, report, exchange, settings, delete
                new Job(91, 3, hub => new MainForm2(hub.Importer, hub.CurrentContext)),
            },
            // 2: measuring
            new Job[]
            {
                // a GNSS point measured and stored with its quality record
                new Job(50, 5, hub => new MainScreen(hub.Importer, hub.DocumentState, hub.PositionSource)),
                new Job(29, 6, hub => new ReportExporter2(hub.Importer)),
                // a point measured with the session and stored with its observation, named from the text typed
                new Job(51, 5, hub => new MainScreen2(hub.Importer, hub.CurrentContext)),
                // the grid of points between two corners: their count, the distance read from the receiver
                new Job(52, 5, hub => new MeasurementPage(hub.Importer, hub.CurrentContext)),
                // readings at the station until one agrees with an earlier one, kept as its observations (a window of its own)
                new Job(53, 5, hub => { new StableReadingCollector(hub.CurrentContext, hub.Importer).Start(); return null; }),
                // a horizontal distance from a slope distance and offset; an offset point; the height split
                new Job(61, 0, hub => new MeasureDialog(hub.Importer, 0.0)),
                new Job(62, 0, hub => StoreOffsetPoint(hub)),
                new Job(63, 0, hub => new AmountSplitDialog(hub.DocumentState, hub.PositionSource)),
            },
            // 3: stake-out and navigation
            new Job[]
            {
                // the map with the station set up and the instrument's heading
                new Job(36, 6, hub => CoordinateEditor.MapJob(hub, PageKind.Navigate)),
                // stake-out to the line, arc or object picked on the map: with the receiver's fix
                new Job(101, 6, hub => EditorDialog.StakeOutJob(hub)),
                // the main map page: the drawing's points and the receiver's position, its fix and the toolbar's screens
                new Job(90, 6, hub => new MainForm(hub.Importer, hub.DocumentState, hub.PositionSource, hub.CurrentContext, hub.ActiveAlignment)),
                // the live way from the session's position to the point it measures toward: gauge, map, profile
                new Job(106, 6, hub => new ChartPanel(hub.Importer, hub.CurrentContext, CorrectionSource.Edit, false)),
                // the point at a station and offset of a line or arc through points typed by name
                new Job(107, 0, hub => new CurvePanel(hub.Importer)),
                // stake-out to the line, arc or object picked on the map: with the total station's reading
                new Job(102, 6, hub => ItemListScreen.StakeOutJob(hub)),
            },
            // 4: computations
            new Job[]
            {
                // the map and its tools (constructions, measures, rotation, split, routes)
                new Job(35, 6, hub => CoordinateEditor.MapJob(hub, PageKind.None)),
                // intersections of circles, rays and lines of the drawing's points
                new Job(93, 6, hub => new ConfigurationPage(hub.Importer)),
                // the way from the receiver's position to a point picked from the list
                new Job(92, 6, hub => CheckoutScreen.NavigateJob(hub)),
                // a point stationed on a branch (a named line) of the drawing, with the next one giving the direction
                new Job(98, 0, hub => new EmailEntryDialog(hub.Importer)),
                // the free station: the station worked out from readings to known points
                new Job(94, 6, hub => ItemDetailsView.FreeStationJob(hub)),
            },
            // 5: lists and pages
            new Job[]
            {
                // the drawings (DXF files) of the data folder, to pick from
                new Job(69, 0, hub => LoadDrawings(hub, new SelectionDialog(new List<string>(Array.ConvertAll(Directory.GetFiles(hub.Importer.DataFolder, "*.dxf"), Path.GetFileName)), SelectionDialog.PickMode.Multi))),
                // the stored coordinate records and the grouped patterns (EntryStore, in the data folder)
                new Job(70, 0, hub => new ItemSelectionForm(hub.Importer, new EntryStore(hub.Importer.DataFolder))),
                new Job(71, 0, hub => new EntryPickerDialog(hub.Importer, new EntryStore(hub.Importer.DataFolder))),
                // the drawing's entries, one picked on the list's view
                new Job(76, 0, hub => new HostDialog(hub.Importer, hub.DocumentState, hub.PositionSource)),
                // the active alignment's horizontal and vertical elements beside its plan
                new Job(84, 0, hub => new PagedListView(true, hub.Importer, hub.ActiveAlignment ?? new PendingAction(hub.Importer, ""))),
                new Job(85, 0, hub => new PagedListView(false, hub.Importer, hub.ActiveAlignment ?? new PendingAction(hub.Importer, ""))),
                // the drawing's points and alignments on a map, their rows and offsets from the position
                new Job(86, 0, hub => new ListPage(hub.Importer, hub.DocumentState, hub.PositionSource, CorrectionSource.Preview, false)),
                // a list of values, each with its amount
                new Job(64, 0, hub => new ListSelectionDialog("0")),
                // the drawing's line styles, one picked
                new Job(97, 0, hub => new ListPickerDialog(hub.Importer, "")),
            },
            // 6: reports and exchange
            new Job[]
            {
                new Job(22, 2, hub => new ChartReportWriter(hub.importer)),
                new Job(27, 4, hub => new ExchangeForm(hub.Importer, false, ExchangeMode.Default)),
                // the project's data transfer and sharing options: alone, with the share folder, from the server
                new Job(40, 2, hub => new ItemEditPanel(SharingMode.DataSources)),
                new Job(41, 2, hub => new ItemEditPanel(SharingMode.WholeProject)),
                new Job(42, 2, hub => new ItemEditPanel(SharingMode.FromServer)),
                // a raster map image of the data folder, placed by its corner and scale
                new Job(65, 0, hub => PlaceImage(hub, ChooseImage(hub))),
            },
            // 7: settings
            new Job[]
            {
                // the settings screen's pages: customer values, export amounts, counts, receiver, limits, display
                new Job(43, 0, hub => new DetailScreen(hub.importer, hub, 1, true)),
                new Job(44, 0, hub => new DetailScreen(hub.importer, hub, 2, true)),
                new Job(45, 0, hub => new DetailScreen(hub.importer, hub, 3, true)),
                new Job(46, 0, hub => new DetailScreen(hub.importer, hub, 4, true)),
                new Job(47, 0, hub => new DetailScreen(hub.importer, hub, 5, true)),
                new Job(48, 0, hub => new DetailScreen(hub.importer, hub, 6, true)),
                // the drawing colour, the angle display, a typed item of the settings file
                new Job(66, 0, hub => ChooseColor(hub)),
                new Job(67, 0, hub => new DatumForm()),
                new Job(68, 0, hub => EditTypedItem(hub)),
                // the grid options, the first-run setup, the receiver connection and the receiver profile (its
                // radio and corrections) in use
                new Job(72, 2, hub => new CurrencyOptionsForm(OptionsContext.Current)),
                new Job(73, 3, hub => SetupWizardForm.Open(hub.Importer)),
                new Job(74, 4, hub => AudioOptionsForm.Open(hub.Importer)),
                new Job(75, 5, hub => new ChannelWizardForm(OptionsContext.Current, true)),
            },
            // 8: information
            new Job[]
            {
                new Job(20, 0, hub => new ReadmeDialog()),
                new Job(21, 1, hub => new ActivationForm()),
                // the receiver's solution, position, scatter, connection and times
                new Job(49, 1, hub => new AdvancedListScreen(hub.DocumentState, hub.PositionSource, hub.importer, new ReportExporter())),
            },
        };

        /// <summary>Makes the hub over the program's context; it becomes Instance.</summary>
        public NavigationForm(DataImporter importer)
        {
            Instance = this;
            this.importer = importer;
            this.settings = new NavigationSettings(importer);
            this.LabelTexts = ResourceStrings.GetStrings(LabelTable);
            this.InitializeComponent();
            this.itemList.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ItemList_PreviewKeyDown);
            // The bottom toolbar's items are sized for a 320-unit bar: a narrower one shares its width among them.
            int total = 0;
            foreach (ToolbarItem item in this.bottomToolbar.Items)
            {
                total += item.CustomSize.Width;
            }
            foreach (ToolbarItem item in this.bottomToolbar.Items)
            {
                if (total > this.bottomToolbar.Width)
                {
                    item.CustomSize = new System.Drawing.Size(item.CustomSize.Width * this.bottomToolbar.Width / total, item.CustomSize.Height);
                }
            }
        }

        // The static facade

        /// <summary>The hub the screens open from and report to.</summary>
        public static NavigationForm Current { get { return Instance; } }

        /// <summary>The program's folder, ending in a separator.</summary>
        public static string AppPath { get { return WithSeparator(AppDomain.CurrentDomain.BaseDirectory); } }

        public static string ApplicationPath { get { return AppPath; } }

        /// <summary>The data folder, ending in a separator: the program's folder unless the start
        /// sets another.</summary>
        public static string DataFolder
        {
            get { return dataFolder ?? AppPath; }
            set { dataFolder = value == null ? null : WithSeparator(Path.GetFullPath(value)); }
        }

        public static string StoreDirectory { get { return DataFolder; } }

        public static string Storage { get { return DataFolder; } }

        /// <summary>The date the licence's expiry is compared with.</summary>
        public static DateTime CurrentDate { get { return DateTime.Today; } }

        /// <summary>The version a licence is for: major * 100 + minor of the program's version.</summary>
        public static new int ProductVersion
        {
            get
            {
                Version version = typeof(NavigationForm).Assembly.GetName().Version;
                return version.Major * 100 + version.Minor;
            }
        }

        private static string WithSeparator(string folder)
        {
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            return folder;
        }

        // The instance facade

        /// <summary>The program's context.</summary>
        public DataImporter Importer { get { return this.importer; } }
        public DataImporter Context { get { return this.importer; } }
        public DataImporter Host { get { return this.importer; } }
        public DataImporter Workspace { get { return this.importer; } }
        public DataImporter Document { get { return this.importer; } }

        /// <summary>The hub's settings: language, point naming, map extent, current layer and route.</summary>
        public NavigationSettings Settings { get { return this.settings; } }

        /// <summary>The hub's settings, for the screens that read them without the hub.</summary>
        public static NavigationSettings Options { get { return Instance.settings; } }

        /// <summary>The context's files (its settings file) and its session data.</summary>
        public DataImporter Paths { get { return this.importer; } }
        public DataImporter Source { get { return this.importer; } }

        /// <summary>The page shown (0 to 7).</summary>
        internal int PageIndex { get { return this.tabControl.SelectedIndex; } }

        /// <summary>How many rows the page shown lists.</summary>
        internal int RowCount { get { return this.itemList.DataRows.Count; } }

        /// <summary>Opens the screen of the page's row and waits until it is closed.</summary>
        internal DialogResult OpenRow(int row)
        {
            Job job = (Job)this.itemList.DataRows[row].Tag;
            DialogResult result;
            using (Form screen = job.Open(this))
            {
                // A job that refuses (nothing to open it on) opens no screen.
                result = screen == null ? DialogResult.None : ScreenBase.ShowModal(screen);
            }
            // The free station stops the session's epochs as it closes, the GNSS stake-out as it
            // is disposed; the hub's session, which the other rows read, takes them again.
            if (this.currentContext != null)
            {
                this.currentContext.SetActive(true);
            }
            return result;
        }

        // The view

        /// <summary>Gives the list's cells their columns: the row's icon and indicator; the title
        /// comes from ItemList_CustomizeCell.</summary>
        private void InitializeListImages()
        {
            foreach (RowTemplate template in this.itemList.Templates)
            {
                template.CellTemplates[0].CellSource.ColumnIndex = 0;
                template.CellTemplates[1].CellSource.ColumnIndex = 1;
            }
        }

        /// <summary>Lists the shown page's jobs, and enables the buttons that need an active row.</summary>
        private void UpdateView()
        {
            int page = Math.Max(0, this.tabControl.SelectedIndex);
            Resco.Controls.CommonControls.TabPage shown = this.tabControl.TabPages[page];
            if (this.itemList.Parent != shown)
            {
                shown.Controls.Add(this.itemList);
            }
            this.titleItem.Text = this.pageTitles[page];
            this.itemList.BeginUpdate();
            this.itemList.DataRows.Clear();
            foreach (Job job in Jobs[page])
            {
                Row row = new Row();
                row.StringData = new string[] { job.Icon.ToString(), "" };
                row.Tag = job;
                this.itemList.DataRows.Add(row);
            }
            this.itemList.EndUpdate();
            this.firstButton.Enabled = this.itemList.ActiveRowIndex >= 0;
        }

        private void ShowPage(int page)
        {
            int count = this.tabControl.TabPages.Count;
            this.tabControl.SelectedIndex = (page + count) % count;
        }

        private void OpenActiveRow()
        {
            int row = this.itemList.ActiveRowIndex;
            if (row < 0 || this.openingJob)
            {
                return;
            }
            this.openingJob = true;
            try
            {
                OpenRow(row);
                this.itemList.ActiveRowIndex = -1;
                this.itemList.Focus();
            }
            finally
            {
                this.openingJob = false;
            }
            this.firstButton.Enabled = false;
            this.bottomToolbar.Invalidate();
        }

        // Handlers

        private void OnDataChanged(object sender, EventArgs e) { this.itemList.Invalidate(); }

        private void OnConnectionChanged(object sender, EventArgs e) { this.itemList.Invalidate(); }

        private void OnStatusChanged(object sender, EventArgs e) { this.itemList.Invalidate(); }

        /// <summary>The bottom toolbar: the first button opens the active row, the second shows
        /// the first page, the last closes the program.</summary>
        private void BottomToolbar_ItemSelected(object sender, EventArgs e)
        {
            int index = this.bottomToolbar.SelectedIndex;
            if (index == 0)
            {
                OpenActiveRow();
            }
            else if (index == 1)
            {
                ShowPage(0);
            }
            else if (index == this.lastButtonIndex)
            {
                Close();
            }
        }

        /// <summary>The header's arrows show the previous and the next page, round the eight.</summary>
        private void HeaderToolbar_SelectionChanged(object sender, EventArgs e)
        {
            int index = this.headerToolbar.SelectedIndex;
            if (index == PreviousTabIndex)
            {
                ShowPage(this.tabControl.SelectedIndex - 1);
            }
            else if (index == NextTabIndex)
            {
                ShowPage(this.tabControl.SelectedIndex + 1);
            }
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.itemList.ActiveRowIndex = -1;
            UpdateView();
        }

        /// <summary>A tap on a row opens its job; rows stepped to with the keys wait for Enter.</summary>
        private void ItemList_ActiveRowChanged(object sender, EventArgs e)
        {
            this.firstButton.Enabled = this.itemList.ActiveRowIndex >= 0;
            this.bottomToolbar.Invalidate();
            if (!this.keyStepping && this.itemList.ActiveRowIndex >= 0)
            {
                OpenActiveRow();
            }
        }

        private void ItemList_KeyDown(object sender, KeyEventArgs e)
        {
            int row = this.itemList.ActiveRowIndex;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                int next = e.KeyCode == Keys.Up ? Math.Max(0, row - 1) : Math.Min(this.itemList.DataRows.Count - 1, row + 1);
                this.keyStepping = true;
                try
                {
                    this.itemList.ActiveRowIndex = next;
                }
                finally
                {
                    this.keyStepping = false;
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                OpenActiveRow();
                e.Handled = true;
            }
        }

        /// <summary>Left and right reach the hub's key handler from the list too.</summary>
        private void ItemList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>The title cell shows the row's job text.</summary>
        private void ItemList_CustomizeCell(object sender, CustomizeCellEventArgs e)
        {
            Job job = e.DataRow == null ? null : e.DataRow.Tag as Job;
            if (job != null)
            {
                e.Cell.CellSource.ConstantData = this.LabelTexts[job.Label];
            }
        }

        /// <summary>The list is drawn again each minute, for what its rows show of the data.</summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            this.itemList.Invalidate();
        }

        private void NavigationForm_Load(object sender, EventArgs e)
        {
            this.refreshTimer.Enabled = true;
            base.ActiveControl = this.itemList;
            // The receiver's session starts with the hub, so a row's position is there when it opens.
            this.CreateSession();
            string drawing = Path.Combine(this.importer.DataFolder, DrawingName + "." + DataImporter.DrawingExtension);
            if (!this.OpenOrRepair(drawing))
            {
                Logger.Log(drawing);
            }
        }

        /// <summary>Opens the drawing; one that can't be read (a record cut short) is repaired
        /// (DatabaseRepairer: its records copied again, a damaged alignment record left out, the
        /// original put back where another record is damaged) and opened again.</summary>
        private bool OpenOrRepair(string drawing)
        {
            try
            {
                return this.importer.OpenDrawing(drawing);
            }
            catch (EndOfStreamException)
            {
            }
            if (!new DatabaseRepairer(this.importer, drawing).Repair())
            {
                return false;
            }
            // The repair starts the context's profile and paper record anew; their settings are read again.
            this.importer.Items2.Load(this.importer.SettingsFile);
            this.importer.Dataset.Load(this.importer.SettingsFile);
            try
            {
                return this.importer.OpenDrawing(drawing);
            }
            catch (EndOfStreamException)
            {
                return false;
            }
        }

        private void NavigationForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.refreshTimer.Enabled = false;
            this.importer.SaveDrawing();
            // The profile keeps the names used last (the next point's name is made from them).
            this.importer.Items2.Save(this.importer.SettingsFile);
        }

        private void NavigationForm_Closed(object sender, EventArgs e)
        {
            ScreenBase.DataChanged -= new EventHandler(this.OnDataChanged);
            ScreenBase.ConnectionChanged -= new EventHandler(this.OnConnectionChanged);
            ScreenBase.StatusChanged -= new EventHandler(this.OnStatusChanged);
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>Left and right show the previous and the next page; the list's keys work
        /// while it does not have the focus.</summary>
        private void NavigationForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this.itemList.Focused)
            {
                ItemList_KeyDown(this.itemList, e);
            }
            if (e.KeyCode == Keys.Left)
            {
                ShowPage(this.tabControl.SelectedIndex - 1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                ShowPage(this.tabControl.SelectedIndex + 1);
                e.Handled = true;
            }
        }
    }
}
