using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The drawing file: each kind of record written, the file closed and opened
    /// again, then read back into a new object that must hold the same values.</summary>
    public class DrawingFileTests : FolderTest
    {
        public DrawingFileTests()
            : base("A09-")
        {
        }

        private string NewFile()
        {
            return Path.Combine(this.folder, Guid.NewGuid().ToString("N") + ".lseld");
        }

        /// <summary>The public fields (and simple readable properties) of a record, nested
        /// values and lists included, as text.</summary>
        internal static string Dump(object value)
        {
            StringBuilder text = new StringBuilder();
            Dump(value, text, 0);
            return text.ToString();
        }

        private static void Dump(object value, StringBuilder text, int depth)
        {
            if (value == null && depth > 0)
            {
                // A file keeps no difference between no text and an empty one.
                text.Append(';');
                return;
            }
            if (value == null || depth > 4)
            {
                text.Append("null;");
                return;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is DateTime || value is decimal)
            {
                text.Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append(';');
                return;
            }
            if (value is Pen)
            {
                text.Append(((Pen)value).Color.ToArgb()).Append(';');
                return;
            }
            if (value is IEnumerable)
            {
                text.Append('[');
                foreach (object item in (IEnumerable)value)
                {
                    Dump(item, text, depth + 1);
                }
                text.Append(']');
                return;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Where a record stands in the file is not a value it holds.
                if (field.Name == "Timestamp" || field.Name == "RecordId")
                {
                    continue;
                }
                text.Append(field.Name).Append('=');
                Dump(field.GetValue(value), text, depth + 1);
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type kind = property.PropertyType;
                if (property.Name != "Timestamp" && property.Name != "RecordId" && property.Name != "Address" && property.GetIndexParameters().Length == 0 && property.CanRead && !kind.IsByRef && (kind.IsPrimitive || kind.IsEnum || kind == typeof(string)))
                {
                    text.Append(property.Name).Append('=');
                    Dump(property.GetValue(value, null), text, depth + 1);
                }
            }
        }

        /// <summary>Writes the record with save, reopens the file and reads the one record
        /// with load; checks its type and gives the object read.</summary>
        private T RoundTrip<T>(Action<IPathStream> save, short type, Func<IPathStream, T> load)
        {
            string path = this.NewFile();
            IPathStream output = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(output.Open(path, true));
            save(output);
            output.Close();

            IPathStream input = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(input.Open(path, false));
            Assert.True(input.ReadFirst());
            Assert.Equal(type, input.RecordType);
            T read = load(input);
            Assert.True(input.ReadNext());
            Assert.True(input.AtEnd());
            input.Close();
            return read;
        }

        private void AssertRoundTrip<T>(T record, Action<T, IPathStream> save, short type, Func<IPathStream, T> load)
        {
            T read = this.RoundTrip(stream => save(record, stream), type, load);
            Assert.Equal(Dump(record), Dump(read));
        }

        private static Point2D At(double x, double y, double z)
        {
            return new Point2D(x, y, z, true);
        }

        [Fact]
        public void EntriesObservationsTraversesAndLinesReadBackEqual()
        {
            EntryEventArgs entry = new EntryEventArgs { Name = "P17", Code = "TREE", Description = "oak", Comment = "c", Remark = "r", Position = At(1000.25, 2000.5, 312.125), Orientation = new Measurement(-2.5, true), Layer = 4, Number = 17, Filter = FilterKind.Measured, Style = 3, Phase = 2, GroupId = 9, DatasetId = 5, HasPosition = true, IsReference = true };
            entry.GeoPosition.Latitude = 0.8;
            entry.GeoPosition.Longitude = 0.3;
            entry.GeoPosition.Height = 300.5;
            this.AssertRoundTrip(entry, (r, s) => r.Save(s), 300, s => { EntryEventArgs e = new EntryEventArgs(); e.Load(s, s.Offset, s.Version); return e; });
            Assert.NotEqual(0u, entry.Id);

            PageRecord observation = new PageRecord { Name = "S1", Number = 4, Remark = "x", Note = "n", Latitude = 0.81, Longitude = 0.31, Height = new Measurement(12.5, true), HorizontalAngle = 1.25, ZenithAngle = 1.5, SlopeDistance = new Measurement(45.678, true), Error1 = 0.01, Error6 = 0.06, State = StateKind.Measured, Status = JobState.Kinematic, Fix = FixState.Fixed, SatelliteCount = 11, Pdop = 1.7, CorrectionAge = 2.5, IsDeleted = true };
            this.AssertRoundTrip(observation, (r, s) => r.Save(s), 306, s => { PageRecord p = new PageRecord(); p.Load(s, s.Offset, s.Version); return p; });

            PassRecord traverse = new PassRecord { Name = "T1", StationName = "S1", Index = 3, Length = 512.25, Unit = RangeUnit.Foot, Bearing = 0.5, AngleClosure = new Measurement(0.0001, true) };
            traverse.Entries.AddRange(new uint[] { 4, 8, 15 });
            this.AssertRoundTrip(traverse, (r, s) => r.Save(s), 312, s => { PassRecord p = new PassRecord(); p.Load(s, s.Offset, s.Version); return p; });

            // A line keeps its vertices inline; an arc vertex carries its radius.
            ListRecord line = new ListRecord { Name = "Fence", Note = "n", Layer = 2, IsClosed = true };
            line.Add(new PathSegment { Center = At(0, 0, 1), Flags = 1 });
            line.Enqueue(new PathSegment { Center = At(10, 0, 2), Radius = -25.5 });
            this.AssertRoundTrip(line, (r, s) => r.Write(s), 301, s => { ListRecord l = new ListRecord(); l.Load(s, s.Offset, s.Version); return l; });
        }

        [Fact]
        public void DrawnObjectsReadBackEqual()
        {
            FolderNode fix = new FolderNode { Name = "G1", Code = "c", Number = "12", Mode = FixMode.RtkFixed, Flags = ChannelFlags.Antenna | ChannelFlags.Base, StartTime = new DateTime(2020, 5, 1, 10, 0, 0), Duration = 30, Epochs = 30, Hdop = 0.8, CovarianceXZ = -0.25, ReceiverOffset = 0.1f, Orientation = new Measurement(0.7, true), Antenna = new AntennaSetup { Height = 1.8, Offset = 0.1, Slant = new Measurement(1.9, true) }, IsFlagged = true, LineWidth = 2.5f, Style = ItemListView.CreateStyle(Color.FromArgb(255, 10, 20, 30), true) };
            fix.Position.Latitude = 0.9;
            this.AssertRoundTrip(fix, (r, s) => r.Save(s), 302, s => { FolderNode f = new FolderNode(); f.Load(s, s.Offset, s.Version); return f; });

            // ColorFrameUpdater reads the header without the caption.
            FolderNode ellipse = new FolderNode { Name = "E", LineWidth = 1.5f, Style = ItemListView.CreateStyle(Color.Red, true) };
            this.AssertRoundTrip(ellipse, (r, s) => r.Save(s), 302, s => { ColorFrameUpdater f = new ColorFrameUpdater(); f.Load(s, s.Offset, s.Version); return (FolderNode)f; });

            // A style packet (the older reader) keeps the header, values and offsets.
            StylePacket packet = this.RoundTrip(s => new IndexedRecordWriter { LineWidth = 3f, Style = ItemListView.CreateStyle(Color.Blue, true) }.Save(s), 600, s => { StylePacket p = new StylePacket(true); p.ReadExtended(s, s.Offset); return p; });
            Assert.Equal(3f, packet.LineWidth);
            Assert.Equal(ItemListView.CreateStyle(Color.Blue, true), packet.Style);

            ImageHandle section = new ImageHandle(7) { Station = 120.5, OnAlignment = true, Offset = -2.25, Point = new Point2D2(5, 6), Label = "km 0.12" };
            this.AssertRoundTrip(section, (r, s) => r.Write(s), 414, s => { ImageHandle h = new ImageHandle(0); h.Load(s, s.Offset, s.Size); return h; });
            Track sideLine = new Track(7, section.Id) { Name = "ground" };
            this.AssertRoundTrip(sideLine, (r, s) => r.Write(s), 415, s => { Track t = new Track(0, 0); t.Load(s, s.Offset, s.Size); return t; });
            Marker point = new Marker(7, sideLine.Id) { X2 = -3.5f, Y2 = 101.25f, Label2 = "EDGE" };
            this.AssertRoundTrip(point, (r, s) => r.Write(s), 416, s => { Marker m = new Marker(0, 0); m.Load(s, s.Offset, s.Size); return m; });

            PointEntry vertex = new PointEntry { Layer = 3, Index = 2, FirstId = 4, SecondId = 5, ThirdId = 6, Center = At(1, 2, 3), Radius = 7.5 };
            this.AssertRoundTrip(vertex, (r, s) => r.Write(s), 601, s => { PointEntry p = new PointEntry(false); p.Load(s, s.Offset, s.Version); return p; });
            FileNode numbered = new FileNode { Number = "A-12" };
            this.AssertRoundTrip(numbered, (r, s) => r.Save(s), 303, s => { FileNode f = new FileNode(); f.Load(s, s.Offset); return f; });
        }

        [Fact]
        public void LayersAndSettingsReadBackEqual()
        {
            Project project = new Project(null, "Site") { Id = 42, DefaultLayer = 3, ActiveLayer = 4 };
            this.AssertRoundTrip(project, (r, s) => r.Save(s), 105, s => { Project p = new Project(null, ""); p.Load(s, s.Offset, s.Version); return p; });

            // A referenced file's record holds its flags and texts only; read and written again
            // it gives the same file, its key resolved beside the drawing.
            ReferencedAsset asset = new ReferencedAsset(null, "", false, "", 3, true, true, "m") { Dirty = true };
            string first = this.NewFile();
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            stream.Open(first, true);
            asset.Save(stream);
            stream.Close();
            stream.Open(first, false);
            stream.ReadFirst();
            ReferencedAsset assetRead = new ReferencedAsset(null, "", false, "", 0, false, false, "");
            assetRead.Load(stream, stream.Offset, stream.Version);
            stream.Close();
            Assert.True(assetRead.Dirty);
            Assert.Equal(this.folder, assetRead.Key);
            string second = this.NewFile();
            stream.Open(second, true);
            assetRead.Save(stream);
            stream.Close();
            Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));

            SaveRecord view = new SaveRecord { Slot = 3, Mode = Emphasis.Strong, Scale = 4f, Speed = 2f, Flags = StatusFlags.ShowGrid | StatusFlags.ShowTrack, Weight = 0.75f, Revision = 5 };
            view.Bounds.MaxX = 99;
            this.AssertRoundTrip(view, (r, s) => r.Save(s), 102, s => { SaveRecord v = new ClampedSaveRecord(); v.Load(s, s.Offset, s.Version); return v; });

            // The symbol record: DocumentModel writes what StateReader reads (version 16).
            StateReader symbol = new StateReader();
            symbol.Options.Exponent = ExponentKind.Positive;
            symbol.Limits.Limit8 = 8;
            symbol.Limits.CombineMode = 3;
            symbol.General.Code = "K";
            symbol.Style.Patterns[0] = "p";
            symbol.Style.TailSymbol = "t";
            symbol.Status.Flag7 = true;
            symbol.Options.RouteFlags = (RouteFlags)1;
            StateReader symbolRead = this.RoundTrip(s => symbol.Save(s), 103, s => { StateReader r = new StateReader(); r.Deserialize(s, s.Offset, s.Version); return r; });
            foreach (object[] pair in new[] { new object[] { symbol.Options, symbolRead.Options }, new object[] { symbol.Limits, symbolRead.Limits }, new object[] { symbol.General, symbolRead.General }, new object[] { symbol.Style, symbolRead.Style }, new object[] { symbol.Status, symbolRead.Status } })
            {
                Assert.Equal(Dump(pair[0]), Dump(pair[1]));
            }

            FirstStage source = new FirstStage { FileName = "other.lseld", Name = "n", Minimum = -1, Maximum = 2 };
            this.AssertRoundTrip(source, (r, s) => r.Save(s), 109, s => { FirstStage f = new FirstStage(); f.Load(s, s.Offset, s.Version); return f; });
            FrameDecoder station = new FrameDecoder { Origin = At(1, 2, 3), InstrumentHeight = 1.55f, Orientation = 0.25, StationName = "ST", Weather = "sun", IsActive = true };
            this.AssertRoundTrip(station, (r, s) => r.Save(s), 110, s => { FrameDecoder f = new FrameDecoder(); f.Deserialize(s, s.Offset, s.Version); return f; });
            Guild geoid = new Guild { Offset = 44.5f };
            this.AssertRoundTrip(geoid, (r, s) => r.Save(s), 113, s => { Guild g = new Guild(); g.Load(s, s.Offset, s.Version); return g; });
        }

        [Fact]
        public void RecordsKeptByTheirPositionAreWrittenAgainInPlace()
        {
            string path = this.NewFile();
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(path, true));
            EntryEventArgs first = new EntryEventArgs { Name = "A" };
            EntryEventArgs second = new EntryEventArgs { Name = "B" };
            first.Save(stream);
            second.Save(stream);
            first.Name = "A, longer than it was";
            first.Save(stream);
            stream.Close();

            Assert.True(stream.Open(path, false));
            Assert.True(stream.ReadFirst());
            EntryEventArgs read = new EntryEventArgs();
            read.Load(stream, stream.Offset, stream.Version);
            Assert.Equal("A, longer than it was", read.Name);
            Assert.Equal(first.Id, read.Id);
            Assert.True(stream.ReadNext());
            read.Load(stream, stream.Offset, stream.Version);
            Assert.Equal("B", read.Name);
            Assert.True(stream.ReadNext());
            Assert.True(stream.AtEnd());
            stream.Close();

            // Ids go on from the file's counter.
            Assert.True(stream.Open(path, true));
            EntryEventArgs third = new EntryEventArgs { Name = "C" };
            third.Save(stream);
            Assert.Equal(3u, third.Id);
            stream.Close();
        }

        [Fact]
        public void AVerticalCurveGivenByItsLengthEndsOnTheCircleTouchingBothGrades()
        {
            // Grades 0 and 1 over a run of 10: runs of 5.86 and 4.14 along them make equal tangents.
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(this.NewFile(), true));
            CurvedTrackSegment curve = new CurvedTrackSegment(0) { StartAngle = 0, EndAngle = 1, Length = 10 };
            curve.WriteSegment(stream);
            stream.Close();
            Assert.Equal(10 - 10 / (1 + Math.Sqrt(0.5)), curve.End.Y, 9);
            Assert.Equal(curve.Radius, global::App.Geometry.CenterDistance(curve.Center.X, curve.Center.Y, curve.End.X, curve.End.Y), 9);
        }

        [Fact]
        public void ARecordCutShortCannotBeReadPastNorSteppedOver()
        {
            string path = this.NewFile();
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(path, true));
            new EntryEventArgs { Name = "whole" }.Save(stream);
            new EntryEventArgs { Name = "cut" }.Save(stream);
            stream.Close();
            byte[] bytes = File.ReadAllBytes(path);
            File.WriteAllBytes(path, bytes.Take(bytes.Length - 10).ToArray());

            Assert.True(stream.Open(path, false));
            Assert.True(stream.ReadFirst());
            Assert.True(stream.ReadNext());
            Assert.Equal(300, stream.RecordType);
            EntryEventArgs cut = new EntryEventArgs();
            Assert.Throws<EndOfStreamException>(() => cut.Load(stream, stream.Offset, stream.Version));
            Assert.False(stream.ReadNext());
            stream.Close();

            File.WriteAllText(path, "not a drawing");
            Assert.False(stream.Open(path, false));
            Assert.False(stream.Open(Path.Combine(this.folder, "none.lseld"), false));
        }

        /// <summary>Each record of the file: its type and its bytes.</summary>
        private static System.Collections.Generic.List<Tuple<short, string>> Records(string path)
        {
            System.Collections.Generic.List<Tuple<short, string>> records = new System.Collections.Generic.List<Tuple<short, string>>();
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(path, false));
            stream.ReadFirst();
            while (!stream.AtEnd())
            {
                records.Add(Tuple.Create(stream.RecordType, Convert.ToBase64String(stream.ReadToEnd())));
                Assert.True(stream.ReadNext());
            }
            stream.Close();
            return records;
        }

        /// <summary>A drawing with a record of every kind the repair copies.</summary>
        private string DrawingOfEveryKind(DataImporter importer)
        {
            string path = Path.Combine(this.folder, "site.lseld");
            IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
            Assert.True(stream.Open(path, true));
            new BorderWidthRecord().Save(stream);
            new RowItem().Save(stream);
            new SaveRecord { Slot = 2 }.Save(stream);
            new StateReader().Save(stream);
            new Aggregator(importer, "agg").Save(stream);
            new Project(importer, "prj") { Id = 7 }.Save(stream);
            importer.Chat.Save(stream);
            importer.Clock.Save(stream);
            new FirstStage { FileName = "f" }.Save(stream);
            new FrameDecoder { StationName = "S" }.Save(stream);
            new AltRecordWriter(importer, "alt").Save(stream);
            new Guild { Offset = 1 }.Save(stream);
            new ReferencedAsset(importer, "", true, "", 2, true, false, "m").Save(stream);
            new IndexedRecordWriter { LineWidth = 2 }.Save(stream);
            new PointEntry { Radius = 3 }.Save(stream);
            new CircleEntry().Save(stream);
            new NameRecord().Save(stream);
            new Record04().Save(stream);
            new LineStartRecord(true).Save(stream);
            new ChainRecord { Name = "P1", Orientation = new Measurement(1, true) }.Save(stream);
            ListRecord line = new ListRecord { Name = "L" };
            line.Add(new PathSegment { Center = At(1, 1, 1), Radius = 4 });
            line.Save(stream);
            new FolderNode { Name = "G" }.Save(stream);
            new FileNode { Number = "3" }.Save(stream);
            new LinkNode { Number = "4" }.Save(stream);
            new Record07().Save(stream);
            new PageRecord { Name = "O" }.Save(stream);
            new Record15().Save(stream);
            new Record16().Save(stream);
            new PassRecord { Name = "T" }.Save(stream);
            new MarketSnapshot { Channel = 2 }.Save(stream, 0u);
            new ProjectRecord().Save(stream);
            PendingAction alignment = new PendingAction(importer, "A");
            alignment.Write(stream);
            uint owner = alignment.Id2;
            new CircularMotionState(owner) { Length = 10 }.Save(stream);
            new PrimaryRecordBase(owner) { Length = 5, Radius = 20 }.Save(stream);
            new AmountRecord(owner) { Length = 5, EndRadius = 20 }.Save(stream);
            new StraightTrackSegment(owner) { Length = 10 }.WriteSegment(stream);
            // A vertical curve's length follows from its radius and grades: the first write
            // works it out, the second writes it.
            CurvedTrackSegment curve = new CurvedTrackSegment(owner) { Radius = 100, StartAngle = -0.05, EndAngle = 0.05 };
            curve.WriteSegment(stream);
            curve.WriteSegment(stream);
            new ShiftedSegment(owner) { Length = 10, EndAngle = 0.02 }.WriteSegment(stream);
            ImageHandle section = new ImageHandle(owner) { Station = 5 };
            section.Write(stream);
            Track sideLine = new Track(owner, section.ParentId);
            sideLine.Write(stream);
            new Marker(owner, sideLine.ParentId) { X2 = 1 }.Write(stream);
            new Record27(owner).Save(stream);
            new SampleRecord(owner) { Label = "s" }.Flush(stream);
            new Link(owner) { TargetId = owner }.Write(stream);
            stream.Close();
            return path;
        }

        [Fact]
        public void RepairOfAGoodDrawingKeepsEveryRecordAndDropsTheBackup()
        {
            DataImporter importer = new DataImporter(this.folder);
            string path = this.DrawingOfEveryKind(importer);
            System.Collections.Generic.List<Tuple<short, string>> before = Records(path);

            Assert.True(new DatabaseRepairer(importer, path).Repair());

            System.Collections.Generic.List<Tuple<short, string>> after = Records(path);
            Assert.Equal(before.Select(r => r.Item1), after.Select(r => r.Item1));
            // The snapshot (320) takes a new creation time; every other record is copied as it was.
            Assert.Equal(before.Where(r => r.Item1 != 320), after.Where(r => r.Item1 != 320));
            Assert.Equal(new[] { path }, Directory.GetFiles(this.folder, "*.lseld"));
        }

        [Fact]
        public void RepairOfADamagedDrawingPutsTheOriginalBack()
        {
            DataImporter importer = new DataImporter(this.folder);
            string path = this.DrawingOfEveryKind(importer);
            byte[] bytes = File.ReadAllBytes(path);
            byte[] damaged = bytes.Take(bytes.Length - 3).ToArray();
            File.WriteAllBytes(path, damaged);

            Assert.False(new DatabaseRepairer(importer, path).Repair());

            Assert.Equal(damaged, File.ReadAllBytes(path));
            string backup = Directory.GetFiles(this.folder, "BCKP TEMP *_site.lseld").Single();
            Assert.Equal(damaged, File.ReadAllBytes(backup));

            // A copy whose file header is cut short can't be opened: nothing is repaired.
            File.WriteAllBytes(path, bytes.Take(10).ToArray());
            Assert.False(new DatabaseRepairer(importer, path).Repair());
        }

        [Fact]
        public void APointStoredInOneRunIsThereInTheNext()
        {
            string drawing = Path.Combine(this.folder, "job.lseld");
            DataImporter first = new DataImporter(this.folder);
            Assert.True(first.OpenDrawing(drawing));
            first.Project.Entries.Insert(0, new EntryEventArgs { Name = "P1", Position = At(10, 20, 30), IsModified = true });
            first.FirstStage.FileName = "source.lseld";
            first.SaveDrawing();

            DataImporter next = new DataImporter(this.folder);
            Assert.True(next.OpenDrawing(drawing));
            EntryEventArgs point;
            Assert.True(next.Project.TryFind("P1", false, true, out point));
            Assert.Equal(30, point.Position.Z.Value);
            Assert.Equal("source.lseld", next.FirstStage.FileName);
            // Written again in place: the next run still holds one point.
            point.Name = "P1a";
            point.IsModified = true;
            next.SaveDrawing();
            Assert.Equal(1, Records(drawing).Count(r => r.Item1 == 300));
        }
    }
}
