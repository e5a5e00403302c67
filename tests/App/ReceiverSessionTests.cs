using System;
using System.Collections.Generic;
using System.IO;
using App;
using GnssReceiver;
using Xunit;

namespace Tests.App
{
    /// <summary>The measuring session over the receiver stand-in, and the position source and
    /// document state over it.</summary>
    public class ReceiverSessionTests : FolderTest
    {
        private const double Latitude = 47.5, Longitude = 19.05, Height = 120d;
        private readonly DataImporter importer;
        private readonly Receiver receiver;
        private readonly AppContext2 session;

        public ReceiverSessionTests()
            : base("A08-")
        {
            this.importer = new DataImporter(this.folder);
            ReceiverSettings device = new ReceiverSettings();
            device.Latitude = Latitude;
            device.Longitude = Longitude;
            device.Height = Height;
            device.Spread = 0.05;
            device.Interval = 20;
            device.Seed = 7;
            this.receiver = new Receiver(device);
            this.session = new AppContext2(this.importer, this.receiver);
        }

        public override void Dispose()
        {
            this.session.Shutdown();
            base.Dispose();
        }

        [Fact]
        public void ASessionDeliversTheReceiversEpochsToPositionListeners()
        {
            DataSource source = new DataSource(this.session, this.importer);
            List<short> numbers = new List<short>();
            source.EpochReceived += delegate (short epoch) { lock (numbers) numbers.Add(epoch); };
            this.session.Open(true, true);
            Assert.True(this.session.IsReady());
            HubDriver.WaitUntil(() => { lock (numbers) return numbers.Count >= 10; });

            lock (numbers)
            {
                for (int i = 1; i < numbers.Count; i++)
                    Assert.True(numbers[i] > numbers[i - 1]);
            }
            BoundsInfo fix;
            Assert.True(source.TryGetBounds(out fix));
            // Within five sigma of where the antenna stands.
            Assert.InRange(fix.Latitude, (Latitude - 2.3e-6) * Math.PI / 180, (Latitude + 2.3e-6) * Math.PI / 180);
            Assert.InRange(fix.Longitude, (Longitude - 3.4e-6) * Math.PI / 180, (Longitude + 3.4e-6) * Math.PI / 180);
            Assert.InRange(fix.Altitude, Height - 0.4, Height + 0.4);
            Assert.Equal(Math.Sqrt(2) * 0.05, source.Accuracy, 9);
            RecordHeader header; short used, visible, station, age; float pdop, hdop, vdop, tdop, sn, se, sh, sp;
            double latitude, longitude; DateTime start, end;
            source.GetStatus(out header, out used, out visible, out station, out age, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sn, out se, out sh, out sp, out start, out end);
            Assert.Equal(RecordHeader.Fixed, header);
            Assert.Equal(12, used);
            Assert.True(end > start);

            // Once shut down, no more epochs arrive.
            this.session.Shutdown();
            Assert.False(source.IsActive);
            HubDriver.WaitUntilSettled(() => { lock (numbers) return numbers.Count; });
        }

        [Fact]
        public void RecordingKeepsTheEpochsByIntervalAndDistance()
        {
            this.session.Open(true, true);
            this.session.SetRecordInterval(0.1);
            this.session.SetAutoRecord(true);
            Assert.Equal(RecordMode.Continuous, this.session.GetRecordMode());
            HubDriver.WaitUntil(() => this.session.Recorded.Length >= 5);
            this.session.StopRecording();
            Assert.False(this.session.IsRecording);

            // Epochs come every 20 ms, so every fifth is kept.
            Epoch[] kept = this.session.Recorded;
            for (int i = 1; i < kept.Length; i++)
            {
                Assert.Equal(5, kept[i].Number - kept[i - 1].Number);
                Assert.Equal(0.1, (kept[i].Time - kept[i - 1].Time).TotalSeconds, 6);
            }

            // The antenna does not move a metre, so a new recording keeps only its first epoch.
            this.session.SetRecordInterval(0d);
            this.session.SetRecordDistance(1d);
            this.session.SetAutoRecord(true);
            int taken = this.session.EpochCount;
            HubDriver.WaitUntil(() => this.session.EpochCount >= taken + 10);
            Assert.Equal(kept.Length + 1, this.session.Recorded.Length);
        }

        [Fact]
        public void AMeasurementAveragesTheEpochsAndObservesThemFromTheStation()
        {
            // The station stands 30 m south and 40 m west of the antenna, 5 m higher.
            this.receiver.DeviceSettings.Spread = 0.001;
            this.receiver.Station.Latitude = Latitude - 30d / 6378137.0 * 180 / Math.PI;
            this.receiver.Station.Longitude = Longitude - 40d / (6378137.0 * Math.Cos(Latitude * Math.PI / 180)) * 180 / Math.PI;
            this.receiver.Station.Height = Height + 5d;
            this.receiver.Station.IsSet = true;
            this.session.Open(true, true);

            double horizontal, zenith;
            Measurement distance;
            Assert.True(this.session.Measure(true, out horizontal, out zenith, out distance));
            Assert.Equal(Math.Atan2(40, 30), horizontal, 3);
            Assert.Equal(Math.PI / 2 + Math.Atan2(5, 50), zenith, 3);
            Assert.Equal(Math.Sqrt(2525), distance.Value, 2);

            // Manual trigger: the measurement runs until Stop, which raises its average.
            this.receiver.Config.TriggerMode = TriggerMode.Manual;
            List<double> observed = new List<double>();
            Assert.False(this.session.Measure(true, out horizontal, out zenith, out distance));
            Assert.True(this.session.IsRunning);
            HubDriver.WaitUntil(() => this.session.ReferenceReading.IsValid);
            this.session.SetActive(false);
            HubDriver.WaitUntilSettled(() => this.session.EpochCount);
            this.session.ObservationReceived += delegate (double h, double v, Measurement d) { lock (observed) observed.Add(d.Value); };
            this.session.Stop();
            Assert.False(this.session.IsRunning);
            HubDriver.WaitUntil(() => { lock (observed) return observed.Count == 1; });
            Assert.Equal(Math.Sqrt(2525), observed[0], 2);
        }

        [Fact]
        public void ASourceTableGivesAnEntryForEachStream()
        {
            List<PageEntry2> entries = new List<PageEntry2>();
            foreach (string line in new[] { "CAS;caster.example;2101;Caster", Strings.Get(100409) + ";MOUNT1;Budapest;RTCM 3.2;1004(1)", Strings.Get(100409) + ";;x;y", "NET;NETWORK;Operator", "ENDSOURCETABLE" })
                ConnectionState.AddEntry(entries, line);
            PageEntry2 entry = Assert.Single(entries);
            Assert.Equal("MOUNT1", entry.Name);
            Assert.Equal("Budapest", entry.Path);
            Assert.Equal("RTCM 3.2", entry.Size);
        }

        [Fact]
        public void TrackingSwitchesTheSessionsEpochsOnAndOff()
        {
            ConnectionState state = new ConnectionState(this.importer, this.session);
            Assert.False(state.IsConfigured());
            state.Activate(ToggleFlags.Tracking);
            Assert.True(state.IsConfigured());
            Assert.True(state.IsConnected);
            HubDriver.WaitUntil(() => this.session.EpochCount > 0);

            state.Deactivate();
            HubDriver.WaitUntilSettled(() => this.session.EpochCount);
            Assert.False(state.IsConfigured());
        }
    }
}
