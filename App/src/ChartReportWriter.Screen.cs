using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
    /// <summary>
    /// The report screen: it lists the drawing's traverses, and its menu writes the reports to a
    /// file the user names: the traverse report (formatted or as data), the readings table of the
    /// points (single readings, or the groups with their averages), and the text tables of the
    /// observations' coordinates and of their differences from the stored points.
    /// </summary>
    internal sealed partial class ChartReportWriter : ScreenBase
    {
        private const int TraverseReport = 1;
        private const int TraverseData = 2;
        private const int SingleReadings = 3;
        private const int GroupedReadings = 4;
        private const int CoordinateTables = 5;

        private void InitializeComponent()
        {
            SuspendLayout();
            Caption = itemLabels[0];
            MenuText = itemLabels[1];
            MenuClicked += new EventHandler(OnMenuClicked);
            Rectangle area = ClientArea;
            int f = DisplayMetrics.Factor;

            titleLabel = new LabelCell();
            titleLabel.CellSource.ColumnIndex = 0;
            titleLabel.Location = new Point(4 * f, 0);
            titleLabel.Size = new Size(area.Width / 2, 24 * f);
            countLabel = new LabelCell();
            countLabel.CellSource.ColumnIndex = 1;
            countLabel.Alignment = Alignment.MiddleRight;
            countLabel.Location = new Point(area.Width / 2, 0);
            countLabel.Size = new Size(area.Width / 2 - 8 * f, 24 * f);
            separatorLine = new DividerLine();
            separatorLine.CellTemplates.Add(titleLabel);
            separatorLine.CellTemplates.Add(countLabel);
            separatorLine.Height = 24 * f;

            rowTemplate = new DateCellSet();
            rowTemplate.Location = new Point(0, area.Top);
            rowTemplate.Size = area.Size;
            rowTemplate.Templates.Add(separatorLine);
            rowTemplate.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.SelectRow;
            // One row per traverse: its name and kind, as the detail section reports it.
            foreach (object item in context.Project.Items)
            {
                PassRecord pass = (PassRecord)item;
                rowTemplate.DataRows.Add(new Row { StringData = new string[] { pass.Name, GetUnitText(pass.Unit) } });
            }
            Controls.Add(rowTemplate);
            ResumeLayout();
        }

        /// <summary>Offers the reports; the one picked is written to the file the user names.</summary>
        private void OnMenuClicked(object sender, EventArgs e)
        {
            Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[]
            {
                new Resco.Controls.MessageBox.MenuItem(itemLabels[2], TraverseReport),
                new Resco.Controls.MessageBox.MenuItem(itemLabels[3], TraverseData),
                new Resco.Controls.MessageBox.MenuItem(itemLabels[4], SingleReadings),
                new Resco.Controls.MessageBox.MenuItem(itemLabels[5], GroupedReadings),
                new Resco.Controls.MessageBox.MenuItem(itemLabels[6], CoordinateTables)
            };
            int choice = MessageDialog.ShowMenu<int>(MessageBoxIcon.None, Caption, itemLabels[1], 0, false, false, items);
            if (choice == 0)
            {
                return;
            }
            SaveFileOptions options = new SaveFileOptions(true, items[choice - 1].Text, "", Path.GetDirectoryName(context.FilePath), "", true, false, DisplayMetrics.Mode);
            if (NavigationForm.ShowSaveDialog(options) == DialogResult.OK)
            {
                Export(choice, options.FileName);
            }
        }

        /// <summary>Writes the report picked (one of the menu's values) to fileName.</summary>
        private void Export(int choice, string fileName)
        {
            switch (choice)
            {
                case TraverseReport:
                    ExportReport(fileName, ExportTarget.Default);
                    break;
                case TraverseData:
                    ExportReport(fileName, ExportTarget.Data);
                    break;
                case SingleReadings:
                    ExportReport(fileName, ExportTarget.Default, true);
                    break;
                case GroupedReadings:
                    ExportReport(fileName, ExportTarget.Default, false);
                    break;
                case CoordinateTables:
                    ExportTables(fileName);
                    break;
            }
        }

        /// <summary>
        /// Writes the text tables: every observation's coordinates, then for each observation of
        /// a stored point the point's coordinates and the differences.
        /// </summary>
        private void ExportTables(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                WriteCoordinateHeader(writer);
                foreach (object item in context.Project.Measurements)
                {
                    WriteCoordinateRow(writer, (PageRecord)item);
                }
                WriteDifferenceHeader(writer);
                foreach (object item in context.Project.Measurements)
                {
                    PageRecord record = (PageRecord)item;
                    EntryEventArgs entry;
                    context.Project.TryFind(record.Name, false, true, out entry);
                    WriteDifferenceRow(writer, record, entry);
                }
            }
        }

        /// <summary>The traverses in a table: name, kind, length and the number of
        /// observations.</summary>
        private void AddSummarySection(ReportBuilder builder)
        {
            ColumnRef titleColumn = builder.Columns.Items[0];
            ColumnRef valueColumn = builder.Columns.Items[1];
            ColumnRef headerColumn = builder.Columns.Items[2];
            ColumnRef textColumn = builder.Columns.Items[4];
            builder.NewLine();
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[40], titleColumn, 60);
            builder.NewLine();
            builder.AddCell(CellKind2.Text, itemLabels[41], titleColumn, 30);
            builder.AddCell(CellKind2.Text, itemLabels[108], headerColumn, 30);
            builder.AddCell(CellKind2.Text, itemLabels[110], headerColumn, 30);
            builder.AddCell(CellKind2.Text, itemLabels[112], headerColumn, 30);
            foreach (object item in context.Project.Items)
            {
                PassRecord pass = (PassRecord)item;
                builder.NewLine();
                builder.AddCell(CellKind2.Text, pass.Name, textColumn, 30);
                builder.AddCell(CellKind2.Text, GetUnitText(pass.Unit), textColumn, 30);
                builder.AddCell(CellKind2.Number, AppContext.Profile.FormatLength(pass.Length), valueColumn, 30);
                builder.AddCell(CellKind2.Number, pass.Entries.Count.ToString(), valueColumn, 30);
            }
        }

        /// <summary>Each traverse's section, in the order of the drawing.</summary>
        private void AddDetailSection(ReportBuilder builder)
        {
            foreach (object item in context.Project.Items)
            {
                AppendPassSection(builder, (PassRecord)item);
            }
        }

        /// <summary>The name of a traverse's kind ("" for a kind the report does not tell
        /// apart).</summary>
        private string GetUnitText(RangeUnit unit)
        {
            switch (unit)
            {
                case RangeUnit.Loop: return itemLabels[42];
                case RangeUnit.Line: return itemLabels[43];
                case RangeUnit.Point: return itemLabels[44];
                case RangeUnit.Bearing: return itemLabels[45];
                default: return "";
            }
        }

        private string FormatResidual(double residual)
        {
            return AppContext.Profile.FormatDistance(residual);
        }

        private static string FormatLeft(string text, int width)
        {
            return (text ?? "").PadRight(width);
        }

        private static string FormatRight(string text, int width)
        {
            return (text ?? "").PadLeft(width);
        }

        private static string BuildSeparator(int width)
        {
            return new string('-', width);
        }
    }
}
