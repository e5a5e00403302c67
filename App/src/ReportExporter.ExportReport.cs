/*
 * Builds one tabular report through a ReportBuilder and exports it to the target passed in. It
 * defines every cell style up front as alignment, bold and border combinations, then fills the
 * table row by row. There are three parts: a heading block with the imported file's name and the
 * current date and time, a body chosen by Mode, and a closing block chosen by Header. ExportType
 * is set just before Export(d) runs. Any exception is logged rather than rethrown, and the wait
 * cursor is reset in every case.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace App
{
    public sealed partial class ReportExporter
    {
        /// <summary>
        /// b supplies the file path and Items2, which does all coordinate, length and elevation
        /// formatting and holds the projection labels and swap flag. c is stored as the builder's
        /// ExportType and d is handed to Export; neither is read anywhere else.
        /// </summary>
        public void ExportReport(DataImporter b, string c, ExportTarget d)
        {
            // The wait cursor is set before the try so the finally block can always reset it,
            // whether the export finishes or throws.
            Cursor.Current = Cursors.WaitCursor;

            // No cell is ever given a column index. Each AddCell lands after the previous one, and
            // NewRow starts the next row, so the order of calls below is the table layout.
            // Inserting or removing one AddCell shifts every later cell in that row.
            try
            {
                // Every style is created and adjusted here, before the first row. The later
                // AddCell calls only pass these ColumnRef objects, so changing a style's Font or
                // Borders here changes every cell that uses it.
                ReportBuilder lorviVel2 = new ReportBuilder(Strings.Get(16398));
                // Centred and bold. Used for column headings in the Backward and Reverse tables
                // and for the pattern and reference names.
                ColumnRef coordAntiAlias = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                coordAntiAlias.Font.Bold = true;
                // Left-aligned and bold. Used for nearly every label cell, including the labels
                // entries and the captions in the summary rows.
                ColumnRef coordGrey = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                coordGrey.Font.Bold = true;
                ColumnRef labelMarkerPenStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                // Right-aligned and not bolded. Used for nearly every formatted number:
                // coordinates, lengths, elevations and summary distances and angles.
                ColumnRef markerPenStyle = lorviVel2.AddStyle(SectionKind.Right, ColumnKind.Normal);

                // This style and the ones below draw the boxed grid of the Reverse point table.
                // Top-left cell of the heading box: bold, with left, top and right edges.
                ColumnRef drawingPenStyle = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                drawingPenStyle.Font.Bold = true;
                drawingPenStyle.Borders = CellKind.Left | CellKind.Top | CellKind.Right;

                // First column of the inner heading rows. It keeps the left and right edges open
                // vertically so the box's side lines continue.
                ColumnRef plainLine = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                plainLine.Font.Bold = true;
                plainLine.Borders = CellKind.Left | CellKind.Right;

                // Like plainLine but not bold. First column of each point's first two rows,
                // carrying the point name and then a blank.
                ColumnRef grayLine = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                grayLine.Font.Bold = false;
                grayLine.Borders = CellKind.Left | CellKind.Right;

                // First column of each point's third row. Its bottom edge closes that point's
                // three-row block on the left.
                ColumnRef plainPencil = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                plainPencil.Font.Bold = false;
                plainPencil.Borders = CellKind.Left | CellKind.Right | CellKind.Bottom;

                // Bold first-column cell with a bottom edge. It closes the four-row heading box on
                // the left.
                ColumnRef redPencil = lorviVel2.AddStyle(SectionKind.Left, ColumnKind.Normal);
                redPencil.Font.Bold = true;
                redPencil.Borders = CellKind.Left | CellKind.Right | CellKind.Bottom;

                // gridLinePen draws only a top edge and gridTextPen only a bottom edge. They form
                // the top and bottom lines of the heading box in the columns that have no divider.
                ColumnRef gridLinePen = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                gridLinePen.Font.Bold = true;
                gridLinePen.Borders = CellKind.Top;

                ColumnRef gridTextPen = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                gridTextPen.Font.Bold = true;
                gridTextPen.Borders = CellKind.Bottom;

                // Bold with a right edge. It marks the dividers after the second, fifth and eighth
                // columns in the heading rows, splitting the table into name, geodetic and grid
                // groups.
                ColumnRef middleRightStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                middleRightStyle.Font.Bold = true;
                middleRightStyle.Borders = CellKind.Right;

                // Not bold, with a right edge. In point rows it holds the sign label in column
                // two, so the divider after the name group continues.
                ColumnRef valueRightStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                valueRightStyle.Font.Bold = false;
                valueRightStyle.Borders = CellKind.Right;

                // Right and bottom edges. It is the column-two corner of each point's closing row.
                ColumnRef valueCornerStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                valueCornerStyle.Font.Bold = false;
                valueCornerStyle.Borders = CellKind.Right | CellKind.Bottom;

                // Right-aligned with a right edge. Used for both elevation columns in point rows,
                // at the fifth and eighth columns, where the group dividers fall.
                ColumnRef elevationStyle = lorviVel2.AddStyle(SectionKind.Right, ColumnKind.Normal);
                elevationStyle.Font.Bold = false;
                elevationStyle.Borders = CellKind.Right;

                // Corner version of elevationStyle for the closing row of each point. It draws the
                // divider and the bottom line in the fifth and eighth columns.
                ColumnRef elevationCornerStyle = lorviVel2.AddStyle(SectionKind.Right, ColumnKind.Normal);
                elevationCornerStyle.Font.Bold = false;
                elevationCornerStyle.Borders = CellKind.Right | CellKind.Bottom;

                // Bottom edge only. Used in the closing row of each point for the columns between
                // dividers, including the two horizontal difference values.
                ColumnRef valueBottomStyle = lorviVel2.AddStyle(SectionKind.Right, ColumnKind.Normal);
                valueBottomStyle.Font.Bold = false;
                valueBottomStyle.Borders = CellKind.Bottom;

                ColumnRef spareStyle = lorviVel2.AddStyle(SectionKind.Right, ColumnKind.Normal);
                spareStyle.Font.Bold = true;
                spareStyle.Borders = CellKind.Right;

                // headerCornerStyle closes the heading box on the divider columns with right and
                // bottom edges. headerRightStyle opens it there with top and right edges.
                ColumnRef headerCornerStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                headerCornerStyle.Font.Bold = true;
                headerCornerStyle.Borders = CellKind.Right | CellKind.Bottom;

                ColumnRef headerRightStyle = lorviVel2.AddStyle(SectionKind.Center, ColumnKind.Normal);
                headerRightStyle.Font.Bold = true;
                headerRightStyle.Borders = CellKind.Top | CellKind.Right;

                // The table starts with an empty row, then a single title label on its own row.
                lorviVel2.NewRow();

                lorviVel2.AddCell(CellKind2.Text, this.labels[8], coordGrey);
                lorviVel2.NewRow();
                // One row holds three label and value pairs: the file name, today's date and the
                // current time. Path.GetFileName drops the folder, so for example a FilePath of
                // C:\data\site.csv shows as site.csv.
                lorviVel2.AddCell(CellKind2.Text, this.labels[9], coordGrey);

                lorviVel2.AddCell(CellKind2.Text, System.IO.Path.GetFileName(b.FilePath));
                lorviVel2.AddCell(CellKind2.Text, this.labels[10], coordGrey);
                lorviVel2.AddCell(CellKind2.Text, DisplayMetrics.FormatDate(DateTime.Now));
                lorviVel2.AddCell(CellKind2.Text, this.labels[11], coordGrey);
                lorviVel2.AddCell(CellKind2.Text, DisplayMetrics.FormatTime(DateTime.Now));

                lorviVel2.NewRow();

                // Empty Row - New Row
                lorviVel2.NewRow();

                // Mode picks the body. None writes only a two-cell caption row. Backward writes
                // one reference line. Reverse and Forward write the pattern details, and Reverse
                // also writes the point table and summary. Any other Mode adds nothing here.
                if (Mode == CommandKind.None)
                {
                    lorviVel2.AddCell(CellKind2.Text, this.labels[12], coordGrey);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[13], coordGrey);
                }
                else if (Mode == CommandKind.Backward)
                {
                    // The Backward body has three rows: a caption, a heading row, and one data row
                    // from Envelope.Current. The data row must keep the heading order: name, then
                    // the three geodetic values, then the target name, then the three centre
                    // values.
                    lorviVel2.AddCell(CellKind2.Text, this.labels[12], coordGrey);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[14], coordGrey);

                    lorviVel2.NewRow();

                    lorviVel2.AddCell(CellKind2.Text, this.labels[17], coordGrey);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[18], coordAntiAlias);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[19], coordAntiAlias);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[20], coordAntiAlias);
                    lorviVel2.AddCell(CellKind2.Text, this.labels[21], coordGrey);

                    // The last three headings come from the projection. Unlike the Reverse table,
                    // this path never swaps the easting and northing order.
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.EastingLabel, coordAntiAlias);
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.NorthingLabel, coordAntiAlias);
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.ElevationLabel, coordAntiAlias);

                    lorviVel2.NewRow();

                    lorviVel2.AddCell(CellKind2.Text, Envelope.Current.Name);

                    // FormatCoordinate receives true with the longitude and false with the
                    // latitude. The same pairing is used everywhere in this method.
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(Envelope.Current.Position.Longitude, true), markerPenStyle);
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(Envelope.Current.Position.Latitude, false), markerPenStyle);
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(Envelope.Current.Position.Height), markerPenStyle);

                    lorviVel2.AddCell(CellKind2.Text, Envelope.Current.TargetName);

                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(Envelope.Current.Center.X), markerPenStyle);
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(Envelope.Current.Center.Y), markerPenStyle);
                    // Center.Z is read with .Value. If it holds no value, the call throws, the
                    // catch logs the message, and nothing is exported.
                    lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(Envelope.Current.Center.Z.Value), markerPenStyle);
                }
                else if (Mode == CommandKind.Reverse || Mode == CommandKind.Forward)
                {
                    // The whole pattern section is written only when Pattern.Name is non-empty. In
                    // Reverse mode the point table below still runs without it and falls back to
                    // labels[78] for its grid heading.
                    if (!String.IsNullOrEmpty(Pattern.Name))
                    {
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[12], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[31], coordGrey);
                        lorviVel2.NewRow();
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[32], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, Pattern.Name, coordAntiAlias);
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[33], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, Pattern.ReferenceName, coordAntiAlias);

                        // The five start values are shown only when the reference name equals this
                        // localized string. StartValues must then hold at least five entries.
                        // Fewer would throw inside the try, so the error is logged and nothing is
                        // exported.
                        if (Pattern.ReferenceName == Strings.Get(8250))
                        {
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[34], coordGrey);
                            // The first two start values go through FormatCoordinate as a
                            // longitude and a latitude, the next two through FormatLength. The
                            // fifth is printed with a plain numeric format string.
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(Pattern.StartValues[0], true), markerPenStyle);
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[35], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(Pattern.StartValues[1], false), markerPenStyle);
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[36], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(Pattern.StartValues[2]), markerPenStyle);
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[37], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(Pattern.StartValues[3]), markerPenStyle);
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[38], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Pattern.StartValues[4].ToString(Strings.Get(5511)), markerPenStyle);
                        }

                        // Stationing
                        lorviVel2.NewRow();
                        // The stationing block starts with an empty row and a caption row, then
                        // has one label and value row for each stationing field.
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[39], coordGrey);
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[32], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, Pattern.Stationing.Name);
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[40], coordGrey);
                        // These values are added as Number cells, not Text, and formatted with a
                        // format string taken from Strings. The three Station fields below use a
                        // different format string from the three Start fields.
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.StartUnits.ToString(Strings.Get(5511)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[41], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.StartMeasured.ToString(Strings.Get(5511)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[42], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.StartDown.ToString(Strings.Get(5511)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[43], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.Station.ToString(Strings.Get(15830)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[44], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.StationMeasured.ToString(Strings.Get(15830)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[45], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.StationDown.ToString(Strings.Get(15830)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[46], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.Overall.ToString(Strings.Get(5511)));

                        // The three reconcile rows appear only when Reconcile is On. Their labels
                        // come straight from Strings, not from the labels array.
                        if (Pattern.Stationing.Reconcile == OnOffSetting.On)
                        {
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, Strings.Get(16411), coordGrey);
                            lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.ReconcileValue.ToString(Strings.Get(5511)));

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, Strings.Get(16434), coordGrey);
                            lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.ReconcileStation.ToString(Strings.Get(5511)));

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, Strings.Get(16457), coordGrey);
                            lorviVel2.AddCell(CellKind2.Number, Pattern.Stationing.ReconcileOffset.ToString(Strings.Get(5511)));
                        }

                        // Slope Data
                        lorviVel2.NewRow();
                        // The slope block follows the same pattern as stationing: an empty row, a
                        // caption, the slope name, then the expected and actual values as Number
                        // cells.
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[47], coordGrey);
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[32], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, Pattern.Slope.Name);
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[48], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Slope.Expected.ToString(Strings.Get(15835)));
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[49], coordGrey);
                        lorviVel2.AddCell(CellKind2.Number, Pattern.Slope.Actual.ToString(Strings.Get(15835)));
                    }

                    // Only Reverse continues past this point. Forward ends its body after the
                    // pattern section.
                    if (Mode == CommandKind.Reverse)
                    {
                        lorviVel2.NewRow();

                        lorviVel2.NewRow();

                        lorviVel2.AddCell(CellKind2.Text, this.labels[12], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[22], coordGrey);

                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[23], coordGrey);
                        // This row pairs a label with the datum name from Channel. Both cells use
                        // the bold label style.
                        lorviVel2.AddCell(CellKind2.Text, Channel.GetDatumName(), coordGrey);

                        lorviVel2.NewRow();
                        // Falls back to labels[78] when the pattern has no name. This value
                        // becomes the heading over the grid columns.
                        string gridlineName = String.IsNullOrEmpty(Pattern.Name) ? this.labels[78] : Pattern.Name;

                        // Headings
                        lorviVel2.NewRow();

                        // The heading box has four rows of eight cells each. Its column groups
                        // are: name and sign, three geodetic values, then three grid values. Each
                        // point row below must supply exactly eight cells in the same order for
                        // the borders to line up.
                        lorviVel2.AddCell(CellKind2.Text, this.labels[21], drawingPenStyle);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[77], headerRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", gridLinePen);
                        lorviVel2.AddCell(CellKind2.Text, Strings.Get(16480), gridLinePen);
                        lorviVel2.AddCell(CellKind2.Text, "", headerRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", gridLinePen);
                        lorviVel2.AddCell(CellKind2.Text, gridlineName, gridLinePen);
                        lorviVel2.AddCell(CellKind2.Text, "", headerRightStyle);

                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, "", plainLine);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[27], middleRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[18], coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[19], coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[20], middleRightStyle);
                        // When IsSwapped is set, easting comes before northing, otherwise northing
                        // comes first. The same test is repeated for every point row, so the
                        // headings and values must be kept in step if either is changed.
                        if (b.Items2.Projection.IsSwapped)
                        {
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.EastingLabel, coordAntiAlias);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.NorthingLabel, coordAntiAlias);
                        }
                        else
                        {
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.NorthingLabel, coordAntiAlias);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.EastingLabel, coordAntiAlias);
                        }
                        lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.ElevationLabel, middleRightStyle);

                        // The second and third heading rows fill the grid group with blanks except
                        // for one centred caption. This keeps eight cells per row.
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, "", plainLine);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[28], middleRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, Strings.Get(16509), coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, Strings.Get(16522), coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, Strings.Get(16535), middleRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[74], coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, "", middleRightStyle);

                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, "", plainLine);
                        lorviVel2.AddCell(CellKind2.Text, "", middleRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, "", coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, "", middleRightStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[75], coordAntiAlias);
                        lorviVel2.AddCell(CellKind2.Text, "", middleRightStyle);

                        // The bottom heading row draws the lower border of the box. Every cell is
                        // empty except one caption in the grid group.
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, "", redPencil);
                        lorviVel2.AddCell(CellKind2.Text, "", headerCornerStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", gridTextPen);
                        lorviVel2.AddCell(CellKind2.Text, "", gridTextPen);
                        lorviVel2.AddCell(CellKind2.Text, "", headerCornerStyle);
                        lorviVel2.AddCell(CellKind2.Text, "", gridTextPen);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[76], gridTextPen);
                        lorviVel2.AddCell(CellKind2.Text, "", headerCornerStyle);

                        // These nine values are declared outside the loop because TryProject and
                        // then TryGetSummary write into them. After the loop the dGeoMs values no
                        // longer hold projections: TryGetSummary overwrites them with the values
                        // printed as angles.
                        double _e = 0;
                        double _n = 0;
                        double _up = 0;

                        double dGeoMsEasting = 0; double dGeoMsElev = 0; double dGeoMsNorthing = 0;
                        double dThEasting = 0; double dThElev = 0; double dThNorthing = 0;

                        // Each point that projects successfully adds three rows. Row one has the
                        // name, the east sign label, the geodetic position and the projected grid
                        // position. Row two has the north sign label, the Cartesian position and
                        // the stored centre. Row three holds the differences. A point that fails
                        // to project adds nothing.
                        for (int _k = 0; _k < Channel.RowCount; _k++)
                        {
                            //Each point in list
                            Observation t = Channel.Rows[_k];

                            // The sign label is labels[29] when the east component is negative and
                            // labels[30] otherwise. The north label below is chosen the same way.
                            string strEastDel = "";
                            if (t.IsEastNegative)
                                strEastDel = this.labels[29];
                            else
                                strEastDel = this.labels[30];

                            string strNrthDel = "";
                            if (t.IsNorthNegative)
                                strNrthDel = this.labels[29];
                            else
                                strNrthDel = this.labels[30];

                            // If projection fails, the point is skipped, so no grid cells or
                            // offsets are printed from the out values the call leaves behind.
                            bool geoMatInvertSuccess = Channel.TryProject(t.Position.Longitude,
                                                                          t.Position.Latitude, t.Position.Height,
                                                                          out dGeoMsEasting, out dGeoMsNorthing, out dGeoMsElev);
                            if (!geoMatInvertSuccess)
                                continue;

                            double _Easting;
                            double _Northing;
                            double _Elevation;
                            // Each difference is the projected value minus the stored centre. For
                            // example, a projected easting of 1000.50 with Center.X at 1000.20
                            // gives 0.30. Center.Z.Value throws if Z has no value, which aborts
                            // the whole export through the catch.
                            _Easting = dGeoMsEasting - t.Center.X;
                            _Northing = dGeoMsNorthing - t.Center.Y;
                            _Elevation = dGeoMsElev - t.Center.Z.Value;

                            lorviVel2.NewRow();

                            // First row: the geodetic position goes in the middle group and the
                            // TryProject result in the grid group, in swapped or unswapped order.
                            lorviVel2.AddCell(CellKind2.Text, t.Name, grayLine);
                            lorviVel2.AddCell(CellKind2.Text, strEastDel, valueRightStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(t.Position.Longitude, true), markerPenStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatCoordinate(t.Position.Latitude, false), markerPenStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(t.Position.Height), elevationStyle);

                            if (b.Items2.Projection.IsSwapped)
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(dGeoMsEasting), markerPenStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(dGeoMsNorthing), markerPenStyle);
                            }
                            else
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(dGeoMsNorthing), markerPenStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(dGeoMsEasting), markerPenStyle);
                            }
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(dGeoMsElev), elevationStyle);

                            // GeodeticToCartesian turns the point's geodetic position into X, Y
                            // and Z. These fill the middle group of the second row, under the
                            // first row's longitude, latitude and height.
                            Vector3 pt3 = GeodeticMath.GeodeticToCartesian(t.Position);
                            lorviVel2.NewRow();

                            // The second row leaves the name column blank so the point reads as
                            // one block. The north sign label sits under the east sign label.
                            lorviVel2.AddCell(CellKind2.Text, "", grayLine);
                            lorviVel2.AddCell(CellKind2.Text, strNrthDel, valueRightStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(pt3.X), markerPenStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(pt3.Y), markerPenStyle);
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(pt3.Z), elevationStyle);

                            // The stored centre fills the grid group. It uses the same swap order
                            // as the projected values above, so each difference lines up with its
                            // two inputs.
                            if (b.Items2.Projection.IsSwapped)
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(t.Center.X), markerPenStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(t.Center.Y), markerPenStyle);
                            }
                            else
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(t.Center.Y), markerPenStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(t.Center.X), markerPenStyle);
                            }
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(t.Center.Z.Value), elevationStyle);

                            // The third row leaves the first five cells empty but bordered,
                            // closing the point's box. It prints the horizontal differences in the
                            // swap order and the elevation difference last.
                            lorviVel2.NewRow();

                            lorviVel2.AddCell(CellKind2.Text, "", plainPencil);
                            lorviVel2.AddCell(CellKind2.Text, "", valueCornerStyle);
                            lorviVel2.AddCell(CellKind2.Text, "", valueBottomStyle);
                            lorviVel2.AddCell(CellKind2.Text, "", valueBottomStyle);
                            lorviVel2.AddCell(CellKind2.Text, "", elevationCornerStyle);

                            if (b.Items2.Projection.IsSwapped)
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_Easting), valueBottomStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_Northing), valueBottomStyle);
                            }
                            else
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_Northing), valueBottomStyle);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_Easting), valueBottomStyle);
                            }
                            lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatElevation(_Elevation), elevationCornerStyle);
                        }

                        //Overall Summary Data
                        Channel.TryGetSummary(out dThEasting, out dThNorthing, out dThElev, out dGeoMsEasting, out dGeoMsNorthing, out dGeoMsElev, out _e, out _n, out _up);

                        // The return value of the preceding TryGetSummary call is not checked, so
                        // its out values are printed as they are. For a closed channel the rows
                        // show three distances at precision 6, three angles at precision 9, and _e
                        // with a format string. These reuse labels 40 to 46, the same labels as
                        // the stationing block.
                        if (Channel.IsClosed)
                        {
                            lorviVel2.NewRow();

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[40], coordGrey);
                            // FormatDistance takes the value, the linear unit from Items2.Units, a
                            // precision of 6 and true.
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatDistance(dThEasting, b.Items2.Units.LinearUnit, 6, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[41], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatDistance(dThNorthing, b.Items2.Units.LinearUnit, 6, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[42], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatDistance(dThElev, b.Items2.Units.LinearUnit, 6, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[43], coordGrey);
                            // The three angle rows pass the dGeoMs values through FormatAngle with
                            // the configured angle unit and format, a precision of 9 and two true
                            // flags.
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatAngle(dGeoMsEasting, b.Items2.Units.AngleUnit, b.Items2.Units.AngleFormat, 9, true, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[44], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatAngle(dGeoMsNorthing, b.Items2.Units.AngleUnit, b.Items2.Units.AngleFormat, 9, true, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[45], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatAngle(dGeoMsElev, b.Items2.Units.AngleUnit, b.Items2.Units.AngleFormat, 9, true, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[46], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, _e.ToString(Strings.Get(15835)), markerPenStyle);
                        }
                        else
                        {
                            // For an open channel only two distances are shown. The single angle
                            // is computed here rather than taken straight from the summary.
                            lorviVel2.NewRow();

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[40], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatDistance(dThEasting, b.Items2.Units.LinearUnit, 6, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[41], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatDistance(dThNorthing, b.Items2.Units.LinearUnit, 6, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[43], coordGrey);
                            // Math.Atan2(northing, easting) returns radians in the range minus pi
                            // to pi. For example, equal positive values of 1 and 1 give about
                            // 0.785.
                            lorviVel2.AddCell(CellKind2.Text, Geometry.FormatAngle(Math.Atan2(dGeoMsNorthing, dGeoMsEasting), b.Items2.Units.AngleUnit, b.Items2.Units.AngleFormat, 9, true, true), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[46], coordGrey);
                            // _e is shown with the same format string as the closed branch. An
                            // empty row and a caption row from labels[79] then start the two grid
                            // rows below.
                            lorviVel2.AddCell(CellKind2.Text, _e.ToString(Strings.Get(15835)), markerPenStyle);

                            lorviVel2.NewRow();
                            lorviVel2.NewRow();
                            lorviVel2.AddCell(CellKind2.Text, this.labels[79], coordGrey);

                            lorviVel2.NewRow();
                            // The easting label is always paired with _n and the northing label
                            // with _up. Only the order of the two rows follows IsSwapped.
                            if (b.Items2.Projection.IsSwapped)
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.EastingLabel + Strings.Get(1439), coordGrey);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_n), markerPenStyle);

                                lorviVel2.NewRow();
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.NorthingLabel + Strings.Get(1439), coordGrey);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_up), markerPenStyle);
                            }
                            else
                            {
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.NorthingLabel + Strings.Get(1439), coordGrey);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_up), markerPenStyle);

                                lorviVel2.NewRow();
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.Projection.EastingLabel + Strings.Get(1439), coordGrey);
                                lorviVel2.AddCell(CellKind2.Text, b.Items2.FormatLength(_n), markerPenStyle);
                            }
                        }
                    }
                }

                // Add Sheets Table
                if (Mode != CommandKind.None)
                {
                    // The closing block runs for any Mode except None. It starts with an empty
                    // row, then adds one caption row when Header is None, Ceiling, Basement or
                    // Both. Any other Header value leaves just the empty row.
                    lorviVel2.NewRow();

                    if (Header == SurveyMethod.None)
                    {
                        // New Row
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[50], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[51], coordGrey);
                    }
                    else if (Header == SurveyMethod.Ceiling)
                    {
                        // New Row
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[50], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[52], coordGrey);

                        // With a Ceiling header in Reverse mode, one more row adds the datum
                        // description from Channel.
                        if (Mode == CommandKind.Reverse)
                        {
                            lorviVel2.NewRow();

                            lorviVel2.AddCell(CellKind2.Text, this.labels[23], coordGrey);
                            lorviVel2.AddCell(CellKind2.Text, Channel.GetDatumDescription());
                        }
                    }
                    else if (Header == SurveyMethod.Basement)
                    {
                        // New Row
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[50], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[53], coordGrey);
                    }
                    else if (Header == SurveyMethod.Both)
                    {
                        // New Row
                        lorviVel2.NewRow();
                        lorviVel2.AddCell(CellKind2.Text, this.labels[50], coordGrey);
                        lorviVel2.AddCell(CellKind2.Text, this.labels[54], coordGrey);
                    }
                }

                // Record current export type
                lorviVel2.ExportType = c;

                // execute export
                lorviVel2.Export(d);
            }
            catch (Exception ex)
            {
                // Any failure anywhere in building or exporting is written to the log with a
                // localized prefix and the exception message. It is not rethrown, so the caller
                // gets no signal that nothing was exported.
                Logger.Write(Strings.Get(16548) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                // Runs after success or failure, so the wait cursor set before the try never stays
                // on screen.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
