/*
 * Writes the coordinate and difference tables as fixed-width text lines to a StreamWriter, and
 * builds a five-column report through ReportBuilder for export. Header and row writers come in
 * pairs, and each pair reads context.Items2.Translations.SwapAxes to choose which axis comes
 * first, so a header and the rows under it line up only while that flag is unchanged between the
 * calls. The difference table compares a page record's measurement with an entry's reference.
 * ExportReport creates the report columns first and then calls the section builders, which find
 * their columns by position in builder.Columns.Items.
 */
using System;
using System.IO;
namespace App
{
    internal sealed partial class ChartReportWriter : ScreenBase
    {
        /// <summary>
        /// Writes a blank line, then the title itemLabels[128] between two separators built with
        /// 184, then one line of column headings. The first heading gets width 20 and the rest get
        /// 16, the same widths WriteCoordinateRow passes.
        /// </summary>
        private void WriteCoordinateHeader(System.IO.StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine(BuildSeparator(184));
            writer.WriteLine(itemLabels[128]);
            writer.WriteLine(BuildSeparator(184));
            string firstLabel, secondLabel;
            // When SwapAxes is set, FirstAxisLabel heads the column that WriteCoordinateRow fills
            // with Voltage. Otherwise SecondAxisLabel heads it, so this choice must stay in step
            // with the row writer.
            if (context.Items2.Translations.SwapAxes)
            {
                firstLabel = context.Items2.Translations.FirstAxisLabel;
                secondLabel = context.Items2.Translations.SecondAxisLabel;
            }
            else
            {
                firstLabel = context.Items2.Translations.SecondAxisLabel;
                secondLabel = context.Items2.Translations.FirstAxisLabel;
            }
            // Fourteen headings are joined with nothing between them. The text from
            // Strings.Get(3306) sits between the height group and the left-formatted headings, in
            // the same place it has in each row.
            string[] cells = new string[14];
            cells[0] = FormatLeft(itemLabels[105], 20);
            cells[1] = FormatRight(itemLabels[114], 16);
            cells[2] = FormatRight(itemLabels[115], 16);
            cells[3] = FormatRight(itemLabels[116], 16);
            cells[4] = FormatRight(firstLabel, 16);
            cells[5] = FormatRight(secondLabel, 16);
            cells[6] = FormatRight(context.Items2.Translations.HeightLabel, 16);
            cells[7] = FormatRight(itemLabels[118], 16);
            cells[8] = Strings.Get(3306);
            cells[9] = FormatLeft(itemLabels[119], 16);
            cells[10] = FormatLeft(itemLabels[133], 16);
            cells[11] = FormatLeft(itemLabels[134], 16);
            cells[12] = FormatLeft(itemLabels[135], 16);
            cells[13] = FormatLeft(itemLabels[136], 16);
            writer.WriteLine(string.Concat(cells));
        }

        /// <summary>
        /// Writes one line per record, using the same widths as the heading line. Each record field
        /// is passed through one of context.Items2's formatters before it is laid out, so the text
        /// shown comes from those formatters.
        /// </summary>
        private void WriteCoordinateRow(System.IO.StreamWriter writer, PageRecord record)
        {
            string symbol = SymbolFormatter.Format(record.Symbol);
            string[] cells;
            // The two branches differ only in the order of Voltage and Current in cells 4 and 5.
            // For example, with SwapAxes false, a record with Current 10 and Voltage 20 shows 10
            // before 20.
            if (context.Items2.Translations.SwapAxes)
            {
                cells = new string[10];
                cells[0] = FormatLeft(record.Name, 20);
                cells[1] = FormatRight(context.Items2.FormatDate(record.Date), 16);
                cells[2] = FormatRight(context.Items2.FormatTime(record.Time), 16);
                cells[3] = FormatRight(context.Items2.FormatDistance(record.Offset.Value), 16);
                cells[4] = FormatRight(context.Items2.FormatCoordinate(record.Measurement.Voltage), 16);
                cells[5] = FormatRight(context.Items2.FormatCoordinate(record.Measurement.Current), 16);
                cells[6] = FormatRight(context.Items2.FormatHeight(record.Measurement.Level.Value), 16);
                cells[7] = FormatRight(context.Items2.FormatHeight(record.Accuracy), 16);
                cells[8] = Strings.Get(3306);
                cells[9] = FormatLeft(symbol, 16);
                writer.WriteLine(string.Concat(cells));
                return;
            }
            string[] otherCells = new string[10];
            otherCells[0] = FormatLeft(record.Name, 20);
            otherCells[1] = FormatRight(context.Items2.FormatDate(record.Date), 16);
            otherCells[2] = FormatRight(context.Items2.FormatTime(record.Time), 16);
            otherCells[3] = FormatRight(context.Items2.FormatDistance(record.Offset.Value), 16);
            otherCells[4] = FormatRight(context.Items2.FormatCoordinate(record.Measurement.Current), 16);
            otherCells[5] = FormatRight(context.Items2.FormatCoordinate(record.Measurement.Voltage), 16);
            otherCells[6] = FormatRight(context.Items2.FormatHeight(record.Measurement.Level.Value), 16);
            otherCells[7] = FormatRight(context.Items2.FormatHeight(record.Accuracy), 16);
            otherCells[8] = Strings.Get(3306);
            otherCells[9] = FormatLeft(symbol, 16);
            writer.WriteLine(string.Concat(otherCells));
        }

