/*
 * Shows a screen that lists either a pending action's motion states or its track segments, chosen
 * by a constructor flag, next to an ItemListView that zooms to the selected entry. The list and
 * viewer are built lazily the first time the first tab is shown, either on load or when the tab is
 * selected. The list then loads rows on demand: it is told how many rows to expect, and
 * OnRowAdding builds each row from the model by index. Selecting a row zooms the viewer to that
 * item's bounds. Disposing the screen cleans up the viewer if it was ever created.
 */
using System;
using System.Collections;
using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedList;
using App.Resources;
namespace App {
    public sealed class PagedListView : ScreenBase {
        TabControl mainTabs;
        TabPage firstTabPage;
        DateCellSet recordList;
        ImageCell iconCell;
        LabelCell valueCellThree;
        LabelCell valueCell;
        /// <summary>
        /// Row templates for the list: labelOne is index 0 (normal), alternateTemplate is index 1
        /// (alternate rows) and labelTwo is index 2 (selected), all sharing the same icon, name and
        /// value cells.
        /// </summary>
        DividerLine labelOne, alternateTemplate, labelTwo;
        LabelCell tabLabelFour, tabLabelFive;
        /// <summary>
        /// Template index 3, a two-line row used only for the message shown when the chosen
        /// collection is empty.
        /// </summary>
        DividerLine messageTemplate;
        ItemListView WizardHost;
        /// <summary>
        /// Picks which model collection, titles, texts and viewer settings the whole screen uses;
        /// it is set once in the constructor.
        /// </summary>
        bool showMotionStates;
        DataImporter AppContext;
        PendingAction model;
        /// <summary>
        /// Localized texts indexed by position: 0 and 1 are titles, 2 and 3 are empty-list
        /// messages, and 4 through 12 are the type names and value prefixes used in rows.
        /// </summary>
        string[] LabelTexts;
        public PagedListView(bool showStates, DataImporter importer, PendingAction action) {
            showMotionStates = showStates;
            AppContext = importer;
            model = action;
            LabelTexts = ResourceStrings.GetStrings(127);
            InitializeComponent();
        }
        void InitializeComponent() {
            this.SuspendLayout();
            if (showMotionStates) {
                Title = LabelTexts[0];
            } else {
                Title = LabelTexts[1];
            }
            System.Drawing.Rectangle bounds = base.ContentBounds;
            firstTabPage = new Resco.Controls.CommonControls.TabPage();
            mainTabs = new Resco.Controls.CommonControls.TabControl();
            ((System.ComponentModel.ISupportInitialize)(mainTabs)).BeginInit();
            mainTabs.Location = new System.Drawing.Point(0, bounds.Top);
            mainTabs.ToolbarSize = new System.Drawing.Size(226, 0);
            mainTabs.Size = new System.Drawing.Size(bounds.Width, bounds.Height);
            mainTabs.TabPages.Add(firstTabPage);
            mainTabs.SelectedIndexChanged += new EventHandler(OnTabChanged);
            this.Controls.Add(mainTabs);
            ((System.ComponentModel.ISupportInitialize)(mainTabs)).EndInit();
            this.Controls.Add(mainTabs);
            this.ResumeLayout();
            this.Load += new EventHandler(OnScreenLoad);
            this.Disposed += new EventHandler(OnScreenDisposed);
        }
        /// <summary>
        /// Calls the tab handler directly rather than relying on the selection change to do it, so
        /// the first page is filled on load.
        /// </summary>
        void OnScreenLoad(object sender, EventArgs e) {
            mainTabs.SelectedIndex = 0;
            OnTabChanged(null, null);
        }
        /// <summary>
        /// WizardHost stays null until the first page has been populated, so cleanup is skipped if
        /// it never was.
        /// </summary>
        void OnScreenDisposed(object sender, EventArgs e) {
            if (WizardHost != null) {
                WizardHost.Cleanup();
            }
        }
        void OnTabChanged(object sender, EventArgs e) {
            if (mainTabs.SelectedIndex == 0) {
                // An empty page means the controls have not been built yet, so the list and viewer
                // are created and loaded only once.
                if (firstTabPage.Controls.Count == 0) {
                    CreateListControls();
                    if (showMotionStates) {
                        LoadMotionStates();
                    } else {
                        LoadTrackSegments();
                    }
                    WizardHost.ShowAll();
                }
            }
        }
        /// <summary>
        /// Builds the three row templates and the message template, then the delay-loaded list and
        /// the viewer, and lays them out by device orientation. Cell sizes and positions are scaled
        /// by DisplayMetrics.Factor.
        /// </summary>
        void CreateListControls() {
            System.Drawing.Rectangle pageBounds = firstTabPage.ClientRectangle;
            iconCell = new Resco.Controls.AdvancedList.ImageCell();
            iconCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
            iconCell.AutoTransparent = true;
            iconCell.CellSource.ColumnIndex = 0;
            iconCell.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, DisplayMetrics.Factor);
            iconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            iconCell.Size = new System.Drawing.Size(16 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            iconCell.AutoResize = true;
            valueCellThree = new LabelCell();
            valueCellThree.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            valueCellThree.CellSource.ColumnIndex = 1;
            valueCellThree.Name = "tlbl_name";
            valueCellThree.Location = new System.Drawing.Point(20 * DisplayMetrics.Factor, 0);
            // A width of -1 is passed through as given for the name cell. Only its height is
            // scaled.
            valueCellThree.Size = new System.Drawing.Size(-1, 18 * DisplayMetrics.Factor);
            valueCellThree.TextFont = DisplayMetrics.LargeFont;
            valueCell = new LabelCell();
            valueCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
            valueCell.CellSource.ColumnIndex = 2;
            valueCell.Name = "tlbl_value";
            // Right-aligns the value cell with a 2-unit margin. For example, with a page width of
            // 480 and a factor of 2, x = 480 - 164 = 316 and width 160, so the cell ends at 476.
            valueCell.Location = new System.Drawing.Point(pageBounds.Width - 82 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            valueCell.Size = new System.Drawing.Size(80 * DisplayMetrics.Factor, 14 * DisplayMetrics.Factor);
            valueCell.TextFont = DisplayMetrics.SmallFont;
            labelOne = new DividerLine();
            labelOne.CellTemplates.Add(iconCell);
            labelOne.CellTemplates.Add(valueCellThree);
            labelOne.CellTemplates.Add(valueCell);
            labelOne.GradientBackColor = DateCellSet.RowBackColor;
            labelOne.Height = 18 * DisplayMetrics.Factor;
            // Copies of labelOne keep the same cell layout and change only the colours for
            // alternate and selected rows.
            alternateTemplate = labelOne.Duplicate();
            alternateTemplate.GradientBackColor = DateCellSet.AlternateBackColor;
            labelTwo = labelOne.Duplicate();
            labelTwo.ForeColor = DateCellSet.SelectedForeColor;
            labelTwo.GradientBackColor = DateCellSet.SelectedBackColor;
            tabLabelFour = new LabelCell();
            tabLabelFour.Size = new System.Drawing.Size(pageBounds.Width, 20 * DisplayMetrics.Factor);
            tabLabelFour.Location = new System.Drawing.Point(0, 0);
            tabLabelFour.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
            tabLabelFour.TextFont = DisplayMetrics.NormalFont;
            tabLabelFive = new LabelCell();
            tabLabelFive.Size = new System.Drawing.Size(pageBounds.Width, 20 * DisplayMetrics.Factor);
            tabLabelFive.Location = new System.Drawing.Point(0, 20 * DisplayMetrics.Factor);
            tabLabelFive.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
            tabLabelFive.TextFont = DisplayMetrics.NormalFont;
            messageTemplate = new DividerLine();
            messageTemplate.CellTemplates.Add(tabLabelFour);
            messageTemplate.CellTemplates.Add(tabLabelFive);
            messageTemplate.Height = 40 * DisplayMetrics.Factor;
            messageTemplate.GradientBackColor = DateCellSet.RowBackColor;
            messageTemplate.ForeColor = DateCellSet.MessageForeColor;
            recordList = new DateCellSet();
            recordList.Location = new System.Drawing.Point(0, bounds().Top);
            recordList.Size = new System.Drawing.Size(bounds().Width, bounds().Height - 100 * DisplayMetrics.Factor);
            recordList.Templates.Add(labelOne);
            recordList.Templates.Add(alternateTemplate);
            recordList.Templates.Add(labelTwo);
            recordList.Templates.Add(messageTemplate);
            // With delay loading, rows are supplied through the RowAdding handler instead of being
            // added up front.
            recordList.DelayLoad = true;
            recordList.RowAdding += new Resco.Controls.AdvancedList.RowAddingEventHandler(OnRowAdding);
            recordList.ActiveRowChanged += new EventHandler(OnActiveRowChanged);
            // Portrait layout: the viewer takes the bottom 100 × Factor of the page, and the list
            // takes the height above it.
            WizardHost = new ItemListView(AppContext.Items2.Headings.Current, AppContext.Items2.Translations.Unit);
            WizardHost.Location = new System.Drawing.Point(0, bounds().Bottom - 100 * DisplayMetrics.Factor);
            WizardHost.Size = new System.Drawing.Size(bounds().Width, 100 * DisplayMetrics.Factor);
            WizardHost.DataChanged += new CallbackQueue(OnDetailsChanged);
            WizardHost.AllowEdit = false;
            // These unit and step settings apply only in track-segment mode.
            if (!showMotionStates) {
                WizardHost.Unit = PlotUnit.Default;
                WizardHost.Step = 10;
            }
            // Landscape layout: the list takes the left half of the page, and the viewer fills the
            // remaining width at full height. For example, a width of 641 gives a list of 320 and
            // a viewer of 321.
            if (DisplayMetrics.Mode == DeviceModel.Landscape) {
                recordList.Size = new System.Drawing.Size(bounds().Width / 2, bounds().Height);
                WizardHost.Location = new System.Drawing.Point(recordList.Right, recordList.Top);
                WizardHost.Size = new System.Drawing.Size(bounds().Width - recordList.Right, bounds().Height);
            }
            firstTabPage.Controls.Add(recordList);
            firstTabPage.Controls.Add(WizardHost);
        }
        /// <summary>
        /// Reads the page's client rectangle each time it is called, so the sizes reflect the page
        /// after it was added to the tab control.
        /// </summary>
        System.Drawing.Rectangle bounds() {
            return firstTabPage.ClientRectangle;
        }
        /// <summary>
        /// Supplies the row at e.RowIndex from the active collection. Any index at or past the
        /// collection's count cancels the add, which ends loading.
        /// </summary>
        void OnRowAdding(object sender, RowAddingEventArgs e) {
            if (showMotionStates) {
                if (e.RowIndex < model.MotionStates.Count) {
                    MotionStateBase state = (MotionStateBase)model.MotionStates.GetAt(e.RowIndex);
                    e.Row = new Row();
                    // Maps this row's normal, alternate and selected states to template indices 0,
                    // 1 and 2.
                    e.Row.SelectedTemplateIndex = 2;
                    e.Row.AlternateTemplateIndex = 1;
                    e.Row.TemplateIndex = 0;
                    e.Row.StringData = GetMotionStateData(state);
                    // The tag holds the model object so that a selection change can find its
                    // bounds.
                    e.Row.Tag = state;
                    return;
                }
                e.Cancel = true;
                return;
            }
            if (e.RowIndex < model.TrackSegments.Count) {
                TrackSegment segment = (TrackSegment)model.TrackSegments.GetAt(e.RowIndex);
                e.Row = new Row();
                e.Row.SelectedTemplateIndex = 2;
                e.Row.AlternateTemplateIndex = 1;
                e.Row.TemplateIndex = 0;
                e.Row.StringData = GetTrackSegmentData(segment);
                e.Row.Tag = segment;
                return;
            }
            e.Cancel = true;
        }
        /// <summary>
        /// Zooms the viewer to the bounding box of the tagged item in the active row. When no row
        /// is active, or the row has no tag, it shows everything instead.
        /// </summary>
        void OnActiveRowChanged(object sender, EventArgs e) {
            if (showMotionStates) {
                // The empty-list message row has no tag, so selecting it falls through to ShowAll.
                if (recordList.ActiveRowIndex >= 0 && recordList.DataRows[recordList.ActiveRowIndex].Tag != null) {
                    BoundingBox box = ((MotionStateBase)recordList.DataRows[recordList.ActiveRowIndex].Tag).GetBounds();
                    WizardHost.ZoomTo(box.MinX, box.MinY, box.MaxX, box.MaxY);
                    return;
                }
                WizardHost.ShowAll();
                return;
            }
            if (recordList.ActiveRowIndex >= 0 && recordList.DataRows[recordList.ActiveRowIndex].Tag != null) {
                BoundingBox box = ((TrackSegment)recordList.DataRows[recordList.ActiveRowIndex].Tag).GetBounds();
                WizardHost.ZoomTo(box.MinX, box.MinY, box.MaxX, box.MaxY);
                return;
            }
            WizardHost.ShowAll();
        }
        /// <summary>
        /// Clears any existing rows. Then either sets the expected count and starts the manual load
        /// that calls OnRowAdding, or adds the single empty-list message row.
        /// </summary>
        void LoadMotionStates() {
            recordList.DataRows.Clear();
            if (model.MotionStates.Count > 0) {
                recordList.ExpectedRows = model.MotionStates.Count;
                recordList.LoadDataManually();
                return;
            }
            AddEmptyRow();
        }
        void LoadTrackSegments() {
            recordList.DataRows.Clear();
            if (model.TrackSegments.Count > 0) {
                recordList.ExpectedRows = model.TrackSegments.Count;
                recordList.LoadDataManually();
                return;
            }
            AddEmptyRow();
        }
        /// <summary>
        /// Adds a non-data message row with no tag. Its normal and selected states both use the
        /// message template, so selecting it looks the same as not selecting it.
        /// </summary>
        void AddEmptyRow() {
            Resco.Controls.AdvancedList.Row row = new Resco.Controls.AdvancedList.Row();
            row.SelectedTemplateIndex = 3;
            row.TemplateIndex = 3;
            string firstLine;
            if (showMotionStates) {
                firstLine = LabelTexts[2];
            } else {
                firstLine = LabelTexts[3];
            }
            // The second line of the message template is always left blank here.
            string secondLine = "";
            row.StringData = new string[] { firstLine, secondLine };
            recordList.DataRows.Add(row);
        }
        /// <summary>
        /// Builds the cell strings for a row: column 0 is empty for the image cell, column 1 holds
        /// the type label, and column 2 holds a prefix plus the formatted value. Record types 401,
        /// 402 and 403 each read a different property. Any other type gives an empty array.
        /// </summary>
        string[] GetMotionStateData(MotionStateBase state) {
            if (state.GetRecordType() == 401) {
                return new string[] {
                    "", LabelTexts[4], LabelTexts[5] + AppContext.Items2.FormatValue(state.Length)
                };
            } else if (state.GetRecordType() == 402) {
                return new string[] {
                    "", LabelTexts[6], LabelTexts[7] + AppContext.Items2.FormatValue(((PrimaryRecordBase)state).Radius)
                };
            } else if (state.GetRecordType() == 403) {
                return new string[] {
                    "", LabelTexts[8], LabelTexts[9] + ((AmountRecord)state).Tension.ToString("")
                };
            }
            // Unrecognized record types produce a row with no text.
            return new string[0];
        }
        /// <summary>
        /// Builds row text for a segment the same way as GetMotionStateData. Types 411 and 413 both
        /// show the length with prefix 5, while type 412 casts to CurvedTrackSegment and shows its
        /// radius.
        /// </summary>
        string[] GetTrackSegmentData(TrackSegment segment) {
            if (segment.GetRecordType() == 411) {
                return new string[] {
                    "", LabelTexts[10], LabelTexts[5] + AppContext.Items2.FormatValue(segment.Length)
                };
            } else if (segment.GetRecordType() == 412) {
                return new string[] {
                    "", LabelTexts[11], LabelTexts[7] + AppContext.Items2.FormatValue(((CurvedTrackSegment)segment).Radius)
                };
            } else if (segment.GetRecordType() == 413) {
                return new string[] {
                    "", LabelTexts[12], LabelTexts[5] + AppContext.Items2.FormatValue(segment.Length)
                };
            }
            return new string[0];
        }
        /// <summary>
        /// Runs when the viewer raises DataChanged and passes the viewer to the model's update
        /// method for the active mode.
        /// </summary>
        void OnDetailsChanged() {
            // A new empty list is passed on each call. Nothing here reads it afterwards, and the
            // out values in segment mode are also discarded.
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            if (showMotionStates) {
                model.UpdateMotionStates(WizardHost, items);
                return;
            }
            double first, second;
            model.UpdateTrackSegments(WizardHost, items, out first, out second);
        }
    }
}
