using System;
using System.IO;
using Reporting;
using Xunit;

namespace Tests.Reporting
{
    public class SpreadsheetTests
    {
        static ReportDocument2 Document(string path)
        {
            var document = new ReportDocument2(path, "sheet");
            ReportItem column = document.AddColumn(HorizontalAlignment.Left, TextAlignment.Center);
            document.AddRow();
            document.AddCell(ValueKind.String, "ab", column, 10);
            document.AddCell(ValueKind.Number, "1.5", column, 10);
            document.AddRow();
            document.AddCell(4, ValueKind.String, "c", column);
            document.AddCell(ValueKind.String, "d", column, 10);
            return document;
        }

        [Fact]
        public void CellsAreNumberedAlongTheRowAndSizeTheSheet()
        {
            ReportDocument sheet = Document("x").Catalog.Sections[0];
            Assert.Equal(new[] { 1, 2 }, sheet.Pages[0].Rows.ConvertAll(cell => cell.Index));
            Assert.Equal(new[] { 4, 5 }, sheet.Pages[1].Rows.ConvertAll(cell => cell.Index));
            Assert.Equal("ab", sheet.Pages[0].Rows[0].Text);
            Assert.Equal(10, sheet.Pages[0].Rows[0].SubIndex);
            // The sheet's width is its highest cell index, its height its row count.
            Assert.Equal(5, sheet.MaxRowIndex);
            Assert.Equal(2, sheet.PageCount);
        }

        [Fact]
        public void ExportsStopAtTheMissingStringTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "report.txt");
            // XML and delimited take their file extension from the table, so they open no file.
            Assert.ThrowsAny<Exception>(() => Document(path).Export(MeasurementStatus.Unknown));
            Assert.ThrowsAny<Exception>(() => Document(path).Export(MeasurementStatus.Primary));
            Assert.Empty(Directory.GetFiles(folder));
            // Fixed width opens the file first and stops at the column separator of the first cell.
            Document(path).Export(MeasurementStatus.Secondary);
            Assert.Equal("", File.ReadAllText(path));
        }
    }
}
