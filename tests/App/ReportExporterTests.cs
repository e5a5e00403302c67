using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using App;
using Xunit;
using Observation = App.ReportExporter.Observation;

namespace Tests.App
{
    /// <summary>ReportExporter's jobs: the parameter file, the parameter packet of a drawing and
    /// the fit it makes, the report of the fit, and a point stationed on a branch of the layer
    /// (GetAngleDistance).</summary>
    public class ReportExporterTests : FolderTest
    {
        private const double Bessel = 6377397.155, BesselFlattening = 299.1528128;
        private readonly DataImporter importer;
        private readonly DataImporter keptConfiguration = NavigationForm.Configuration;

        public ReportExporterTests()
            : base("A23-")
        {
            this.importer = new DataImporter(this.folder);
        }

        public override void Dispose()
        {
            NavigationForm.Configuration = this.keptConfiguration;
            ReportBuilder.Exporting = null;
            base.Dispose();
        }

        private static string N(int id)
        {
            return XmlConvert.EncodeLocalName(Strings.Get(id));
        }

        private static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double Radians(double degrees)
        {
            return degrees * Math.PI / 180d;
        }

        /// <summary>A control point of the parameter file: its flags, WGS 84 position and grid
        /// position (no height attribute when height is null).</summary>
        private static string PointElement(int index, bool active, bool visible, string name, double x, double y, double z, string target, double east, double north, double? height)
        {
            string yes = Strings.Get(16318);
            return "<" + N(15934) + index + " " + N(15945) + "=\"" + (active ? yes : "no") + "\" " + N(15954) + "=\"" + (visible ? yes : "no") + "\">"
                + "<" + N(8255) + " " + N(13839) + "=\"" + name + "\" " + N(15849) + "=\"" + Text(x) + "\" " + N(15856) + "=\"" + Text(y) + "\" " + N(15865) + "=\"" + Text(z) + "\"/>"
                + "<" + N(15730) + " " + N(13839) + "=\"" + target + "\" " + N(15878) + "=\"" + Text(east) + "\" " + N(15881) + "=\"" + Text(north) + "\""
                + (height.HasValue ? " " + N(15884) + "=\"" + Text(height.Value) + "\"" : "") + "/>"
                + "</" + N(15934) + index + ">";
        }

        private string ParameterFile(string points)
        {
            string file = Path.Combine(this.folder, "params.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<" + N(14304) + " " + N(15500) + "=\"" + Strings.Get(15587) + "\" " + N(15713) + "=\"" + Strings.Get(15778) + "egg.grd\" " + N(15791) + "=\"2.5\">"
                + "<" + N(15587) + " " + N(15887) + "=\"" + Strings.Get(16290).ToLower() + "\">" + points + "</" + N(15587) + ">"
                + "<" + N(16037) + " " + N(15849) + "=\"1\" " + N(15856) + "=\"2\" " + N(15865) + "=\"3\"/>"
                + "<" + N(16056) + " " + N(16091) + "=\"" + Strings.Get(16318) + "\" " + N(16112) + "=\"0.05\" " + N(16178) + "=\"0.1\"/>"
                + "</" + N(14304) + ">");
            return file;
        }

        [Fact]
        public void AParameterFileGivesItsKindItsControlPointsAndItsChecks()
        {
            ReportExporter parameters = new ReportExporter();
            Measurement test, clip;
            string file = this.ParameterFile(PointElement(0, true, true, "P1", 0.3, 0.8, 310.5, "T1", 1000.25, 2000.5, 300.25)
                + PointElement(1, true, false, "P2", 0.31, 0.81, 320, "T2", 1100, 2100, 301));

            Assert.True(parameters.LoadParameters(file, false, out test, out clip));

            Assert.Equal(CommandKind.Reverse, parameters.Mode);
            Assert.Equal(SurveyMethod.Player, parameters.Header);
            Assert.Equal("egg.grd", parameters.Path);
            Assert.Equal(2.5, parameters.Volume);
            Assert.True(parameters.Channel.ShowLabels);
            Assert.Equal(2, parameters.Channel.RowCount);
            Observation second = parameters.Channel.Rows[1];
            Assert.Equal(new object[] { "P2", 0.31, 0.81, 320d, "T2", 1100d, 2100d, 301d, true, false },
                new object[] { second.PointName, second.Position.X, second.Position.Y, second.Position.Z, second.TargetName, second.Target.X, second.Target.Y, second.Target.Z.Value, second.Active, second.Visible });
            Assert.True(second.Target.Z.IsSet);
            Assert.Equal(new[] { 1d, 2d, 3d }, new[] { parameters.Tempo.X, parameters.Tempo.Y, parameters.Tempo.Z });
            Assert.True(test.Enabled);
            Assert.Equal(0.05, test.Value);
            Assert.False(clip.Enabled);
            Assert.Equal(0.1, clip.Value);
            Assert.Equal(1, parameters.LoadCount);

            // A point without its grid height fails the file; the points after it are not read,
            // and the failure is counted once more.
            ReportExporter broken = new ReportExporter();
            file = this.ParameterFile(PointElement(0, true, true, "P1", 0.3, 0.8, 310.5, "T1", 1000.25, 2000.5, null)
                + PointElement(1, true, false, "P2", 0.31, 0.81, 320, "T2", 1100, 2100, 301));
            Assert.False(broken.LoadParameters(file, true, out test, out clip));
            Assert.Equal(1, broken.Channel.RowCount);
            Assert.Equal(2, broken.LoadCount);
            // A missing file leaves everything as it was.
            Assert.True(broken.LoadParameters(Path.Combine(this.folder, "none.xml"), true, out test, out clip));
            Assert.Equal(2, broken.LoadCount);
        }

