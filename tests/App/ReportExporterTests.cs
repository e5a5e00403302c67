using System;
using System.IO;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>ReportExporter's jobs: a point stationed on a branch of the layer
    /// (GetAngleDistance).</summary>
    public class ReportExporterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "A23-" + Guid.NewGuid().ToString("N"));
        private readonly DataImporter importer;
        private readonly DataImporter keptConfiguration = NavigationForm.Configuration;

        public ReportExporterTests()
        {
            Directory.CreateDirectory(this.folder);
            this.importer = new DataImporter(this.folder);
        }

        public void Dispose()
        {
            NavigationForm.Configuration = this.keptConfiguration;
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void APointOnABranchGivesItsGridAndGeographicPositionAndTheNextPoint()
        {
            this.importer.Chat.IsProjectionSet = true;
            this.importer.Chat.CentralMeridian = 19;
            this.importer.Chat.FalseEasting = 500000;
            NavigationForm.Configuration = this.importer;
            ListRecord branch = new ListRecord { Name = "B1" };
            branch.Points.Add(new PathSegment { Center = new Point2D(500100, 5260000, 0, false) });
            branch.Points.Add(new PathSegment { Center = new Point2D(500130, 5260040, 0, false) });
            this.importer.Project.Batches.Add(branch);
            double dx, dy, dlat, dlon, de, dn, delat, delon;
            bool plus;

            Assert.True(ReportExporter.GetAngleDistance(this.importer.Project, "B1", "1", out dx, out dy, out dlat, out dlon, out de, out dn, out delat, out delon, out plus));
            Assert.True(plus);
            Assert.Equal(new[] { 500100d, 5260000d, 500130d, 5260040d }, new[] { dx, dy, de, dn });
            // The geographic positions project back onto the points.
            double east, north;
            Measurement height;
            Assert.True(this.importer.Clock.GeographicToProjected(global::App.Geometry.ToRadians(delat), global::App.Geometry.ToRadians(delon), 0d, out east, out north, out height));
            Assert.Equal(500130d, east, 3);
            Assert.Equal(5260040d, north, 3);
            Assert.InRange(dlon, 19.001, 19.002);

            // The last point has no next one; a point or branch that is not there gives nothing.
            Assert.True(ReportExporter.GetAngleDistance(this.importer.Project, "B1", "2", out dx, out dy, out dlat, out dlon, out de, out dn, out delat, out delon, out plus));
            Assert.False(plus);
            Assert.False(ReportExporter.GetAngleDistance(this.importer.Project, "B1", "3", out dx, out dy, out dlat, out dlon, out de, out dn, out delat, out delon, out plus));
            Assert.False(ReportExporter.GetAngleDistance(this.importer.Project, "B2", "1", out dx, out dy, out dlat, out dlon, out de, out dn, out delat, out delon, out plus));
        }
    }
}
