using System;
using System.IO;
using System.Linq;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The drawing's text export (DataImporter.RemoveFile) and the import of its arcs
    /// (DataImporter.DeleteFileCallback).</summary>
    public class GpsReportWriterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A13-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public GpsReportWriterTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        private static EntryEventArgs Point(uint id, string name, double x, double y)
        {
            EntryEventArgs entry = new EntryEventArgs { Id = id, Name = name };
            entry.Position.X = x;
            entry.Position.Y = y;
            return entry;
        }

        [Fact]
        public void SaveWritesTheDrawingAndImportGivesBackItsArcs()
        {
            DataImporter importer = new DataImporter(this.folder);
            Assert.True(importer.OpenDrawing(this.folder + "site.lseld"));
            importer.Project.ActiveLayer = 9;
            importer.Replay.Names.Add("plain");
            importer.Replay.Names.Add("kerb");
            // Three points on the circle of radius 5 round (10, 20), and the arc through them.
            importer.Project.Entries.Add(Point(1, "P1", 15, 20));
            importer.Project.Entries.Add(Point(2, "P2", 10, 25));
            importer.Project.Entries.Add(Point(3, "P3", 5, 20));
            importer.Project.Entries.Add(new PointEntry { Index = 1, FirstId = 1, SecondId = 2, ThirdId = 3 });
            importer.Project.Measurements.Add(new PageRecord { Id = 20, Name = "S1" });
            importer.Project.Measurements.Add(new PageRecord { Id = 21, Name = "gone", IsDeleted = true });
            PassRecord traverse = new PassRecord { Name = "T1", Unit = RangeUnit.Meter };
            traverse.Entries.AddRange(new uint[] { 20, 99 });
            importer.Project.Items.Add(traverse);
            FolderNode fix = new FolderNode { Name = "G1", ItemType = Enumerable.Range(0, 1000).First(ItemStorage.IsGroupOne) };
            fix.StartTime = new DateTime(1980, 1, 19, 23, 59, 50);
            fix.EndTime = new DateTime(1980, 1, 26, 23, 59, 50);
            importer.Project.Records.Add(fix);
            importer.Project.Records.Add(new FolderNode { Name = "empty", IsEmpty = true });
            importer.Items2.Metrics.K0 = 0.9996;

            // Numbers are written the same under a culture whose decimal separator is a comma.
            string export = this.folder + "site.pgd";
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { importer.RemoveFile(export); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            string[] lines = File.ReadAllLines(export);

            Assert.StartsWith("RT1,U1.0=1.00000,NT=", lines[0]);
            Assert.EndsWith(",IN=site.lseld,Z0=0.000,Z1=0.000", lines[0]);
            Assert.StartsWith("RT3,K0=0.9996,", lines[2]);
            Assert.Equal("RT5,WC=1-7", lines[4]);
            Assert.Equal("RT8", lines.Last());
            // The deleted observation is left out; the traverse holds the one observation found.
            Assert.Equal(2, lines.Count(l => l.StartsWith(Strings.Get(20857))));
            Assert.Single(lines, l => l.StartsWith(Strings.Get(22336)));
            Assert.Single(lines, l => l.StartsWith(Strings.Get(22483) + Strings.Get(22135) + Strings.Get(22343) + Strings.Get(22189) + "T1"));
            Assert.Single(lines, "RT7,VUkerb,U1P1,U2P2,U3P3");
            // The empty GNSS point writes nothing; the other one its GPS weeks and seconds: the
            // 16 s roll the last 10 s of weeks 1 and 2 into weeks 2 and 3, 6 s in.
            Assert.Single(lines, l => l.StartsWith(Strings.Get(20822)));
            Assert.Contains(Strings.Get(22519) + Strings.Get(22542) + "2" + Strings.Get(22563) + "6" + Strings.Get(22584) + "3" + Strings.Get(22605) + "6", lines);

            importer.Project.Entries.RemoveAt(3);
            importer.DeleteFileCallback(null, export);

            Assert.False(File.Exists(export));
            PointEntry arc = (PointEntry)importer.Project.Entries[3];
            Assert.Equal(new uint[] { 1, 2, 3 }, new[] { arc.FirstId, arc.SecondId, arc.ThirdId });
            Assert.Equal(1, arc.Index);
            Assert.Equal(9u, arc.Layer);
            Assert.Equal(10, arc.Center.X, 9);
            Assert.Equal(20, arc.Center.Y, 9);
            Assert.Equal(5, arc.Radius, 9);
            Assert.NotEqual(0L, arc.Timestamp);
        }
    }
}