        /// <summary>A control point as the packet keeps it: the flags, names, WGS 84 position and
        /// grid position.</summary>
        private static void WriteRow(IPathStream stream, Observation row)
        {
            stream.WriteBoolean(row.Active);
            stream.WriteBoolean(row.Visible);
            stream.WriteString(row.PointName);
            stream.WriteString(row.TargetName);
            stream.WriteBounds(row.Position);
            stream.WritePoint(row.Target);
        }

        /// <summary>Writes the packet of parameters (the newest version) as a drawing record
        /// and reads it back with ReadPacket.</summary>
        private ReportExporter ReadBack(ReportExporter written)
        {
            string drawing = Path.Combine(this.folder, Guid.NewGuid().ToString("N") + ".lseld");
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(drawing, true));
            stream.CreateRecord(120, 8, 0u);
            stream.WriteInt16((short)written.Mode);
            stream.WriteInt16((short)written.Header);
            WriteRow(stream, written.Envelope.Segment);
            stream.WriteBoolean(false);
            stream.WriteInt16((short)written.Channel.RowCount);
            for (int i = 0; i < 10; i++)
            {
                WriteRow(stream, written.Channel.Rows[i]);
            }
            ProjectionDefinition pattern = written.Pattern;
            stream.WriteString(pattern.Name);
            stream.WriteString(pattern.Comment);
            stream.WriteString(pattern.Settings.Name);
            foreach (double value in new[] { pattern.Settings.Width, pattern.Settings.Length, pattern.Settings.Depth, pattern.Settings.Spacing, pattern.Settings.Angle, pattern.Settings.Height, pattern.Settings.Offset })
            {
                stream.WriteDouble(value);
            }
            stream.WriteString(pattern.Limits.Name);
            stream.WriteDouble(pattern.Limits.Minimum);
            stream.WriteDouble(pattern.Limits.Maximum);
            foreach (double value in pattern.Values)
            {
                stream.WriteDouble(value);
            }
            stream.WriteString(written.Path);
            foreach (ControlPointSet series in new[] { written.FirstVoice, written.SecondVoice })
            {
                stream.WriteInt16(2);
                WriteRow(stream, series.Rows[0]);
                WriteRow(stream, series.Rows[1]);
            }
            stream.WriteInt16((short)pattern.Settings.Option);
            stream.WriteDouble(pattern.Settings.ShiftX);
            stream.WriteDouble(pattern.Settings.ShiftY);
            stream.WriteDouble(pattern.Settings.ShiftZ);
            stream.WriteDouble(written.Volume);
            for (int i = 10; i < 20; i++)
            {
                WriteRow(stream, written.Channel.Rows[i]);
            }
            stream.WriteBounds(written.Tempo);
            stream.WriteBoolean(written.Channel.IsEnabled);
            stream.CommitRecord();
            stream.Close();

            ReportExporter read = new ReportExporter();
            Assert.True(stream.Open(drawing, false));
            Assert.True(stream.ReadFirst());
            read.ReadPacket(stream);
            stream.Close();
            return read;
        }

