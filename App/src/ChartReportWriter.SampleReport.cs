/*
 * Builds a tabular report through a ReportBuilder and exports it. BuildSampleRows adds a set of
 * body text cells with varied alignment kinds, rotation and span. AddReportSections fills two rows
 * of bordered cells from fixed layout columns, and the three path strings are inserted into the
 * cell texts. ExportReport creates the builder, calls WriteReport, sets the title and exports to
 * the given target, showing a wait cursor meanwhile.
 */
using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Opstelling document pdf
    /// </summary>
    sealed partial class ChartReportWriter : ScreenBase
    {
        /// <summary>
        /// Creates nine body text cells in order. Every cell except cell6 hides its border, so
        /// cell6 is the one cell that keeps the settings CreateCell gives it.
        /// </summary>
        void BuildSampleRows(ReportBuilder builder)
        {
            // The formula is stored as plain caption text and is not evaluated here.
            ColumnRef cell1 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell1.Border.Visible = false;
            cell1.Kind = CellKind.Caption;
            cell1.Text = "Y = (T1S - T0N) * SIN(FK/2) + Lo";

            ColumnRef cell2 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell2.Border.Visible = false;
            cell2.Kind = CellKind.Caption;
            // The empty caption gives a blank cell that still takes its place in the sequence.
            cell2.Text = "";

            ColumnRef cell3 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell3.Border.Visible = false;
            cell3.Kind = CellKind.Caption;
            cell3.Text = " een bocht";
            cell3.Span = 1;

            ColumnRef cell4 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell4.Border.Visible = false;
            cell4.Kind = CellKind.Caption;
            cell4.Text = " een bocht";
            // Same text and span as cell3 but turned 90 degrees, so the two can be compared side
            // by side.
            cell4.Rotation = 90;
            cell4.Span = 1;

            // No Kind is set, so this cell keeps the default kind.
            ColumnRef cell5 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell5.Border.Visible = false;
            cell5.Text = " een bocht";
            cell5.Span = 1;

            ColumnRef cell6 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);

            // Cells 7 to 9 differ only in Kind (Left, Center, Right), showing the three alignments
            // on identical text.
            ColumnRef cell7 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell7.Border.Visible = false;
            cell7.Kind = CellKind.Left;
            cell7.Text = " een bocht";
            cell7.Span = 1;

            ColumnRef cell8 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell8.Border.Visible = false;
            cell8.Kind = CellKind.Center;
            cell8.Text = " een bocht";
            cell8.Span = 1;

            ColumnRef cell9 = builder.CreateCell(SectionKind.Body, ColumnKind.Text);
            cell9.Border.Visible = false;
            cell9.Kind = CellKind.Right;
            cell9.Text = " een bocht";
            cell9.Span = 1;
        }

        /// <summary>
        /// Adds two rows whose cells correspond position by position. The trailing numbers in both
        /// rows read 10, 5, 35, 7, 7, 7, 12, 10, 20, 20, 21, 17, 17, 22, plus 17, 17, 17 when not
        /// compact. The layout must reach column index 8. T0N, T1S and Lo are concatenated
        /// unchanged, and a null string becomes empty text.
        /// </summary>
        void AddReportSections(ReportBuilder builder, String T0N, String T1S, String Lo, bool compact)
        {
            ColumnRef col2 = builder.Layout.Columns[2];
            ColumnRef col3 = builder.Layout.Columns[3];
            ColumnRef col4 = builder.Layout.Columns[4];
            ColumnRef col5 = builder.Layout.Columns[5];
            ColumnRef col6 = builder.Layout.Columns[6];
            ColumnRef col7 = builder.Layout.Columns[7];
            ColumnRef col8 = builder.Layout.Columns[8];

            // NewRow must come before each group, or the cells would join the previous row.
            builder.NewRow();

            builder.AddCell(CellKind2.thickLeft, "", col2, 10);
            builder.AddCell(CellKind2.thickLeft, "", col2, 5);
            builder.AddCell(CellKind2.thickLeft, "", col2, 35);

            builder.AddCell(CellKind2.thickLeft, "", col2, 7);
            builder.AddCell(CellKind2.thickLeft, "", col2, 7);
            builder.AddCell(CellKind2.thickLeft, "", col2, 7);
            builder.AddCell(CellKind2.thickLeft, "", col2, 12);

            builder.AddCell(CellKind2.thickLeft, "", col2, 10);
            builder.AddCell(CellKind2.thickLeft, "", col2, 20);
            builder.AddCell(CellKind2.thickLeft, "", col2, 20);
            builder.AddCell(CellKind2.thickLeft, "", col2, 21);

            builder.AddCell(CellKind2.thickLeft, "", col6, 17);
            // Apart from this label, the first row holds only empty cells, and the second row
            // carries the text.
            builder.AddCell(CellKind2.thickLeft, "2  Y  2", col7, 17);
            builder.AddCell(CellKind2.thickLeft, "", col8, 22);

            // When compact is true each row has 14 cells. Otherwise it has 17, and both rows grow
            // by the same three cells so they stay aligned.
            if (!compact)
            {
                builder.AddCell(CellKind2.thickLeft, "", col6, 17);
                builder.AddCell(CellKind2.thickLeft, "volkomen waterdicht", col7, 17);
                builder.AddCell(CellKind2.thickLeft, "", col8, 17);
            }

            builder.NewRow();

            builder.AddCell(CellKind2.thickLeft, "Trajectbeschrijving Y0t/m Y1:", col2, 10);
            builder.AddCell(CellKind2.thickLeft, "wachtbuis 1,5m ", col3, 5);
            builder.AddCell(CellKind2.thickLeft, "Y0 t/m ", col2, 35);
            builder.AddCell(CellKind2.thickLeft, "Y1 minimaal:", col3, 7);
            builder.AddCell(CellKind2.thickLeft, "Y1: 1,5m grondniveau,", col3, 7);
            builder.AddCell(CellKind2.thickLeft, "na ingebruikname verlenging door", col3, 7);
            builder.AddCell(CellKind2.thickLeft, "Voorbeeld Leidingbeheer", col2, 12);
            builder.AddCell(CellKind2.thickLeft, "Profiel Y0 t/m Y1:", col2, 10);
            builder.AddCell(CellKind2.thickLeft, "Gebogen tot minimale boogstraal 200m progr.", col3, 20);
            builder.AddCell(CellKind2.thickLeft, "Gebogen tot minimale boogstraal 400m progr.", col3, 20);
            builder.AddCell(CellKind2.thickLeft, "Gebogen tot minimale boogstraal 900m progr.", col3, 21);
            builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y1 " + T0N + " graden.", col2, 17);
            builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y1 " + T1S + " graden.", col2, 17);
            builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y3 " + Lo + " graden.", col2, 22);
            // Mirrors the first row's extra cells, keeping the two rows the same length.
            if (!compact)
            {
                builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y1 " + T0N + " graden.", col2, 17);
                builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y1 " + T1S + " graden.", col2, 17);
                builder.AddCell(CellKind2.thickLeft, "Totale cumulatieve boogstraal Y0 t/m Y1 " + Lo + " graden.", col2, 17);
            }
        }

        /// <summary>
        /// Creates a new builder on each call, so no report state carries over between exports.
        /// </summary>
        void ExportReport(String title, ExportTarget target, bool compact)
        {
            try
            {
                // The wait cursor is set before the build starts because building and exporting
                // run on the calling thread.
                Cursor.Current = Cursors.WaitCursor;
                ReportBuilder builder = new ReportBuilder("Opstelling_d.pdf");

                // WriteReport runs before Title is set and before Export is called.
                WriteReport(builder, compact);
                builder.Title = title;
                builder.Export(target);
            }
            catch (Exception ex)
            {
                // Only the message is shown. The exception is not rethrown, so callers cannot tell
                // that the export failed.
                Logger.ShowError(ex.Message);
            }
            finally
            {
                // Running in finally restores the cursor after success and after a caught failure
                // alike.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
