using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The free station: its pages follow one another with the soft keys (back on the left, next
    /// on the right, measure on the menu key). The station page (0) shows the coordinate system
    /// the station is set up in; the heights page (1) the station's name and the instrument's
    /// height; on the readings page (2) each reading to a known point (its name, the horizontal
    /// direction, the zenith angle, the slope distance where one was measured, the target's
    /// height) is typed or measured and added to the list, where a tap on a row's first or second
    /// cell takes it in or out of the position or the height; next works out the station by least
    /// squares (TryAdjustTraverse) and shows it on the result page (3), whose next sets the
    /// station up (DataImporter.Channel) and goes on to the check page (4): a point measured from
    /// the new station, shown against the station (RefreshValues, UpdateTmpDataInMeasure).
    /// Fewer than two usable readings, or readings that fix no station, are refused.
    /// </summary>
    internal sealed partial class ItemDetailsView
    {
        private const int StationPage = 0;
        private const int HeightsPage = 1;
        private const int ReadingsPage = 2;
        private const int ResultPage = 3;
        private const int CheckPage = 4;

        /// <summary>What has been done with the station worked out.</summary>
        private enum ExportDefaults
        {
            None,
            Stored
        }

        private enum ViewMode
        {
            Normal
        }

        // The names the other parts give the context, the session and the label table.
        private DataImporter coordinates { get { return this.AppContext; } }
        private AppContext2 appContext { get { return this.Readings; } }
        private string[] labelTexts { get { return this.LabelTexts; } }

        // The station page's controls under the names its layout (BuildLayout) gives them.
        private GroupPanel topPanel { get { return this.panelMain; } set { this.panelMain = value; } }
        private CaptionLabel captionNear { get { return this.captionMain; } set { this.captionMain = value; } }
        private GroupPanel bottomPanel { get { return this.panelDetails; } set { this.panelDetails = value; } }
        private CaptionLabel captionFirst { get { return this.captionDetailsOne; } set { this.captionDetailsOne = value; } }
        private ValueField fieldFirst { get { return this.amountDetailsOne; } set { this.amountDetailsOne = value; } }
        private CaptionLabel captionSecond { get { return this.captionDetailsTwo; } set { this.captionDetailsTwo = value; } }
        private ValueField fieldSecond { get { return this.amountDetailsTwo; } set { this.amountDetailsTwo = value; } }
        private CaptionLabel captionRotation { get { return this.captionDetailsThree; } set { this.captionDetailsThree = value; } }
        private ValueField fieldRotation { get { return this.amountDetailsThree; } set { this.amountDetailsThree = value; } }

        // The heights page (BuildLayout2): the page, its group, the station's name and the three
        // heights; the instrument height typed, less the adjustment and the prism's offset.
        private TabPage hostTabPage { get { return this.tabPageTwo; } }
        private GroupPanel contentPanel;
        private CaptionLabel titleLabel;
        private InputBox titleEditor;
        private CaptionLabel firstCaptionLabel;
        private ValueField firstValueBox;
        private CaptionLabel secondCaptionLabel;
        private ValueField secondValueBox;
        private CaptionLabel thirdCaptionLabel;
        private ValueField thirdValueBox;
        private bool detailsVisible;
        private double offsetAdjustment { get { return this.lastOffset; } }

        // The readings page: the reading typed, and the readings (points) with their rows (dataList).
        private CurveSeries pointBox;
        private AngleIndicator directionBox;
        private AngleIndicator zenithBox;
        private ValueField distanceBox;
        private ValueField targetHeightBox;
        private ArrayList points { get { return this.recordList; } }
        private DateCellSet dataList { get { return this.listMain; } }

        // The station worked out: its position and height, the orientation (the mean of the
        // orientation errors), the deviations of X and Y (startPoint, endPoint) and of the height
        // (startBearing).
        private Point2D result;
        private double meanHeadingError;
        private Measurement startPoint;
        private Measurement endPoint;
        private Measurement startBearing;
        private Measurement endBearing;

        // The check page: the point measured from the station, its horizontal and slope distance,
        // and whether a measurement is shown.
        private Point2D checkPoint;
        private double checkDistance;
        private double checkSlopeDistance;
        private bool isTracking;

        // The soft keys under the names InitializeComponent gives them.
        private event EventHandler FirstAction { add { this.LeftButtonClick += value; } remove { this.LeftButtonClick -= value; } }
        private event EventHandler SecondAction { add { this.MenuButtonClick += value; } remove { this.MenuButtonClick -= value; } }
        private event EventHandler ThirdAction { add { this.RightButtonClick += value; } remove { this.RightButtonClick -= value; } }

        /// <summary>The hub's row: the free station over the hub's session.</summary>
        internal static ItemDetailsView FreeStationJob(NavigationForm hub)
        {
            return new ItemDetailsView(hub.Importer, hub.CurrentContext);
        }

        /// <summary>Builds the page shown the first time and fills it; sets the soft keys.</summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            int page = this.mainTabs.SelectedIndex;
            TabPage shown = this.mainTabs.TabPages[page];
            bool empty = shown.Controls.Count == 0;
            if (page == StationPage && empty)
            {
                this.BuildLayout();
            }
            else if (page == HeightsPage)
            {
                this.detailsVisible = this.AppContext.Channel.Label.Length > 0;
                if (empty)
                {
                    this.BuildLayout2();
                    ((IValueEditor)this.firstValueBox).Value = this.AppContext.Channel.InstrumentHeight;
                    ((IValueEditor)this.secondValueBox).Value = this.AppContext.Channel.Offset;
                }
                this.titleEditor.Text = this.AppContext.Channel.Label;
                this.RelayoutRows();
                this.OnFirstValueTextChanged(null, null);
            }
            else if (page == ReadingsPage && empty)
            {
                this.BuildLayout3();
            }
            else if (page == ResultPage)
            {
                if (empty)
                {
                    this.dateBoxTwo = this.BuildList(shown, shown.ClientRectangle);
                }
                this.FillResult();
            }
            else if (page == CheckPage)
            {
                if (empty)
                {
                    this.BuildLayout5();
                }
                this.RefreshValues();
                this.ShowCheck();
            }
            this.LeftButtonText = this.LabelTexts[page == StationPage ? 2 : 3];
            this.ShowRightButton = true;
            this.RightButtonText = this.LabelTexts[page == ResultPage ? 5 : page == CheckPage ? 6 : 4];
            this.ShowMenuButton = page == ReadingsPage || page == CheckPage;
            this.MenuButtonText = this.LabelTexts[7];
        }

        /// <summary>Back: the page before; the station page, or the heights page of a new
        /// station, closes the view.</summary>
        private void OnFirstAction(object sender, EventArgs e)
        {
            int page = this.mainTabs.SelectedIndex;
            if (page == StationPage || (page == HeightsPage && !this.AppContext.Channel.IsActive))
            {
                base.DialogResult = DialogResult.Cancel;
                base.Close();
                return;
            }
            this.mainTabs.SelectedIndex = page == HeightsPage ? StationPage : page - 1;
        }

        /// <summary>Measure: the instrument's reading into the fields of the reading (readings
        /// page) or as the point checked (check page).</summary>
        private void OnSecondAction(object sender, EventArgs e)
        {
            this.EnsureContext();
            double direction, zenith;
            Measurement distance;
            if (!this.Readings.Measure(true, out direction, out zenith, out distance))
            {
                Logger.ShowMessage(this.LabelTexts[8]);
                return;
            }
            if (this.mainTabs.SelectedIndex == ReadingsPage)
            {
                ((IValueEditor)this.directionBox).Value = direction;
                ((IValueEditor)this.zenithBox).Value = zenith;
                this.distanceBox.Text = "";
                if (distance.IsSet)
                {
                    ((IValueEditor)this.distanceBox).Value = distance.Value;
                }
            }
            else if (this.mainTabs.SelectedIndex == CheckPage)
            {
                this.Check(direction, zenith, distance, this.targetHeightBox == null ? 0.0 : ((IValueEditor)this.targetHeightBox).Value);
            }
        }

        /// <summary>Next: from the station page a new station; from the heights page the readings;
        /// from the readings the station worked out (refused when none is); from the result the
        /// station set up; from the check page the view closes.</summary>
        private void OnThirdAction(object sender, EventArgs e)
        {
            switch (this.mainTabs.SelectedIndex)
            {
                case StationPage:
                    this.imageButtonNext_Click(sender, e);
                    break;
                case HeightsPage:
                    this.mainTabs.SelectedIndex = ReadingsPage;
                    break;
                case ReadingsPage:
                    if (!this.TryAdjustTraverse(true))
                    {
                        Logger.ShowMessage(this.LabelTexts[9]);
                        return;
                    }
                    this.mainTabs.SelectedIndex = ResultPage;
                    break;
                case ResultPage:
                    this.StoreStation();
                    this.mainTabs.SelectedIndex = CheckPage;
                    break;
                default:
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                    break;
            }
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsEnterKey(e.KeyCode))
            {
                this.OnThirdAction(sender, e);
                e.Handled = true;
            }
            else if (this.IsActionKey(e.KeyCode) && this.ShowMenuButton)
            {
                this.OnSecondAction(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>A new station: the heights page.</summary>
        private void imageButtonNext_Click(object sender, EventArgs e)
        {
            this.mainTabs.SelectedIndex = HeightsPage;
        }

        /// <summary>The coordinate system positions are in: the drawing's projection (its central
        /// meridian) or the local grid.</summary>
        private string GetSystemDescription()
        {
            if (this.AppContext.Clock.HasProjection())
            {
                return this.LabelTexts[22] + " " + this.AppContext.Chat.CentralMeridian.ToString("0.######", System.Globalization.CultureInfo.InvariantCulture);
            }
            return this.LabelTexts[23];
        }

        private void FinishLayout(TouchPanel panel)
        {
            base.RegisterTouchPanel(panel);
        }

        // The readings page

        private void BuildLayout3()
        {
            int f = DisplayMetrics.Factor;
            Rectangle bounds = this.tabPageThree.ClientRectangle;
            this.tabPageThree.BackColor = ScreenBase.DefaultBackground;
            // Landscape has room for three rows: two columns (point, direction, zenith; distance,
            // target height and the add button) leave the list the rest of the height.
            bool twoColumns = !DisplayMetrics.IsPortrait;
            int rows = twoColumns ? 3 : 5, captionWidth = twoColumns ? 58 : 88;
            this.panelCards = new GroupPanel();
            this.panelCards.Location = new Point(2 * f, bounds.Top + 2 * f);
            this.panelCards.Size = new Size(bounds.Width - 4 * f, (2 + 34 * rows) * f);
            int width = this.panelCards.ClientRectangle.Width, column = twoColumns ? width / 2 : width;
            CaptionLabel[] captions = new CaptionLabel[5];
            for (int i = 0; i < captions.Length; i++)
            {
                captions[i] = this.AddCaption(this.LabelTexts[10 + i], 6 + 34 * (i % rows));
                captions[i].Left += (i / rows) * column;
                captions[i].Width = captionWidth * f;
            }
            this.pointBox = new CurveSeries(this.AppContext, captions[0]);
            this.directionBox = new AngleIndicator(captions[1]);
            this.zenithBox = new AngleIndicator(captions[2]);
            this.zenithBox.Mode = EditMode.Vertical;
            this.distanceBox = new ValueField(captions[3]);
            this.targetHeightBox = new ValueField(captions[4]);
            Control[] boxes = { this.pointBox, this.directionBox, this.zenithBox, this.distanceBox, this.targetHeightBox };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].Location = new Point((i / rows) * column + (captionWidth + 8) * f, (2 + 34 * (i % rows)) * f);
                boxes[i].Size = new Size(column - (captionWidth + 14) * f, 24 * f);
                this.panelCards.Controls.Add(boxes[i]);
            }
            foreach (AngleIndicator angle in new[] { this.directionBox, this.zenithBox })
            {
                angle.AngleUnit = this.AppContext.Profile.Headings.AngleUnit;
                angle.Decimals = this.AppContext.Profile.Metrics.AngleDecimals;
            }
            foreach (ValueField length in new[] { this.distanceBox, this.targetHeightBox })
            {
                length.Unit = this.AppContext.Profile.Headings.LengthUnit;
                length.Decimals = this.AppContext.Profile.Metrics.LengthDecimals;
            }
            ((IValueEditor)this.zenithBox).Value = Math.PI / 2.0;
            ((IValueEditor)this.targetHeightBox).Value = 0.0;
            this.distanceBox.AllowEmpty = true;
            this.distanceBox.AllowNegative = false;
            this.boxFar = new ActionButton();
            this.boxFar.Text = this.LabelTexts[15];
            this.boxFar.Location = new Point(2 * f, this.panelCards.Bottom + 2 * f);
            this.boxFar.Size = new Size(bounds.Width - 4 * f, 26 * f);
            if (twoColumns)
            {
                this.boxFar.Bounds = new Rectangle(this.panelCards.Left + column + 6 * f, this.panelCards.Top + 70 * f, column - 12 * f, 26 * f);
            }
            this.boxFar.Click += new EventHandler(this.OnAddReading);
            int listTop = Math.Max(this.boxFar.Bottom, this.panelCards.Bottom) + 2 * f;
            Rectangle listArea = new Rectangle(0, listTop, bounds.Width, bounds.Bottom - listTop);
            this.listMain = this.BuildList(this.tabPageThree, listArea);
            this.listMain.ButtonClick += new ButtonEventHandler(this.OnReadingCellClick);
            this.recordList = new ArrayList();
            this.tabPageThree.Controls.Add(this.panelCards);
            this.tabPageThree.Controls.Add(this.boxFar);
            this.boxFar.BringToFront();
        }

        private CaptionLabel AddCaption(string text, int top)
        {
            CaptionLabel caption = new CaptionLabel(true);
            caption.Location = new Point(6 * DisplayMetrics.Factor, (top + 4) * DisplayMetrics.Factor);
            caption.Size = new Size(88 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            caption.Text = text;
            this.panelCards.Controls.Add(caption);
            return caption;
        }

        /// <summary>A list of rows: two narrow cells the rows' first two columns tap (buttons on
        /// the readings page), a caption and a value.</summary>
        private DateCellSet BuildList(TabPage page, Rectangle area)
        {
            int f = DisplayMetrics.Factor;
            this.buttonCellOne = new ButtonCell();
            this.buttonCellOne.CellSource.ColumnIndex = 0;
            this.buttonCellOne.Size = new Size(22 * f, 22 * f);
            this.buttonCellTwo = new ButtonCell();
            this.buttonCellTwo.CellSource.ColumnIndex = 1;
            this.buttonCellTwo.Location = new Point(24 * f, 0);
            this.buttonCellTwo.Size = new Size(22 * f, 22 * f);
            this.valueCellOne = new LabelCell();
            this.valueCellOne.CellSource.ColumnIndex = 2;
            this.valueCellOne.Location = new Point(48 * f, 0);
            this.valueCellOne.Size = new Size(area.Width / 2 - 48 * f, 22 * f);
            this.valueCellOne.TextFont = DisplayMetrics.RegularFont;
            this.valueCellTwo = new LabelCell();
            this.valueCellTwo.CellSource.ColumnIndex = 3;
            this.valueCellTwo.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.valueCellTwo.Location = new Point(area.Width / 2, 0);
            this.valueCellTwo.Size = new Size(area.Width / 2 - 4 * f, 22 * f);
            this.valueCellTwo.TextFont = DisplayMetrics.BoldFont;
            this.valueCellTwo.ForeColor = DateCellSet.ValueForeColor;
            this.rowTemplateOne = new ListRowTemplate();
            this.rowTemplateOne.CellTemplates.Add(this.buttonCellOne);
            this.rowTemplateOne.CellTemplates.Add(this.buttonCellTwo);
            this.rowTemplateOne.CellTemplates.Add(this.valueCellOne);
            this.rowTemplateOne.CellTemplates.Add(this.valueCellTwo);
            this.rowTemplateOne.Height = 22 * f;
            this.rowTemplateOne.GradientBackColor = DateCellSet.RowGradient;
            // The result and check lists' rows: a caption (column 0), a label (1) and the value
            // (3); the accent copy and a thin spacer (template 3, which the check list leaves
            // alone when it clears its values).
            this.valueLabelOne = new LabelCell();
            this.valueLabelOne.CellSource.ColumnIndex = 0;
            this.valueLabelOne.Location = new Point(4 * f, 0);
            this.valueLabelOne.Size = new Size(area.Width * 9 / 20 - 4 * f, 22 * f);
            this.valueLabelOne.TextFont = DisplayMetrics.RegularFont;
            this.valueLabelTwo = new LabelCell();
            this.valueLabelTwo.CellSource.ColumnIndex = 1;
            this.valueLabelTwo.Location = new Point(area.Width * 9 / 20, 0);
            this.valueLabelTwo.Size = new Size(area.Width * 3 / 20, 22 * f);
            this.valueLabelTwo.TextFont = DisplayMetrics.RegularFont;
            this.valueLabelThree = new LabelCell();
            this.valueLabelThree.CellSource.ColumnIndex = 3;
            this.valueLabelThree.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.valueLabelThree.Location = new Point(area.Width * 3 / 5, 0);
            this.valueLabelThree.Size = new Size(area.Width * 2 / 5 - 4 * f, 22 * f);
            this.valueLabelThree.TextFont = DisplayMetrics.BoldFont;
            this.valueLabelThree.ForeColor = DateCellSet.ValueForeColor;
            this.subLabelOne = new ListRowTemplate();
            this.subLabelOne.CellTemplates.Add(this.valueLabelOne);
            this.subLabelOne.CellTemplates.Add(this.valueLabelTwo);
            this.subLabelOne.CellTemplates.Add(this.valueLabelThree);
            this.subLabelOne.Height = 22 * f;
            this.subLabelOne.GradientBackColor = DateCellSet.RowGradient;
            this.subLabelThree = this.subLabelOne.CloneTemplate();
            this.subLabelThree.GradientBackColor = DateCellSet.SummaryGradientColor;
            this.subLabelTwo = new ListRowTemplate();
            this.subLabelTwo.Height = 6 * f;
            this.subLabelTwo.BackColor = DateCellSet.SeparatorColor;
            DateCellSet list = new DateCellSet();
            list.Bounds = area;
            list.Templates.Add(this.rowTemplateOne);
            list.Templates.Add(this.subLabelOne);
            list.Templates.Add(this.subLabelThree);
            list.Templates.Add(this.subLabelTwo);
            page.Controls.Add(list);
            return list;
        }

        /// <summary>Adds the reading typed to a known point; a name no point has is refused.</summary>
        private void OnAddReading(object sender, EventArgs e)
        {
            EntryEventArgs point;
            if (!this.AppContext.Project.TryFindPoint(this.pointBox.Text.Trim(), true, true, out point))
            {
                Logger.ShowMessage(this.LabelTexts[16]);
                return;
            }
            PageRecord reading = new PageRecord();
            reading.PointId = point.Id;
            reading.Name = point.Name;
            reading.Position = point.Position;
            reading.Direction = ((IValueEditor)this.directionBox).Value;
            reading.ZenithAngle = ((IValueEditor)this.zenithBox).Value;
            reading.State = this.distanceBox.Text.Trim().Length == 0 ? StateKind.NoDistance : StateKind.Measured;
            reading.SlopeDistance = new Measurement(((IValueEditor)this.distanceBox).Value, reading.State != StateKind.NoDistance);
            reading.TargetHeight = ((IValueEditor)this.targetHeightBox).Value;
            reading.InstrumentHeight = this.InstrumentHeight;
            reading.StationName = this.AppContext.Channel.Label;
            reading.CreatedAt = DateTime.Now;
            this.recordList.Add(reading);
            Row row = new Row();
            row.StringData = new string[]
            {
                Strings.Get(14429),
                point.Position.Z.IsSet ? Strings.Get(6462) : "",
                point.Name,
                this.AppContext.Items2.FormatHorizontalAngle(reading.Direction, false) + (reading.SlopeDistance.IsSet ? "  " + this.AppContext.Items2.FormatDistance(reading.SlopeDistance.Value, false) : "")
            };
            this.listMain.DataRows.Add(row);
            this.pointBox.Text = "";
            this.distanceBox.Text = "";
        }

        /// <summary>A tap on a reading's first cell takes it in or out of the position, on its
        /// second in or out of the height (only a point with a height can be in).</summary>
        private void OnReadingCellClick(object sender, CellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.listMain.DataRows.Count || e.CellIndex > 1)
            {
                return;
            }
            string[] data = this.listMain.DataRows[e.RowIndex].StringData;
            PageRecord reading = (PageRecord)this.recordList[e.RowIndex];
            if (e.CellIndex == 0)
            {
                data[0] = data[0].Length > 0 ? "" : Strings.Get(14429);
            }
            else
            {
                data[1] = data[1].Length > 0 || !reading.Position.Z.IsSet ? "" : Strings.Get(6462);
            }
            this.listMain.DataRows[e.RowIndex].StringData = data;
        }

        /// <summary>The instrument's height: the one typed on the heights page, less the
        /// adjustment and the prism's offset (its third row); the station's while that page was
        /// not shown.</summary>
        private double InstrumentHeight
        {
            get { return this.thirdValueBox == null ? this.AppContext.Channel.InstrumentHeight : ((IValueEditor)this.thirdValueBox).Value; }
        }

        // The result page

        private void FillResult()
        {
            DocumentModel format = this.AppContext.Items2;
            this.dateBoxTwo.BeginUpdate();
            this.dateBoxTwo.DataRows.Clear();
            this.AddResultRow(this.LabelTexts[17], format.FormatCoordinate(this.result.X));
            this.AddResultRow(this.LabelTexts[18], format.FormatCoordinate(this.result.Y));
            this.AddResultRow(this.LabelTexts[19], this.result.Z.IsSet ? format.FormatHeight(this.result.Z.Value) : "");
            this.AddResultRow(this.LabelTexts[24], format.FormatAngle(Geometry.HeadingToAngle(this.meanHeadingError)));
            this.AddResultRow(this.LabelTexts[25], this.startPoint.IsSet ? format.FormatDistance(this.startPoint.Value) : "");
            this.AddResultRow(this.LabelTexts[27], this.endPoint.IsSet ? format.FormatDistance(this.endPoint.Value) : "");
            this.AddResultRow(this.LabelTexts[28], this.startBearing.IsSet ? format.FormatDistance(this.startBearing.Value) : "");
            this.dateBoxTwo.EndUpdate();
        }

        private void AddResultRow(string caption, string value)
        {
            Row row = new Row();
            row.StringData = new string[] { caption, "", "", value };
            row.TemplateIndex = 1;
            this.dateBoxTwo.DataRows.Add(row);
        }

        /// <summary>Sets the station up: its point, height and orientation as worked out, the
        /// instrument's height, its name; the drawing keeps it.</summary>
        private void StoreStation()
        {
            FrameDecoder station = this.AppContext.Channel;
            Point2D origin = this.result;
            station.Origin = origin;
            station.Orientation = this.meanHeadingError;
            station.InstrumentHeight = (float)this.InstrumentHeight;
            station.StationName = station.Label;
            station.Unit = this.currentMode;
            station.IsActive = true;
            if (this.AppContext.Storage != null)
            {
                station.Save(this.AppContext.Storage);
            }
            this.stateKind = ExportDefaults.Stored;
            this.isDirty = true;
        }

        // The check page: the rows of RefreshValues, by mode (dropdownMain: the differences from
        // the station, or the point's coordinates).

        private void BuildLayout5()
        {
            int f = DisplayMetrics.Factor;
            Rectangle bounds = this.tabPageFive.ClientRectangle;
            this.tabPageFive.BackColor = ScreenBase.DefaultBackground;
            this.captionDropdown = new CaptionLabel(true);
            this.captionDropdown.Location = new Point(6 * f, 8 * f);
            this.captionDropdown.Size = new Size(88 * f, 16 * f);
            this.captionDropdown.Text = this.LabelTexts[29];
            this.dropdownMain = new AmountComboBox();
            this.dropdownMain.Location = new Point(96 * f, 4 * f);
            this.dropdownMain.Size = new Size(bounds.Width - 102 * f, 24 * f);
            this.dropdownMain.Items.Add(this.LabelTexts[30]);
            this.dropdownMain.Items.Add(this.LabelTexts[31]);
            this.dropdownMain.SelectedIndex = 0;
            this.dropdownMain.SelectedIndexChanged += delegate { this.RefreshValues(); this.ShowCheck(); };
            this.tabPageFive.Controls.Add(this.captionDropdown);
            this.tabPageFive.Controls.Add(this.dropdownMain);
            this.dateBoxOne = this.BuildList(this.tabPageFive, new Rectangle(0, 32 * f, bounds.Width, bounds.Height - 32 * f));
            this.dateBoxOne.FooterRow = new HeaderRow();
            this.dateBoxOne.FooterRow.TemplateIndex = 1;
            this.dateBoxOne.FooterRow.StringData = new string[] { this.LabelTexts[32], "", "", this.AppContext.Channel.Label };
        }

        private void AddMeasureParam(string caption, string label, string text, string value)
        {
            Row row = new Row();
            row.StringData = new string[] { caption, label, text, value };
            row.TemplateIndex = 1;
            this.dateBoxOne.DataRows.Add(row);
        }

        private void AddBlankSpacer()
        {
            Row row = new Row();
            row.StringData = new string[] { "", "", "", "" };
            row.TemplateIndex = 3;
            this.dateBoxOne.DataRows.Add(row);
        }

        /// <summary>The point a reading from the station set up gives: where it is, its horizontal
        /// and slope distance; shown in the check list.</summary>
        private void Check(double direction, double zenith, Measurement distance, double targetHeight)
        {
            FrameDecoder station = this.AppContext.Channel;
            this.isTracking = GeodeticMath.Propagate(station.Origin, station.InstrumentHeight, targetHeight, direction, station.Orientation, zenith, distance.Value, false, 0.0, 0.0, 0.0, out this.checkPoint);
            this.checkSlopeDistance = distance.Value;
            this.checkDistance = Geometry.CenterDistance(station.Origin, this.checkPoint);
            this.ShowCheck();
        }

        private void ShowCheck()
        {
            FrameDecoder station = this.AppContext.Channel;
            this.UpdateTmpDataInMeasure(station.Origin.X, station.Origin.Y, station.Origin.Z, this.checkDistance);
        }
    }
}
