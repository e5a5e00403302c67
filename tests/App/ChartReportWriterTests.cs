using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The report screen's jobs (ChartReportWriter) on a small drawing: the tables of
    /// the observations' coordinates and differences, the readings report and the traverse
    /// report.</summary>
    public class ChartReportWriterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A13-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly DataImporter importer;

        public ChartReportWriterTests()
        {
            Directory.CreateDirectory(this.folder);
            this.importer = new DataImporter(this.folder);
            Assert.True(this.importer.OpenDrawing(this.folder + "site.lseld"));
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        /// <summary>The cells' texts of a report, one array a row.</summary>
        internal static List<string[]> Rows(ReportBuilder builder)
        {
            return builder.Document.Catalog.Sections[0].Pages.Select(page => page.Rows.Select(cell => cell.Text).ToArray()).ToList();
        }

        internal static Point2D At(double x, double y, double z)
        {
            return new Point2D(x, y, z, true);
        }

        [Fact]
        public void ChartReportWriterWritesTheCoordinatesAndTheirDifferencesFromTheStoredPoints()
        {
            this.importer.Project.Entries.Add(new EntryEventArgs { Name = "P1", Position = At(100.25, 199.9, 50.1) });
            this.importer.Project.Measurements.Add(new PageRecord { Name = "P1", Position = At(100, 200, 50) });
            this.importer.Project.Measurements.Add(new PageRecord { Name = "Q7", Position = At(5, 6, 7) });
            ChartReportWriter screen = new ChartReportWriter(this.importer);
            string file = this.folder + "tables.txt";
            var keptChoice = Logger.Choice;
            var keptDialog = NavigationForm.SaveDialog;
            try
            {
                // The menu's last report, saved to the file named in the save dialog.
                Logger.Choice = (text, caption, answers) => answers.Length - 1;
                NavigationForm.SaveDialog = options => { options.FileName = file; return DialogResult.OK; };
                DialogDriver.Call(screen, "OnMenuClicked");
            }
            finally
            {
                Logger.Choice = keptChoice;
                NavigationForm.SaveDialog = keptDialog;
            }

            string[] lines = File.ReadAllLines(file);
            DocumentModel profile = this.importer.Items2;
            // Both observations in the coordinate table; only the one of a stored point in the
            // difference table, with reference minus measured (northing first, as the profile has
            // it).
            Assert.Single(lines, l => l.StartsWith("Q7"));
            Assert.Equal(2, lines.Count(l => l.StartsWith("P1")));
            string difference = lines.Last(l => l.StartsWith("P1"));
            Assert.Contains(profile.FormatCoordinate(100.25), difference);
            Assert.Contains(profile.FormatDistance(-0.1).PadLeft(16) + profile.FormatDistance(0.25).PadLeft(16), difference);
            Assert.EndsWith(profile.FormatHeight(0.1).PadLeft(16), difference);
            screen.Dispose();
        }

        [Fact]
        public void EachReportOfTheMenuWritesItsFileOrStopsAtReportingsHiddenStrings()
        {
            HubDriver.RunRow(this.folder, 0, 26, dialog => { DialogDriver.Type(dialog, "nameBox", "T1"); DialogDriver.Call(dialog, "OnOk"); }); // new item
            List<ReportBuilder> built = new List<ReportBuilder>();
            List<string> shown = new List<string>();
            var keptChoice = Logger.Choice;
            var keptDialog = NavigationForm.SaveDialog;
            var keptBox = Logger.Box;
            try
            {
                ReportBuilder.Exporting = built.Add;
                Logger.Box = (text, caption, buttons, icon) => { shown.Add(text); return DialogResult.OK; };
                HubDriver.RunRow(this.folder, 5, 22, hub => hub.Importer.Project.Measurements.Insert(0, new PageRecord { Name = "M1", Position = At(5, 6, 7) }), (hub, screen) =>
                {
                    for (int choice = 1; choice <= 5; choice++)
                    {
                        int picked = choice - 1;
                        Logger.Choice = (text, caption, answers) => picked;
                        NavigationForm.SaveDialog = options => { options.FileName = this.folder + "report" + (picked + 1); return DialogResult.OK; };
                        DialogDriver.Call(screen, "OnMenuClicked");
                    }
                });
            }
            finally
            {
                ReportBuilder.Exporting = null;
                Logger.Choice = keptChoice;
                NavigationForm.SaveDialog = keptDialog;
                Logger.Box = keptBox;
            }
            // The traverse report, its data and the two readings reports are built and stop
            // before their files, each saying so; the coordinate tables are written.
            Assert.Equal(4, built.Count);
            Assert.Equal(4, shown.Count);
            Assert.Contains(Rows(built[0]), row => row.Contains("T1"));
            Assert.Equal(new[] { this.folder + "report5" }, Directory.GetFiles(this.folder, "report*"));
            Assert.Contains(File.ReadAllLines(this.folder + "report5"), line => line.StartsWith("M1"));
        }

        [Fact]
        public void ReadingsReportGroupsThePointsByNameAndAveragesTheGroups()
        {
            foreach (var reading in new[] { Tuple.Create("A", 10.0, 2.0), Tuple.Create("B", 9.0, 1.0), Tuple.Create("A", 14.0, 4.0) })
            {
                FolderNode node = new FolderNode { Name = reading.Item1, Pressure = 1.5 };
                node.Position.Voltage = reading.Item2;
                node.Position.Current = reading.Item3;
                this.importer.Project.Records.Add(node);
            }
            this.importer.Project.Records.Add(new FolderNode { Name = "C", IsHidden = true });
            ChartReportWriter screen = new ChartReportWriter(this.importer);

            ReportBuilder groups = new ReportBuilder("t");
            DialogDriver.Call(screen, "WriteReport", groups, false);
            ReportBuilder singles = new ReportBuilder("t");
            DialogDriver.Call(screen, "WriteReport", singles, true);

            // Group A's two readings, numbered (the drawing's last first), the first with the
            // group's means (12 V, 3 A).
            List<string[]> rows = Rows(groups);
            int a = rows.FindIndex(r => r.Length > 0 && r[0] == "A");
            Assert.Equal(new[] { "1", "2" }, new[] { rows[a][1], rows[a + 1][1] });
            Assert.Equal(17, rows[a].Length);
            Assert.Equal(10.0.ToString(Strings.Get(5506)), rows[a + 1][11]);
            Assert.Equal(12.0.ToString(Strings.Get(5506)), rows[a][14]);
            Assert.Equal(3.0.ToString(Strings.Get(5506)), rows[a][15]);
            Assert.Equal("", rows[a + 1][14]);
            Assert.DoesNotContain(rows, r => r.Length > 0 && (r[0] == "B" || r[0] == "C"));
            // The singles report holds B only, without the means.
            Assert.Single(Rows(singles), r => r.Length == 14 && r[0] == "B");
            Assert.DoesNotContain(Rows(singles), r => r.Length > 0 && r[0] == "A");
            screen.Dispose();
        }

        [Fact]
        public void TraverseReportListsALoopsObservationsAndClosures()
        {
            PageRecord target = new PageRecord { Id = 4, Name = "T4", HorizontalAngle = 1.0, ZenithAngle = 1.5, State = StateKind.Residual, Residual = 0.012 };
            target.SlopeDistance = new Measurement(25.5, true);
            this.importer.Project.Measurements.Add(target);
            PassRecord loop = new PassRecord { Name = "L1", StationName = "S1", Unit = RangeUnit.Loop, Length = 120, Station = At(10, 20, 30) };
            loop.Entries.AddRange(new uint[] { 4, 99 });
            loop.VoltageClosure = new Measurement(0.004, true);
            loop.AngleClosure = new Measurement(0.0001, true);
            this.importer.Project.Items.Add(loop);
            ChartReportWriter screen = new ChartReportWriter(this.importer);
            ReportBuilder builder = new ReportBuilder("t");
            for (int i = 0; i < 5; i++)
            {
                builder.AddColumn(SectionKind.Left, ColumnKind.Text);
            }

            DialogDriver.Call(screen, "AddSummarySection", builder);
            DialogDriver.Call(screen, "AddDetailSection", builder);

            DocumentModel profile = this.importer.Items2;
            List<string[]> rows = Rows(builder);
            Assert.Contains(rows, r => r.SequenceEqual(new[] { "L1", DialogDriver.Field<string[]>(screen, "itemLabels")[42], profile.FormatLength(120), "2" }));
            // The one observation found, with its distance and residual; the unknown id is left out.
            string[] observation = rows.Single(r => r.Length > 0 && r[0] == "T4");
            Assert.Equal(profile.FormatDistance(25.5), observation[3]);
            Assert.Equal(profile.FormatDistance(0.012), observation[8]);
            Assert.Contains(rows, r => r.Length == 2 && r[1] == profile.FormatAngle(0.0001));
            Assert.Equal(2, rows.Count(r => r.Length == 4 && r[0] == "S1" && r[3] == profile.FormatLength(30)));
            screen.Dispose();
        }
    }
}