        /// <summary>
        /// Writes the difference table's title, itemLabels[129], between separators. It then writes
        /// a heading line in three groups: the record's two axes and height, the entry's name, axes
        /// and height, and the three differences. Each difference heading is prefixed with
        /// itemLabels[131].
        /// </summary>
        private void WriteDifferenceHeader(System.IO.StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine(BuildSeparator(184));
            writer.WriteLine(itemLabels[129]);
            writer.WriteLine(BuildSeparator(184));
            string firstLabel, secondLabel;
            // This is the same axis choice as in WriteCoordinateHeader and WriteDifferenceRow.
            // Changing one without the others puts headings over the wrong values.
            if (context.Items2.Translations.SwapAxes)
            {
                firstLabel = context.Items2.Translations.FirstAxisLabel;
                secondLabel = context.Items2.Translations.SecondAxisLabel;
            }
            else
            {
                firstLabel = context.Items2.Translations.SecondAxisLabel;
                secondLabel = context.Items2.Translations.FirstAxisLabel;
            }
            string[] cells = new string[13];
            cells[0] = FormatLeft(itemLabels[105], 20);
            cells[1] = FormatRight(firstLabel, 16);
            cells[2] = FormatRight(secondLabel, 16);
            cells[3] = FormatRight(context.Items2.Translations.HeightLabel, 16);
            cells[4] = Strings.Get(3306);
            cells[5] = FormatLeft(itemLabels[130], 16);
            cells[6] = FormatRight(firstLabel, 16);
            cells[7] = FormatRight(secondLabel, 16);
            cells[8] = FormatRight(context.Items2.Translations.HeightLabel, 16);
            cells[9] = Strings.Get(3306);
            cells[10] = FormatRight(itemLabels[131] + firstLabel, 16);
            cells[11] = FormatRight(itemLabels[131] + secondLabel, 16);
            cells[12] = FormatRight(itemLabels[131] + context.Items2.Translations.HeightLabel, 16);
            writer.WriteLine(string.Concat(cells));
        }