        /// <summary>A transverse Mercator pattern (central meridian 15°, scale 0.9999, false
        /// easting 500 km) on the ellipsoid given.</summary>
        private static void DefinePattern(ReportExporter parameters, double semiMajorAxis, double inverseFlattening)
        {
            parameters.Pattern.Name = "Site grid";
            parameters.Pattern.Comment = Strings.Get(8250);
            parameters.Pattern.Settings.Name = "Local datum";
            parameters.Pattern.Limits.Name = "Local ellipsoid";
            parameters.Pattern.Limits.Minimum = semiMajorAxis;
            parameters.Pattern.Limits.Maximum = inverseFlattening;
            parameters.Pattern.Values[0] = Radians(15);
            parameters.Pattern.Values[2] = 500000;
            parameters.Pattern.Values[4] = 0.9999;
        }

        private static Observation AddPoint(ReportExporter parameters, string name, double latitude, double longitude, double height)
        {
            Observation point = parameters.Channel.AddObservation();
            point.PointName = name;
            point.TargetName = "G" + name;
            point.Active = true;
            point.Visible = true;
            point.Position.Latitude = Radians(latitude);
            point.Position.Longitude = Radians(longitude);
            point.Position.Altitude = height;
            return point;
        }

        [Fact]
        public void APacketsControlPointsAreFittedWithTheDatumShiftThatTakesThemOntoTheGrid()
        {
            // The grid positions are made from the WGS 84 positions by a known datum shift onto
            // the Bessel ellipsoid and the pattern's projection.
            ReportExporter written = new ReportExporter { Mode = CommandKind.Reverse };
            DefinePattern(written, Bessel, BesselFlattening);
            written.Pattern.Apply();
            written.Channel.IsEnabled = true;
            GpsToolsNET.CustomDatum datum = new GpsToolsNET.CustomDatum { DeltaX = -570.8, DeltaY = -85.7, DeltaZ = -462.8, RotX = 4.998, RotY = 1.587, RotZ = 5.261, ScaleFactor = 3.56e-6 };
            HelmertTransform shift = new HelmertTransform();
            shift.LoadDatum(datum);
            double[,] places = { { 49.50, 15.40, 410 }, { 49.53, 15.47, 520 }, { 49.47, 15.51, 380 }, { 49.55, 15.38, 450 } };
            for (int i = 0; i < 4; i++)
            {
                Observation point = AddPoint(written, "P" + (i + 1), places[i, 0], places[i, 1], places[i, 2]);
                double latitude, longitude, height;
                GeodeticMath.CartesianToGeodetic(shift.ApplyForward(GeodeticMath.GeodeticToCartesian(point.Position)), Bessel, BesselFlattening, out latitude, out longitude, out height);
                Assert.True(written.Pattern.TryForward(latitude, longitude, out point.Target.X, out point.Target.Y));
                point.Target.Z = new Measurement(height, true);
            }

            ReportExporter read = this.ReadBack(written);

            Assert.Equal(CommandKind.Reverse, read.Mode);
            Assert.Equal(4, read.Channel.RowCount);
            Assert.Equal("P4", read.Channel.Rows[3].PointName);
            Assert.True(read.Pattern.IsLoaded);
            Assert.True(read.Channel.IsClosed);
            for (int i = 0; i < 4; i++)
            {
                Observation point = written.Channel.Rows[i];
                double east, north, height;
                Assert.True(read.Channel.TryProject(point.Position.Longitude, point.Position.Latitude, point.Position.Height, out east, out north, out height));
                Assert.Equal(point.Target.X, east, 3);
                Assert.Equal(point.Target.Y, north, 3);
                Assert.Equal(point.Target.Z.Value, height, 3);
            }
            double dx, dy, dz, rx, ry, rz, scale, unused, unused2;
            Assert.True(read.Channel.TryGetSummary(out dx, out dy, out dz, out rx, out ry, out rz, out scale, out unused, out unused2));
            Assert.Equal(new[] { -570.8, -85.7, -462.8 }, new[] { Math.Round(dx, 2), Math.Round(dy, 2), Math.Round(dz, 2) });
            Assert.Equal(4.998, rx * 648000 / Math.PI, 3);
            Assert.Equal(1 - 3.56e-6, scale, 9);
            Assert.Equal(scale, read.Channel.Gain, 12);
            Assert.Equal("Local datum", read.Channel.GetDatumName());
        }

