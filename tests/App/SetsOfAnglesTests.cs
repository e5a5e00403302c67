using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Xunit;
using ReportExporter2 = App.ReportExporter2;

namespace Tests.App
{
    /// <summary>The sets-of-angles screen (ReportExporter2): readings typed in, the means of both
    /// faces, the points stored in the drawing and the report's detail section.</summary>
    public class SetsOfAnglesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A13-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly DataImporter importer;

        public SetsOfAnglesTests()
        {
            Directory.CreateDirectory(this.folder);
            this.importer = new DataImporter(this.folder);
            Assert.True(this.importer.OpenDrawing(this.folder + "site.lseld"));
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>Picks the menu's item at index.</summary>
        private static void Menu(ReportExporter2 screen, int index)
        {
            var kept = Logger.Choice;
            try
            {
                Logger.Choice = (text, caption, answers) => index;
                DialogDriver.Call(screen, "OnMenuClicked");
            }
            finally
            {
                Logger.Choice = kept;
            }
        }

        private static ExportCell Reading(int face, int set, double horizontal, double zenith, double distance)
        {
            return new ExportCell { Style = face, Depth = set, StartValue = horizontal, EndValue = zenith, Limit = new Measurement(distance, true) };
        }

        /// <summary>A target read in both faces, and a third reading left out of the mean.</summary>
        private static Job Target()
        {
            Job job = new Job { Label = "T1", Weight = 1.5f };
            // Face II reads the horizontal angle half a turn on (past a full turn here) and the
            // zenith angle mirrored.
            job.Steps.Add(Reading(1, 1, 0.5 + Math.PI, Math.PI / 2, 100.0));
            job.Steps.Add(Reading(2, 1, 0.502, 2 * Math.PI - Math.PI / 2 - 0.002, 100.02));
            job.Steps.Add(Reading(1, 2, 0.9, 1.0, 99.0));
            job.Steps[2].IsIncluded = false;
            return job;
        }

        [Fact]
        public void StoringAveragesBothFacesAndStoresTheTargetsPointAndReadings()
        {
            this.importer.Channel.Origin = ChartReportWriterTests.At(1000, 2000, 100);
            this.importer.Channel.InstrumentHeight = 1.5f;
            this.importer.Chat.ScaleFactor = 0;
            ReportExporter2 screen = new ReportExporter2(this.importer);
            Job job = Target();
            DialogDriver.Field<List<Job>>(screen, "rows").Add(job);

            Menu(screen, 2);

            Assert.Equal(0.501 + Math.PI, job.Duration, 9);
            Assert.Equal(Math.PI / 2 + 0.001, job.Deadline, 9);
            Assert.Equal(100.01, job.Elapsed, 9);
            Assert.Equal(0.002, job.Margin - job.Distance, 9);
            Assert.Equal(0.02, job.Tolerance - job.Rate, 9);
            // The two readings taken in are stored, each with the target's mean point: on the
            // bearing 0.501 + pi from the station, at the mean distance reduced to the horizontal.
            Assert.Equal(2, this.importer.Project.Measurements.Count);
            PageRecord stored = (PageRecord)this.importer.Project.Measurements[0];
            double horizontal = 100.01 * Math.Sin(Math.PI / 2 + 0.001);
            Assert.Equal(1000 + horizontal * Math.Sin(0.501 + Math.PI), stored.Position.X, 6);
            Assert.Equal(2000 + horizontal * Math.Cos(0.501 + Math.PI), stored.Position.Y, 6);
            Assert.Equal(100.02, stored.SlopeDistance.Value, 9);
            Assert.NotEqual(0L, stored.RecordId);
            // The target had no point: a new one of its name is stored at its mean.
            EntryEventArgs point = (EntryEventArgs)this.importer.Project.Entries.Cast<object>().Single();
            Assert.Equal("T1", point.Name);
            Assert.True(point.HasPosition);
            Assert.Equal(stored.Position.X, point.Position.X, 9);
            screen.Dispose();
        }

        [Fact]
        public void ATargetReadAcrossZeroAveragesToItsDirection()
        {
            ReportExporter2 screen = new ReportExporter2(this.importer);
            Job job = new Job { Label = "T1" };
            // Face I just short of a full turn, face II (half a turn on) just past it.
            job.Steps.Add(Reading(1, 1, 2 * Math.PI - 0.001, Math.PI / 2, 50.0));
            job.Steps.Add(Reading(2, 1, Math.PI + 0.003, 3 * Math.PI / 2, 50.0));
            DialogDriver.Field<List<Job>>(screen, "rows").Add(job);

            Menu(screen, 2);

            Assert.Equal(0.001, job.Duration, 9);
            Assert.Equal(0.004, job.Margin - job.Distance, 9);
            screen.Dispose();
        }

        [Fact]
        public void ATargetWithEveryReadingLeftOutIsNotStored()
        {
            this.importer.Channel.Origin = ChartReportWriterTests.At(1000, 2000, 100);
            ReportExporter2 screen = new ReportExporter2(this.importer);
            Job left = new Job { Label = "T2" };
            left.Steps.Add(Reading(1, 1, 0.5, 1.5, 20.0));
            left.Steps[0].IsIncluded = false;
            DialogDriver.Field<List<Job>>(screen, "rows").Add(Target());
            DialogDriver.Field<List<Job>>(screen, "rows").Add(left);

            Menu(screen, 2);

            EntryEventArgs point = (EntryEventArgs)this.importer.Project.Entries.Cast<object>().Single();
            Assert.Equal("T1", point.Name);
            Assert.False(double.IsNaN(point.Position.X));
            Assert.Equal(2, this.importer.Project.Measurements.Count);
            screen.Dispose();
        }

        [Fact]
        public void ReportDetailShowsEachIncludedReadingAndTheTargetsMeansAndSpread()
        {
            ReportExporter2 screen = new ReportExporter2(this.importer);
            Job job = Target();
            DialogDriver.Field<List<Job>>(screen, "rows").Add(job);
            typeof(ReportExporter2).GetMethod("ComputeAllStatistics", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
            ReportBuilder builder = new ReportBuilder("t");
            for (int i = 0; i < 5; i++)
            {
                builder.AddColumn(SectionKind.Numeric, ColumnKind.Default);
            }

            DialogDriver.Call(screen, "WriteDetailSection", builder);

            DocumentModel profile = this.importer.Items2;
            string[] labels = DialogDriver.Field<string[]>(screen, "labels");
            List<string[]> rows = ChartReportWriterTests.Rows(builder);
            Assert.Equal(2, rows.Count(r => r.Length == 4 && (r[0] == labels[84] || r[0] == labels[85])));
            Assert.Contains(new[] { labels[85], profile.FormatHorizontalAngle(0.502, false), profile.FormatVerticalAngle(2 * Math.PI - Math.PI / 2 - 0.002, false), profile.FormatDistance(100.02, false) }, rows);
            Assert.Contains(new[] { labels[90], profile.FormatHorizontalAngle(0.501 + Math.PI, false), profile.FormatVerticalAngle(Math.PI / 2 + 0.001, false), profile.FormatDistance(100.01, false) }, rows);
            Assert.Equal(profile.FormatDistance(0.02, false), rows.Single(r => r.Length == 4 && r[0] == labels[88])[3]);
            screen.Dispose();
        }

        [Fact]
        public void ReadingsTypedInGoToTheCurrentTargetByFaceAndSet()
        {
            ReportExporter2 screen = new ReportExporter2(this.importer);
            DialogDriver.Field<LabelledEditor>(screen, "titleEditor").Value = 225.001;
            DialogDriver.Field<LabelledEditor>(screen, "subtitleEditor").Value = 45;
            DialogDriver.Field<ValueField>(screen, "detailEditor").Value = 12.501;
            Menu(screen, 0);
            DialogDriver.Field<AmountComboBox>(screen, "selectionCombo").SelectedIndex = 1;
            Menu(screen, 0);
            Menu(screen, 0);

            Job job = DialogDriver.Field<List<Job>>(screen, "rows").Single();
            Assert.Equal(new[] { 1, 2, 2 }, job.Steps.Select(s => s.Style));
            Assert.Equal(new[] { 1, 1, 2 }, job.Steps.Select(s => s.Depth));
            Assert.Equal(225.001 * Math.PI / 180, job.Steps[0].StartValue, 9);
            Assert.Equal(12.501, job.Steps[2].Limit.Value, 9);
            screen.Dispose();
        }

        [Fact]
        public void ATappedTargetShowsItsSetsWhoseTickTakesOneOutAndTheRightSoftKeyGoesBack()
        {
            ReportExporter2 screen = new ReportExporter2(this.importer);
            Job job = Target();
            job.Steps[2].IsIncluded = true;
            DialogDriver.Field<List<Job>>(screen, "rows").Add(job);
            DialogDriver.Call(screen, "LoadTargets");
            DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "listView");

            list.ActiveRowIndex = 0;
            Assert.Equal(new[] { "1", "2" }, list.DataRows.Cast<Row>().Select(r => r.StringData[0]));
            Assert.False(screen.MenuEnabled || screen.BackEnabled);
            DialogDriver.Call(screen, "OnToggleClicked", list, new CellEventArgs(list.DataRows[1], null, 1, 0));
            Assert.False(job.Steps[2].IsIncluded);

            DialogDriver.Call(screen, "OnKeyDown", new KeyEventArgs(Keys.F2)); // the right soft key
            Assert.True(screen.MenuEnabled && screen.BackEnabled);
            Assert.Equal("T1", list.DataRows.Cast<Row>().Single().StringData[0]);
            Assert.Equal(DialogResult.None, screen.DialogResult);
            screen.Dispose();
        }
    }
}