        /// <summary>
        /// Writes one line comparing a record's measurement with an entry's reference. When either
        /// argument is null nothing is written, so a caller that passes an unmatched pair gets no
        /// line.
        /// </summary>
        private void WriteDifferenceRow(System.IO.StreamWriter writer, PageRecord record, EntryEventArgs entry)
        {
            if (record != null)
            {
                if (entry != null)
                {
                    double firstFrom;
                    double secondFrom;
                    double firstTo;
                    double secondTo;
                    // The From values come from the record and the To values from the entry, in
                    // the same axis order the header uses.
                    if (context.Items2.Translations.SwapAxes)
                    {
                        firstFrom = record.Measurement.Voltage;
                        secondFrom = record.Measurement.Current;
                        firstTo = entry.Reference.Voltage;
                        secondTo = entry.Reference.Current;
                    }
                    else
                    {
                        firstFrom = record.Measurement.Current;
                        secondFrom = record.Measurement.Voltage;
                        firstTo = entry.Reference.Current;
                        secondTo = entry.Reference.Voltage;
                    }
                    string[] cells = new string[13];
                    cells[0] = FormatLeft(record.Name, 20);
                    cells[1] = FormatRight(context.Items2.FormatCoordinate(firstFrom), 16);
                    cells[2] = FormatRight(context.Items2.FormatCoordinate(secondFrom), 16);
                    cells[3] = FormatRight(context.Items2.FormatHeight(record.Measurement.Level.Value), 16);
                    cells[4] = Strings.Get(3306);
                    cells[5] = FormatLeft(entry.Name, 16);
                    cells[6] = FormatRight(context.Items2.FormatCoordinate(firstTo), 16);
                    cells[7] = FormatRight(context.Items2.FormatCoordinate(secondTo), 16);
                    cells[8] = FormatRight(context.Items2.FormatHeight(entry.Reference.Level.Value), 16);
                    cells[9] = Strings.Get(3306);
                    // Each difference is reference minus measurement. With firstFrom 100.0 and
                    // firstTo 102.5 the cell shows 2.5 as formatted by FormatDistance, and it
                    // shows a negative value when the measurement is larger. The height difference
                    // goes through FormatHeight instead.
                    cells[10] = FormatRight(context.Items2.FormatDistance(firstTo - firstFrom), 16);
                    cells[11] = FormatRight(context.Items2.FormatDistance(secondTo - secondFrom), 16);
                    cells[12] = FormatRight(context.Items2.FormatHeight(entry.Reference.Level.Value - record.Measurement.Level.Value), 16);
                    writer.WriteLine(string.Concat(cells));
                }
            }
        }
        /// <summary>
        /// Builds the whole report and writes it to target under fileName, showing the wait cursor
        /// while it does so.
        /// </summary>
        private void ExportReport(string fileName, ExportTarget target)
        {
            try
            {
                // Any exception from building or writing, including one raised inside a section
                // helper, is caught here and its message is passed to Logger.ShowError, so the
                // method returns normally. The outer finally restores the default cursor in both
                // cases.
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    ReportBuilder builder = new ReportBuilder(Strings.Get(16398));
                    // The order of these five AddColumn calls matters. AddTitleSection and
                    // AddFileSection fetch columns by index, 0 for labels and 4 for values, so
                    // they must run after all five columns exist.
                    ColumnRef firstColumn = builder.AddColumn(SectionKind.Left, ColumnKind.Text);
                    firstColumn.Style.Bold = true;
                    ColumnRef secondColumn = builder.AddColumn(SectionKind.Right, ColumnKind.Text);
                    secondColumn.Style.Bold = false;
                    ColumnRef thirdColumn = builder.AddColumn(SectionKind.Center, ColumnKind.Text);
                    thirdColumn.Style.Bold = true;
                    ColumnRef fourthColumn = builder.AddColumn(SectionKind.Center, ColumnKind.Text);
                    fourthColumn.Style.Bold = false;
                    ColumnRef fifthColumn = builder.AddColumn(SectionKind.Left, ColumnKind.Text);
                    fifthColumn.Style.Bold = false;
                    // The sections are appended in the order they appear in the report.
                    AddTitleSection(builder);
                    AddFileSection(builder);
                    AddSummarySection(builder);
                    AddDetailSection(builder);
                    builder.FileName = fileName;
                    builder.Write(target);
                }
                catch (Exception ex)
                {
                    Logger.ShowError(ex.Message);
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Adds the heading itemLabels[35], then a line with the current local date and time. Both
        /// go in column 0, and each is passed 60.
        /// </summary>
        private void AddTitleSection(ReportBuilder builder)
        {
            ColumnRef labelColumn = builder.Columns.Items[0];
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[35], labelColumn, 60);
            builder.NewLine();
            builder.NewLine();
            builder.AddCell(CellKind2.Text, DisplayMetrics.FormatDate(System.DateTime.Now) + Strings.Get(3306) + DisplayMetrics.FormatTime(System.DateTime.Now), labelColumn, 60);
            builder.NewLine();
        }
        /// <summary>
        /// Adds a block about the source file: its name without extension, its last write time, and
        /// context.FirstStage.Description. Each goes on its own line, with a label in column 0 and
        /// the value in column 4.
        /// </summary>
        private void AddFileSection(ReportBuilder builder)
        {
            ColumnRef labelColumn = builder.Columns.Items[0];
            ColumnRef valueColumn = builder.Columns.Items[4];
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[36], labelColumn, 60);
            builder.NewLine();
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[37] + Strings.Get(17951), labelColumn, 60);
            builder.AddCell(CellKind2.Text, System.IO.Path.GetFileNameWithoutExtension(context.FilePath), valueColumn, 60);
            // An exception from reading context.FilePath here is not handled in this method. When
            // called from ExportReport, it reaches that method's catch and stops the export.
            System.DateTime lastWrite = System.IO.File.GetLastWriteTime(context.FilePath);
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[38] + Strings.Get(17951), labelColumn, 60);
            builder.AddCell(CellKind2.Text, DisplayMetrics.FormatDate(lastWrite) + Strings.Get(3306) + DisplayMetrics.FormatTime(lastWrite), valueColumn, 60);
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[39] + Strings.Get(17951), labelColumn, 60);
            builder.AddCell(CellKind2.Text, context.FirstStage.Description, valueColumn, 60);
            builder.NewLine();
        }
    }
}