        [Fact]
        public void TheReportOfAPlaneFitHoldsThePointsTheirOffsetsAndTheFitsParameters()
        {
            // Grid positions: the projected ones turned by 0.01 rad, scaled by 1.0002 and moved
            // (1000, -3000); grid heights: 2 m above WGS 84, rising 0.001 per metre east.
            ReportExporter written = new ReportExporter { Mode = CommandKind.Reverse };
            DefinePattern(written, GeodeticMath.Wgs84SemiMajorAxis, GeodeticMath.Wgs84InverseFlattening);
            written.Pattern.Apply();
            written.Channel.IsEnabled = false;
            double a = 1.0002 * Math.Cos(0.01), b = 1.0002 * Math.Sin(0.01);
            double[,] places = { { 49.50, 15.40, 410 }, { 49.53, 15.47, 520 }, { 49.47, 15.51, 380 } };
            double[] east = new double[3], north = new double[3];
            for (int i = 0; i < 3; i++)
            {
                Observation point = AddPoint(written, "P" + (i + 1), places[i, 0], places[i, 1], places[i, 2]);
                Assert.True(written.Pattern.TryForward(point.Position.Latitude, point.Position.Longitude, out east[i], out north[i]));
                point.Target.X = a * east[i] - b * north[i] + 1000;
                point.Target.Y = b * east[i] + a * north[i] - 3000;
            }
            for (int i = 0; i < 3; i++)
            {
                written.Channel.Rows[i].Target.Z = new Measurement(places[i, 2] + 2 + 0.001 * (east[i] - east.Average()), true);
            }
            ReportExporter read = this.ReadBack(written);
            List<string[]> rows = null;
            ReportBuilder.Exporting = builder => rows = ChartReportWriterTests.Rows(builder);

            read.ExportReport(this.importer, Path.Combine(this.folder, "report.txt"), ExportTarget.Data);

            Assert.False(read.Channel.IsClosed);
            DocumentModel profile = this.importer.Items2;
            string[] labels = ResourceStrings.GetStrings(194);
            // Each point: its positions, then its cartesian one beside its grid one, then the
            // offsets of the fitted position from its grid one.
            Observation first = written.Channel.Rows[0];
            int at = rows.FindIndex(r => r.Length > 0 && r[0] == "P1");
            Assert.Equal(new[] { "P1", labels[29], profile.FormatCoordinate(first.Position.Longitude, true), profile.FormatCoordinate(first.Position.Latitude, false), profile.FormatElevation(410) }, rows[at].Take(5));
            Assert.Equal(profile.FormatLength(first.Target.Y), rows[at + 1][5]);
            Assert.Equal(profile.FormatLength(0), rows[at + 2][5].TrimStart('-'));
            Assert.Equal(profile.FormatElevation(0), rows[at + 2][7].TrimStart('-'));
            // The fit: its shifts and turn, and the height plane's slopes.
            Assert.Contains(rows, r => r.SequenceEqual(new[] { labels[40], global::App.Geometry.FormatDistance(1000, profile.Units.LinearUnit, 6, true) }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { labels[43], global::App.Geometry.FormatAngle(0.01, profile.Units.AngleUnit, profile.Units.AngleFormat, 9, true, true) }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { profile.Projection.EastingLabel + Strings.Get(1439), profile.FormatLength(0.001) }));
            Assert.Contains(rows, r => r.SequenceEqual(new[] { profile.Projection.NorthingLabel + Strings.Get(1439), profile.FormatLength(0) }));
            Assert.Equal(1 / 1.0002, 1 / read.Channel.Gain, 12);
        }

        [Fact]
        public void OnePointScalesTheGridByTheProjectionsScaleThereOnlyWithANamedPattern()
        {
            ReportExporter written = new ReportExporter { Mode = CommandKind.Backward };
            DefinePattern(written, Bessel, BesselFlattening);
            written.Envelope.Segment.PointName = "P1";
            written.Envelope.Segment.Position.Latitude = 0;
            Assert.Equal(0.9999, this.ReadBack(written).Envelope.Scale, 12);

            written.Pattern.Name = "";
            ReportExporter unnamed = this.ReadBack(written);
            Assert.True(unnamed.Envelope.IsApplied);
            Assert.Equal(1d, unnamed.Envelope.Scale);
        }

        [Fact]
        public void APointOnABranchGivesItsGridAndGeographicPositionAndTheNextPoint()
        {
            this.importer.Chat.IsProjectionSet = true;
            this.importer.Chat.CentralMeridian = 19;
            this.importer.Chat.FalseEasting = 500000;
            NavigationForm.Configuration = this.importer;
            ListRecord branch = new ListRecord { Name = "B1", Completed = true };
            branch.Points.Add(new PathSegment { Center = new Point2D(500100, 5260000, 0, false) });
            branch.Points.Add(new PathSegment { Center = new Point2D(500130, 5260040, 0, false) });
            this.importer.Project.Records.Add(branch);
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
