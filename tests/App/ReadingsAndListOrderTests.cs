using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App;
using GnssReceiver;
using Xunit;

namespace Tests.App
{
    /// <summary>The station's stable reading (StableReadingCollector through its progress
    /// window) and the order of the drawing's points in a list (ItemComparer).</summary>
    public class ReadingsAndListOrderTests : FolderTest
    {
        private readonly DataImporter importer;

        public ReadingsAndListOrderTests()
            : base("A23-")
        {
            this.importer = new DataImporter(this.folder);
        }

        [Fact]
        public void TheReadingsAreCommittedOnceTwoAgree()
        {
            ReceiverSettings device = new ReceiverSettings { Latitude = 47.5, Longitude = 19.05, Height = 120d, Spread = 0.05, Interval = 20, Seed = 3 };
            AppContext2 session = new AppContext2(this.importer, new Receiver(device));
            this.importer.Channel.StationName = "S1";
            this.importer.Project.Measurements.Add(new PageRecord { Name = "old" });
            session.Open(true, true);
            try
            {
                new StableReadingCollector(session, this.importer).Start();
            }
            finally
            {
                session.Shutdown();
            }

            // The receiver stands still, so the second reading agrees with the first: the first
            // is committed (the agreeing one is not), ahead of what the project held.
            Assert.Equal(1, session.GetMode());
            Assert.Equal(2, this.importer.Project.Measurements.Count);
            PageRecord reading = (PageRecord)this.importer.Project.Measurements[0];
            Assert.InRange(reading.Value, 47.5 - 1e-5, 47.5 + 1e-5);
            Assert.Equal("S1", reading.StationName);
            Assert.False(reading.Height.IsSet);
        }

        /// <summary>A session whose reads give the latitudes listed in turn; NaN is a read that
        /// gets nothing.</summary>
        private sealed class ScriptedSession : AppContext2
        {
            private readonly ReceiverSettings device;
            private readonly Queue<double> latitudes;

            public ScriptedSession(DataImporter importer, ReceiverSettings device, params double[] latitudes)
                : base(importer, new Receiver(device))
            {
                this.device = device;
                this.latitudes = new Queue<double>(latitudes);
            }

            public override bool TryRead(bool wait)
            {
                double latitude = this.latitudes.Dequeue(), longitude;
                Measurement height;
                bool reads = !double.IsNaN(latitude);
                this.SetActive(reads);
                if (reads)
                    this.device.Latitude = latitude;
                // Lets an epoch begun before the change pass, then drops what was taken so far.
                Thread.Sleep(50);
                this.TryGetReading(false, out latitude, out longitude, out height);
                return base.TryRead(reads);
            }
        }

        [Fact]
        public void AFailedReadStoresNothing()
        {
            ReceiverSettings device = new ReceiverSettings { Longitude = 19.05, Height = 120d, Spread = 0, Interval = 20 };
            ScriptedSession session = new ScriptedSession(this.importer, device, 48.1, double.NaN, 48.1);
            session.Open(true, true);
            try
            {
                new StableReadingCollector(session, this.importer).Start();
            }
            finally
            {
                session.Shutdown();
            }
            Assert.Equal(48.1, ((PageRecord)Assert.Single(this.importer.Project.Measurements.Cast<object>())).Value, 9);
        }

        [Fact]
        public void NothingIsCommittedWithoutAReceiver()
        {
            AppContext2 session = new AppContext2(this.importer, new Receiver(new ReceiverSettings()));
            this.importer.Project.Measurements.Add(new PageRecord { Name = "old" });

            new StableReadingCollector(session, this.importer).Start();

            // The mode can't be switched while the receiver is not connected: the run fails and
            // the project keeps what it held.
            Assert.Equal("old", ((PageRecord)Assert.Single(this.importer.Project.Measurements.Cast<object>())).Name);
        }

        [Fact]
        public void ListItemsSortByKindGroupPriorityPrefixAndNumber()
        {
            ItemComparer comparer = new ItemComparer();
            comparer.PriorityCheck += number => number.EndsWith("!");
            ArrayList points = new ArrayList
            {
                new FolderNode { Category = "B", Number = "1" },
                new FolderNode { Category = "A", Number = "9" },
                new FolderNode { Category = "A", Number = "PF2" },
                new FolderNode { Category = "A", Number = "7!" },
                new FolderNode { Category = "A", Number = "10" },
            };
            points.Sort(comparer);
            Assert.Equal(new[] { "7!", "PF2", "10", "9", "1" }, points.Cast<FolderNode>().Select(p => p.Number));

            // A GNSS point comes before every other kind; the others go by number alone.
            ArrayList mixed = new ArrayList
            {
                new LinkNode { Number = "3" },
                new ExportEntry { Category = "Z", Number = "5" },
                new FolderNode { Category = "Z", Number = "9" },
                new FileNode { Number = "4" },
                new Record07(),
            };
            mixed.Sort(comparer);
            Assert.IsType<FolderNode>(mixed[0]);
            Assert.IsType<Record07>(mixed[1]);
            Assert.Equal(new[] { "3", "4", "5" }, new[] { ((LinkNode)mixed[2]).Number, ((FileNode)mixed[3]).Number, ((ExportEntry)mixed[4]).Number });
        }

        [Fact]
        public void RecordsKeepTheirTimeApartFromTheirPlaceInTheFile()
        {
            string drawing = Path.Combine(this.folder, "site.lseld");
            Assert.True(this.importer.OpenDrawing(drawing));
            DateTime measured = new DateTime(2021, 3, 4, 5, 6, 7), walked = measured.AddHours(1), fixedAt = measured.AddHours(2);
            this.importer.Project.Measurements.Add(new PageRecord { Name = "S1", Timestamp = measured });
            this.importer.Project.Items.Add(new PassRecord { Name = "T1", Timestamp = walked });
            this.importer.Project.Records.Add(new FolderNode { Name = "G1", Timestamp = fixedAt });
            this.importer.SaveDrawing();

            DataImporter next = new DataImporter(this.folder);
            Assert.True(next.OpenDrawing(drawing));
            PageRecord observation = (PageRecord)next.Project.Measurements[0];
            PassRecord traverse = (PassRecord)next.Project.Items[0];
            FolderNode fix = (FolderNode)next.Project.Records[0];
            Assert.Equal(new[] { measured, walked, fixedAt }, new[] { observation.Timestamp, traverse.Timestamp, fix.Timestamp });
            Assert.All(new[] { observation.RecordId, traverse.RecordId, fix.RecordId }, position => Assert.True(position > 0L));

            // The text export dates each record by its time.
            string export = Path.Combine(this.folder, "site.pgd");
            next.RemoveFile(export);
            string text = File.ReadAllText(export);
            Assert.Contains(Strings.Get(21778) + "2021-03-04" + Strings.Get(21785) + "05:06:07", text);
            Assert.Contains(Strings.Get(21778) + "2021-03-04" + Strings.Get(21785) + "07:06:07", text);
        }
    }
}
