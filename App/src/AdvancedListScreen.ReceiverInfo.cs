using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The receiver's information screen: five pages of lists, of which the page shown is filled
    /// again by a timer: the solution (its kind, the satellites, the reference station and the
    /// correction age, over the sigmas and dilutions), the position, the scatter of the epochs,
    /// the receiver, and the epochs' times. Every value comes from the position source.
    /// </summary>
    internal sealed partial class AdvancedListScreen
    {
        // The first page's templates, in the order BuildItemListLayout adds them.
        private const int DetailTemplate = 0;
        private const int StatusTemplate = 1;
        private const int CountTemplate = 2;
        private const int SeparatorTemplate = 3;
        private const int FooterTemplate = 4;
        private const int HeaderTemplate = 5;

        // The small images are bars of six levels, from empty to full.
        private const int BarLevels = 6;

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Caption = this.textBuffer[0];
            this.ShowBackButton = true;
            Rectangle b = this.ContentBounds;
            this.imageListLarge = IconGalleryForm.Instance.GetDefaultImageList();
            this.imageListSmall = new ImageList();
            this.imageListSmall.ImageSize = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            for (int i = 0; i < BarLevels; i++)
            {
                this.imageListSmall.Images.Add(ImageResources4.Blank);
            }
            this.firstTabPage = new TabPage();
            this.secondTabPage = new TabPage();
            this.tabPageThird = new TabPage();
            this.fourthTabPage = new TabPage();
            this.fifthTabPage = new TabPage();
            this.tabControl = new TabControl();
            this.tabControl.Location = new Point(0, b.Top);
            this.tabControl.Size = new Size(b.Width, b.Height);
            this.tabControl.ToolbarSize = new Size(b.Width, 26 * DisplayMetrics.Factor);
            TabPage[] pages = { this.firstTabPage, this.secondTabPage, this.tabPageThird, this.fourthTabPage, this.fifthTabPage };
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].TabItem.Text = this.textBuffer[1 + i];
                this.tabControl.TabPages.Add(pages[i]);
            }
            this.tabControl.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            base.Controls.Add(this.tabControl);
            this.refreshTimer = new Timer();
            this.refreshTimer.Interval = Math.Max(100, this.screenContext.Settings.PreferenceValues.RefreshInterval);
            this.refreshTimer.Tick += new EventHandler(this.OnRefreshTimerTick);
            base.Load += new EventHandler(this.OnScreenLoad);
            base.Closed += new EventHandler(this.OnScreenClosed);
            base.ResumeLayout();
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.OnTabChanged(null, null);
            this.isInitialized = true;
            this.refreshTimer.Enabled = true;
        }

        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.refreshTimer.Enabled = false;
            this.refreshTimer.Dispose();
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            this.RefreshSelectedTab(false);
        }

        /// <summary>Builds the page shown when it is shown for the first time, and fills it.</summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            int index = this.tabControl.SelectedIndex;
            if (index == 0 && this.firstTabPage.Tag == null)
            {
                this.BuildItemListLayout();
            }
            else if (index == 1 && this.secondTabPage.Tag == null)
            {
                this.itemViewSecondary = this.BuildValueList(this.secondTabPage, new DateCellSet(), out this.labelNote, out this.labelCaption, out this.textCellThirteenth, out this.textCellFourteenth, out this.textCellFifteenth);
            }
            else if (index == 2 && this.tabPageThird.Tag == null)
            {
                DividerLine caption, value;
                LabelCell captionCell, leftCell, rightCell;
                this.styleSettings = this.BuildValueList(this.tabPageThird, new StyleSettings(), out caption, out value, out captionCell, out leftCell, out rightCell);
            }
            else if (index == 3 && this.fourthTabPage.Tag == null)
            {
                this.BuildListLayout();
                this.itemViewTertiary.DataRows.Add(NewRow(0, new string[7]));
                this.itemViewTertiary.DataRows.Add(NewRow(1, new string[0]));
                this.itemViewTertiary.FooterRow.StringData = new string[0];
            }
            else if (index == 4 && this.fifthTabPage.Tag == null)
            {
                this.itemViewQuaternary = this.BuildValueList(this.fifthTabPage, new DateCellSet(), out this.labelLeft, out this.labelRight, out this.textCellTwentyEighth, out this.textCellTwentyNinth, out this.textCellThirtieth);
            }
            this.RefreshSelectedTab(true);
        }

        /// <summary>
        /// The first page's rows, one of each kind: the header with the language button, the
        /// solution, the satellites, the reference station and the correction age, a separator and
        /// the footer of sigmas and dilutions.
        /// </summary>
        private void FinishLayout()
        {
            this.itemViewPrimary.DataRows.Add(NewRow(HeaderTemplate, new string[] { this.textBuffer[6], "" }));
            this.itemViewPrimary.DataRows.Add(NewRow(DetailTemplate, new string[] { this.textBuffer[7], "", "" }));
            this.itemViewPrimary.DataRows.Add(NewRow(CountTemplate, new string[] { this.textBuffer[8], "", "", "" }));
            this.itemViewPrimary.DataRows.Add(NewRow(StatusTemplate, new string[] { this.textBuffer[9], "" }));
            this.itemViewPrimary.DataRows.Add(NewRow(StatusTemplate, new string[] { this.textBuffer[10], "" }));
            this.itemViewPrimary.DataRows.Add(NewRow(SeparatorTemplate, new string[0]));
            this.itemViewPrimary.DataRows.Add(NewRow(FooterTemplate, new string[13]));
        }

        /// <summary>
        /// A list of caption and value rows on page: the caption row spans the width, the value
        /// row puts one value at the left and one at the right; both are the list's templates 0
        /// and 1.
        /// </summary>
        private T BuildValueList<T>(TabPage page, T list, out DividerLine captionRow, out DividerLine valueRow, out LabelCell captionCell, out LabelCell leftCell, out LabelCell rightCell) where T : DateCellSet
        {
            Rectangle r = page.ClientRectangle;
            captionCell = new LabelCell();
            captionCell.Alignment = Alignment.MiddleLeft;
            captionCell.CellSource.ColumnIndex = 0;
            captionCell.Location = new Point(4 * DisplayMetrics.Factor, 0);
            captionCell.Size = new Size(r.Width - 8 * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
            captionCell.TextFont = DisplayMetrics.TitleFont;
            captionCell.ForeColor = DateCellSet.TitleForeColor;
            captionRow = new DividerLine();
            captionRow.CellTemplates.Add(captionCell);
            captionRow.GradientBackColor = DateCellSet.TitleBackGradientColor;
            captionRow.Height = 20 * DisplayMetrics.Factor;

            leftCell = new LabelCell();
            leftCell.Alignment = Alignment.MiddleLeft;
            leftCell.CellSource.ColumnIndex = 0;
            leftCell.Location = new Point(4 * DisplayMetrics.Factor, 0);
            leftCell.Size = new Size(r.Width / 2 - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            leftCell.TextFont = DisplayMetrics.RowFont;
            rightCell = new LabelCell();
            rightCell.Alignment = Alignment.MiddleRight;
            rightCell.CellSource.ColumnIndex = 1;
            rightCell.Location = new Point(r.Width / 2, 0);
            rightCell.Size = new Size(r.Width / 2 - 4 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            rightCell.TextFont = DisplayMetrics.RowFont;
            rightCell.ForeColor = DateCellSet.ValueForeColor;
            valueRow = new DividerLine();
            valueRow.CellTemplates.Add(leftCell);
            valueRow.CellTemplates.Add(rightCell);
            valueRow.GradientBackColor = DateCellSet.RowGradient;
            valueRow.Height = 24 * DisplayMetrics.Factor;

            list.Location = new Point(0, r.Top);
            list.Size = new Size(r.Width, r.Height);
            list.Templates.Add(captionRow);
            list.Templates.Add(valueRow);
            list.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.None;
            page.Controls.Add(list);
            page.Tag = 1;
            return list;
        }

        private static Row NewRow(int template, string[] data)
        {
            Row row = new Row();
            row.TemplateIndex = template;
            row.StringData = data;
            return row;
        }

        /// <summary>Puts rows into list: a caption row for a text alone, a value row for a pair;
        /// the list is repainted only when a row's texts differ from those shown.</summary>
        private static void ShowRows(AdvancedList list, bool repaint, params string[][] rows)
        {
            if (list.DataRows.Count != rows.Length)
            {
                list.DataRows.Clear();
                foreach (string[] data in rows)
                {
                    list.DataRows.Add(NewRow(data.Length == 1 ? 0 : 1, data));
                }
                repaint = true;
            }
            for (int i = 0; i < rows.Length; i++)
            {
                repaint |= SetRow(list.DataRows[i], rows[i]);
            }
            if (repaint)
            {
                list.Invalidate();
            }
        }

        /// <summary>Gives row the texts data; true when they differ from those it had.</summary>
        private static bool SetRow(Row row, string[] data)
        {
            string[] old = row.StringData;
            bool changed = old == null || old.Length != data.Length;
            for (int i = 0; !changed && i < data.Length; i++)
            {
                changed = old[i] != data[i];
            }
            row.StringData = data;
            return changed;
        }

        /// <summary>The bar of fraction (0 to 1) as an index of the small images.</summary>
        private static string Bar(double fraction)
        {
            return ((int)Math.Round((BarLevels - 1) * Math.Max(0d, Math.Min(1d, fraction)))).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The bar of a dilution: full at 1, less the larger it is.</summary>
        private static string DilutionBar(float dop)
        {
            return Bar(dop >= 1f ? 1d / dop : 0d);
        }

        /// <summary>The bar of a sigma: full at a centimetre or less.</summary>
        private static string SigmaBar(float sigma)
        {
            return Bar(sigma > 0f ? 0.01 / Math.Max(0.01, sigma) : 0d);
        }

        private static string Number(double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
        }

        private struct Status
        {
            public RecordHeader Header;
            public short Used, Visible, Station, Age;
            public float Pdop, Hdop, Vdop, Tdop, SigmaNorth, SigmaEast, SigmaHeight, SigmaPosition;
            public double Latitude, Longitude;
            public DateTime Start, End;
        }

        private Status ReadStatus()
        {
            Status s;
            this.dataSource.ReadStatus(out s.Header, out s.Used, out s.Visible, out s.Station, out s.Age, out s.Pdop, out s.Hdop, out s.Vdop, out s.Tdop,
                out s.Latitude, out s.Longitude, out s.SigmaNorth, out s.SigmaEast, out s.SigmaHeight, out s.SigmaPosition, out s.Start, out s.End);
            return s;
        }

        /// <summary>The solution's kind as text: one of the labels 11 to 15.</summary>
        private string SolutionText(RecordHeader header)
        {
            return this.textBuffer[11 + (int)header];
        }

        /// <summary>The solution page: its rows' texts, bars and icon from the latest epoch.</summary>
        private void RefreshFirstTab(bool repaint)
        {
            Status s = this.ReadStatus();
            this.viewMode = s.Header;
            RowCollection rows = this.itemViewPrimary.DataRows;
            repaint |= SetRow(rows[1], new string[] { this.textBuffer[7], this.SolutionText(s.Header), ((int)s.Header).ToString(CultureInfo.InvariantCulture) });
            repaint |= SetRow(rows[2], new string[] { this.textBuffer[8], s.Used.ToString(CultureInfo.CurrentCulture), Bar(s.Visible > 0 ? (double)s.Used / s.Visible : 0d), s.Visible.ToString(CultureInfo.CurrentCulture) });
            repaint |= SetRow(rows[3], new string[] { this.textBuffer[9], s.Station.ToString(CultureInfo.CurrentCulture) });
            repaint |= SetRow(rows[4], new string[] { this.textBuffer[10], s.Age.ToString(CultureInfo.CurrentCulture) });
            repaint |= SetRow(rows[6], new string[]
            {
                "",
                this.documentModel.FormatLength(s.SigmaNorth), SigmaBar(s.SigmaNorth),
                this.documentModel.FormatLength(s.SigmaEast), SigmaBar(s.SigmaEast),
                this.documentModel.FormatLength(s.SigmaHeight), SigmaBar(s.SigmaHeight),
                Number(s.Pdop, 1), DilutionBar(s.Pdop),
                Number(s.Hdop, 1), DilutionBar(s.Hdop),
                Number(s.Vdop, 1), DilutionBar(s.Vdop),
            });
            if (repaint)
            {
                this.itemViewPrimary.Invalidate();
            }
        }

        /// <summary>The position page: latitude, longitude and height of the latest fix, and its
        /// place on the map when the drawing's projection gives one.</summary>
        private void RefreshSecondTab()
        {
            BoundsInfo fix;
            if (!this.dataSource.TryGetBounds(out fix))
            {
                ShowRows(this.itemViewSecondary, false, new string[] { this.textBuffer[16] });
                return;
            }
            BoundsInfo accuracy;
            bool placed;
            Point2D map;
            this.dataSource.TryGetLastPosition(out accuracy, out placed, out map);
            string[][] rows =
            {
                new string[] { this.textBuffer[17] },
                new string[] { this.textBuffer[18], this.documentModel.FormatAngle(fix.Latitude, true) },
                new string[] { this.textBuffer[19], this.documentModel.FormatAngle(fix.Longitude, false) },
                new string[] { this.textBuffer[20], this.documentModel.FormatHeight(fix.Altitude) },
                new string[] { this.textBuffer[21] },
                new string[] { this.textBuffer[22], placed ? this.documentModel.FormatCoordinate(map.X) : "" },
                new string[] { this.textBuffer[23], placed ? this.documentModel.FormatCoordinate(map.Y) : "" },
            };
            ShowRows(this.itemViewSecondary, false, rows);
        }

        /// <summary>The scatter page: the error ellipse and the standard deviations of the epochs
        /// since the source was started, and their count.</summary>
        private void RefreshThirdTab(bool repaint)
        {
            double semiMajor, semiMinor, stdNorth, stdEast, stdHeight;
            Measurement orientation;
            this.dataSource.GetQuality(out semiMajor, out semiMinor, out orientation, out stdNorth, out stdEast, out stdHeight);
            string[][] rows =
            {
                new string[] { this.textBuffer[24] },
                new string[] { this.textBuffer[25], this.documentModel.FormatLength(semiMajor) },
                new string[] { this.textBuffer[26], this.documentModel.FormatLength(semiMinor) },
                new string[] { this.textBuffer[27], orientation.IsSet ? this.documentModel.FormatAngle(orientation.Value) : "" },
                new string[] { this.textBuffer[28] },
                new string[] { this.textBuffer[29], this.documentModel.FormatLength(stdNorth) },
                new string[] { this.textBuffer[30], this.documentModel.FormatLength(stdEast) },
                new string[] { this.textBuffer[31], this.documentModel.FormatLength(stdHeight) },
                new string[] { this.textBuffer[32], this.dataSource.EpochCount.ToString(CultureInfo.CurrentCulture) },
            };
            ShowRows(this.styleSettings, repaint, rows);
        }

        /// <summary>The receiver page: the receiver's line (connection, solution, satellites), a
        /// message while there is no solution, the satellites in view (SatelliteRows), and the
        /// dilutions in the footer.</summary>
        private void RefreshFourthTab(bool repaint)
        {
            Status s = this.ReadStatus();
            bool connected = this.screenContext.IsConnected;
            RowCollection rows = this.itemViewTertiary.DataRows;
            repaint |= SetRow(rows[0], new string[]
            {
                ((int)s.Header).ToString(CultureInfo.InvariantCulture),
                this.textBuffer[33],
                connected ? this.textBuffer[34] : this.textBuffer[35],
                this.SolutionText(s.Header),
                s.Used.ToString(CultureInfo.CurrentCulture) + "/" + s.Visible.ToString(CultureInfo.CurrentCulture),
                Bar(s.Visible > 0 ? (double)s.Used / s.Visible : 0d),
                s.Age.ToString(CultureInfo.CurrentCulture),
            });
            string message = s.Header == RecordHeader.Default ? this.textBuffer[36] : "";
            repaint |= this.textCellTwentyFirst.CellSource.ConstantData != message;
            this.textCellTwentyFirst.CellSource.ConstantData = message;
            List<string[]> sky = this.SatelliteRows(s.Header);
            while (rows.Count > 2 + sky.Count)
            {
                rows.RemoveAt(rows.Count - 1);
                repaint = true;
            }
            for (int i = 0; i < sky.Count; i++)
            {
                if (rows.Count == 2 + i)
                {
                    rows.Add(NewRow(0, sky[i]));
                    repaint = true;
                }
                else
                {
                    repaint |= SetRow(rows[2 + i], sky[i]);
                }
            }
            string[] footer =
            {
                this.textBuffer[45] + " " + Number(s.Pdop, 1), this.textBuffer[46] + " " + Number(s.Hdop, 1),
                this.textBuffer[47] + " " + Number(s.Vdop, 1), this.textBuffer[48] + " " + Number(s.Tdop, 1),
                this.textBuffer[37] + " " + s.Station.ToString(CultureInfo.CurrentCulture),
                this.textBuffer[38] + " " + s.Age.ToString(CultureInfo.CurrentCulture),
            };
            LabelCell[] cells = { this.textCellTwentySecond, this.textCellTwentyThird, this.textCellTwentyFourth, this.textCellTwentyFifth, this.textCellTwentySixth, this.textCellTwentySeventh };
            for (int i = 0; i < cells.Length; i++)
            {
                repaint |= cells[i].CellSource.ConstantData != footer[i];
                cells[i].CellSource.ConstantData = footer[i];
            }
            if (repaint)
            {
                this.itemViewTertiary.Invalidate();
            }
        }

        /// <summary>
        /// The satellites of the latest epoch in the receiver line's template (LSESatView), by
        /// system: a row with the system's letter and the count it has in the solution, then one
        /// row a satellite with its letter and number, its elevation and azimuth, and its signal
        /// as a bar and in dB-Hz; a satellite in the solution shows the solution's icon.
        /// </summary>
        private List<string[]> SatelliteRows(RecordHeader solution)
        {
            List<string[]> rows = new List<string[]>();
            lock (this.dataSource.SyncRoot)
            {
                LSESatView view = this.dataSource.Satellites;
                this.AddSatelliteRows(rows, view, GPSsat_ID_SYS.GpsNAVSTAR, "G", view.GpsUsed, solution);
                this.AddSatelliteRows(rows, view, GPSsat_ID_SYS.GpsGLONASS, "R", view.GlonassUsed, solution);
            }
            return rows;
        }

        private void AddSatelliteRows(List<string[]> rows, LSESatView view, GPSsat_ID_SYS system, string letter, short used, RecordHeader solution)
        {
            int first = rows.Count;
            for (int number = 1; number <= LSESatView.MAX_SATELLITES; number++)
            {
                LSESat satellite = view.Sat[number];
                if (satellite != null && satellite.GsatSystem == system && satellite.IsVisible)
                {
                    rows.Add(new string[]
                    {
                        ((int)(satellite.UsedInSolution ? solution : RecordHeader.Default)).ToString(CultureInfo.InvariantCulture),
                        letter + number.ToString(CultureInfo.InvariantCulture),
                        "",
                        this.documentModel.FormatHorizontalAngle(Geometry.ToRadians(satellite.Elevation), true),
                        this.documentModel.FormatHorizontalAngle(Geometry.ToRadians(satellite.Azimuth), true),
                        Bar(satellite.SignalStrength / 50d),
                        satellite.SignalStrength.ToString(CultureInfo.CurrentCulture),
                    });
                }
            }
            if (rows.Count > first)
            {
                rows.Insert(first, new string[] { ((int)RecordHeader.Default).ToString(CultureInfo.InvariantCulture), letter, used.ToString(CultureInfo.CurrentCulture), "", "", "", "" });
            }
        }

        /// <summary>The times page: the first and latest epochs since the source was started,
        /// the time between them, their count and the average time from one to the next.</summary>
        private void RefreshFifthTab(bool repaint)
        {
            Status s = this.ReadStatus();
            int count = this.dataSource.EpochCount;
            bool any = s.Start != DateTime.MinValue;
            double span = any ? (s.End - s.Start).TotalSeconds : 0d;
            this.averageDelay = count > 1 ? span / (count - 1) : 0d;
            string[][] rows =
            {
                new string[] { this.textBuffer[39] },
                new string[] { this.textBuffer[40], any ? this.documentModel.FormatTime(s.Start) : "" },
                new string[] { this.textBuffer[41], any ? this.documentModel.FormatTime(s.End) : "" },
                new string[] { this.textBuffer[42], this.documentModel.FormatTime(span) },
                new string[] { this.textBuffer[43], count.ToString(CultureInfo.CurrentCulture) },
                new string[] { this.textBuffer[44], Number(this.averageDelay, 1) },
            };
            ShowRows(this.itemViewQuaternary, repaint, rows);
        }

        /// <summary>The language button: switches between long and short captions, keeps the
        /// choice in the settings and shows the button for it.</summary>
        private void itemViewPrimary_ButtonClick(object sender, CellEventArgs e)
        {
            ConnectionState.LanguageInfo language = this.screenContext.Current.Language;
            language.HasLongCaptions = !language.HasLongCaptions;
            this.screenContext.Settings.Save();
            this.buttonCell.ImageDefault = language.HasLongCaptions ? ButtonImageResources.LanguageButton.GetWideImage() : ButtonImageResources.LanguageButton.GetNarrowImage();
            this.itemViewPrimary.Invalidate();
        }
    }

    /// <summary>The information screen's list of the epochs' scatter.</summary>
    internal sealed class StyleSettings : DateCellSet
    {
    }
}
