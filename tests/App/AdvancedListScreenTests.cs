using System;
using System.IO;
using System.Linq;
using App;
using GnssReceiver;
using Resco.Controls.AdvancedList;
using Xunit;

namespace Tests.App
{
    /// <summary>The receiver's information screen over the receiver stand-in: the page shown is
    /// filled from the position source, and again on each tick of its timer.</summary>
    public class AdvancedListScreenTests : FolderTest
    {
        private readonly DataImporter importer;
        private readonly AppContext2 session;
        private readonly DataSource source;
        private readonly ConnectionState state;

        public AdvancedListScreenTests()
            : base("A14-")
        {
            this.importer = new DataImporter(this.folder);
            ReceiverSettings device = new ReceiverSettings();
            device.Latitude = 47.5;
            device.Longitude = 19.05;
            device.Height = 120d;
            device.Spread = 0.05;
            device.Interval = 20;
            device.Seed = 3;
            this.session = new AppContext2(this.importer, new Receiver(device));
            this.source = new DataSource(this.session, this.importer);
            this.state = new ConnectionState(this.importer, this.session);
        }

        public override void Dispose()
        {
            this.session.Shutdown();
            base.Dispose();
        }

        private void Satellites(out short used, out short visible)
        {
            RecordHeader header; short station, age; float pdop, hdop, vdop, tdop, sn, se, sh, sp;
            double latitude, longitude; DateTime start, end;
            this.source.ReadStatus(out header, out used, out visible, out station, out age, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sn, out se, out sh, out sp, out start, out end);
        }

        private AdvancedListScreen Open()
        {
            AdvancedListScreen screen = new AdvancedListScreen(this.state, this.source, this.importer, null);
            DialogDriver.Call(screen, "OnScreenLoad");
            return screen;
        }

        private static string[] Row(AdvancedListScreen screen, string list, int row)
        {
            return DialogDriver.Field<AdvancedList>(screen, list).DataRows[row].StringData;
        }

        private static void ShowPage(AdvancedListScreen screen, int page)
        {
            DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = page;
        }

        [Fact]
        public void SolutionPageShowsTheLatestEpochAndTheTimerShowsItAgain()
        {
            using (AdvancedListScreen screen = this.Open())
            {
                string[] texts = ResourceStrings.GetStrings(32);
                Assert.Equal(texts[11 + (int)RecordHeader.Default], Row(screen, "itemViewPrimary", 1)[1]);
                Assert.Equal("0", Row(screen, "itemViewPrimary", 2)[1]);

                this.session.Open(true, true);
                HubDriver.WaitUntil(() => this.source.EpochCount > 0);
                this.session.SetActive(false);
                HubDriver.WaitUntilSettled(() => this.source.EpochCount);
                System.Windows.Forms.Application.DoEvents();
                DialogDriver.Call(screen, "OnRefreshTimerTick");

                Assert.Equal(texts[11 + (int)RecordHeader.Fixed], Row(screen, "itemViewPrimary", 1)[1]);
                Assert.Equal(((int)RecordHeader.Fixed).ToString(), Row(screen, "itemViewPrimary", 1)[2]);
                string[] satellites = Row(screen, "itemViewPrimary", 2);
                short used, visible;
                this.Satellites(out used, out visible);
                Assert.Equal(used.ToString(), satellites[1]);
                Assert.Equal(visible.ToString(), satellites[3]);
                Assert.Equal(((int)Math.Round(5.0 * used / visible)).ToString(), satellites[2]);
                string[] footer = Row(screen, "itemViewPrimary", 6);
                Assert.Equal(13, footer.Length);
                Assert.Equal(this.importer.Items2.FormatLength(0.05f), footer[1]);
            }
        }

        [Fact]
        public void OtherPagesShowThePositionTheScatterTheReceiverAndTheTimes()
        {
            this.session.Open(true, true);
            HubDriver.WaitUntil(() => this.source.EpochCount >= 5);
            this.session.SetActive(false);
            HubDriver.WaitUntilSettled(() => this.source.EpochCount);
            using (AdvancedListScreen screen = this.Open())
            {
                ShowPage(screen, 1);
                BoundsInfo fix;
                Assert.True(this.source.TryGetBounds(out fix));
                Assert.Equal(this.importer.Items2.FormatAngle(fix.Latitude, true), Row(screen, "itemViewSecondary", 1)[1]);
                Assert.Equal(this.importer.Items2.FormatHeight(fix.Altitude), Row(screen, "itemViewSecondary", 3)[1]);

                ShowPage(screen, 2);
                Assert.Equal(this.source.EpochCount.ToString(), Row(screen, "styleSettings", 8)[1]);

                ShowPage(screen, 3);
                string[] receiver = Row(screen, "itemViewTertiary", 0);
                Assert.Equal(ResourceStrings.GetStrings(32)[34], receiver[2]); // connected
                short used, visible;
                this.Satellites(out used, out visible);
                Assert.Equal(used + "/" + visible, receiver[4]);
                Assert.Equal("", DialogDriver.Field<LabelCell>(screen, "textCellTwentyFirst").CellSource.ConstantData);

                ShowPage(screen, 4);
                Assert.Equal(this.source.EpochCount.ToString(), Row(screen, "itemViewQuaternary", 4)[1]);
                Assert.NotEqual("", Row(screen, "itemViewQuaternary", 1)[1]);
            }
        }

        [Fact]
        public void ReceiverPageListsTheSatellitesOfTheLatestEpochBySystem()
        {
            this.session.Open(true, true);
            HubDriver.WaitUntil(() => this.source.EpochCount >= 2);
            this.session.SetActive(false);
            HubDriver.WaitUntilSettled(() => this.source.EpochCount);
            using (AdvancedListScreen screen = this.Open())
            {
                ShowPage(screen, 3);
                short used, visible;
                this.Satellites(out used, out visible);
                RowCollection rows = DialogDriver.Field<AdvancedList>(screen, "itemViewTertiary").DataRows;
                LSESatView view = this.source.Satellites;
                Assert.Equal(used, view.UsedInSolutionCount);
                // Under the receiver's line and the message: each system's letter and count in the
                // solution, then its satellites with their elevation, azimuth and signal.
                Assert.Equal(new[] { "G", view.GpsUsed.ToString() }, rows[2].StringData.Skip(1).Take(2));
                string[] first = rows[3].StringData;
                LSESat satellite = view.Sat[int.Parse(first[1].Substring(1))];
                Assert.Equal(this.importer.Items2.FormatHorizontalAngle(satellite.Elevation * Math.PI / 180, true), first[3]);
                Assert.Equal(this.importer.Items2.FormatHorizontalAngle(satellite.Azimuth * Math.PI / 180, true), first[4]);
                Assert.Equal(satellite.SignalStrength.ToString(), first[6]);
                Assert.InRange(satellite.Elevation, 0f, 90f);
                Assert.Equal(visible, rows.Cast<Row>().Skip(2).Count(r => r.StringData[1].Length > 1));
            }
        }

        [Fact]
        public void LanguageButtonSwitchesTheCaptionsAndKeepsTheChoice()
        {
            using (AdvancedListScreen screen = this.Open())
            {
                Assert.False(this.state.Current.Language.HasLongCaptions);
                DialogDriver.Call(screen, "itemViewPrimary_ButtonClick", null, null);
                Assert.True(this.state.Current.Language.HasLongCaptions);
            }
            Assert.True(new ConnectionState(this.importer, null).Current.Language.HasLongCaptions);
        }
    }
}
