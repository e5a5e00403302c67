using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using App;
using Xunit;

namespace Tests.App
{
    /// <summary>The navigation view (ChartPanel) from the hub's stake-out page, over the receiver
    /// stand-in at 47.5 N 19 E, 120 m, and a station set up 50 m from it.</summary>
    public class NavigationViewTests : FolderTest
    {
        private const double Latitude = 47.5, Longitude = 19.0, EarthRadius = 6378137.0;

        public NavigationViewTests()
            : base("A18b-")
        {
            string settings = Path.Combine(this.folder, DataImporter.SettingsFileName);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = 120, Spread = 0.005, Interval = 20 }.Save(settings);
        }

        private static void Set(Form screen, string name, object value)
        {
            typeof(ChartPanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screen, value);
        }

        private static double ValueOf(Form screen, string button)
        {
            return DialogDriver.Field<double>(DialogDriver.Field<ActionButton2>(screen, button), "value");
        }

        /// <summary>The station stands 40 m south and 30 m west of the antenna, at (1000, 2000, 100)
        /// on the drawing and oriented to north, so the position is (1030, 2040, 100); the target
        /// lies 10 m beyond the position along the sight and 5 m right of it, 1.5 m higher.</summary>
        private static void SetUpStationAndTarget(NavigationForm hub)
        {
            Receiver.StationSettings station = hub.Receiver.Station;
            station.Latitude = Latitude - 40.0 / EarthRadius * 180.0 / Math.PI;
            station.Longitude = Longitude - 30.0 / (EarthRadius * Math.Cos(station.Latitude * Math.PI / 180.0)) * 180.0 / Math.PI;
            station.Height = 120;
            station.IsSet = true;
            hub.Importer.Channel.Choices = new Point2D(1000, 2000, 100, true);
            EntryEventArgs target = new EntryEventArgs { Name = "T", Filter = FilterKind.Point, HasPosition = true };
            target.Position = new Point2D(1040, 2045, 101.5, true);
            hub.Importer.Auth.Target = target;
        }

        [Fact]
        public void TheWayToThePointMeasuredTowardIsShown()
        {
            string text = null, expected = null;
            double distance = 0, right = 0, farther = 0, up = 0;
            HubDriver.RunRow(this.folder, 2, 106, (hub, screen) =>
            {
                SetUpStationAndTarget(hub);
                CatalogSource gauge = DialogDriver.Field<CatalogSource>(screen, "formatter");
                HubDriver.WaitUntil(() => Math.Abs(DialogDriver.Field<double>(screen, "balance") - 11.18) < 0.05);
                distance = DialogDriver.Field<double>(screen, "balance");
                text = DialogDriver.Field<string>(gauge, "gaugeText");
                expected = hub.Importer.Items2.FormatValue(distance);
                right = ValueOf(screen, "priceSeries");
                farther = ValueOf(screen, "endTime");
                up = ValueOf(screen, "elapsedTime");
            });
            Assert.Equal(expected, text);
            Assert.InRange(right, 4.95, 5.05);
            Assert.InRange(farther, 9.95, 10.05);
            Assert.InRange(up, 1.45, 1.55);
        }

        /// <summary>The GNSS stake-out, opened on a line and closed, leaves the session taking
        /// the readings the navigation view opened after it shows.</summary>
        [Fact]
        public void TheNavigationViewTakesReadingsAfterTheGnssStakeOutCloses()
        {
            HubDriver.RunRow(this.folder, 2, 106, hub =>
            {
                foreach (double y in new[] { 0.0, 100.0 })
                {
                    EntryEventArgs point = new EntryEventArgs { Name = "L" + y, Filter = FilterKind.Point, HasPosition = true, Position = new Point2D(0, y, 0, true) };
                    hub.Importer.Project.Entries.Add(point);
                    hub.Importer.Project.Selections.Add(point);
                }
                HubDriver.OnDialog(() => hub.OpenRow(HubDriver.RowOf(hub, 101)), screen => Assert.IsType<EditorDialog>(screen));
            }, (hub, screen) =>
            {
                SetUpStationAndTarget(hub);
                HubDriver.WaitUntil(() => Math.Abs(DialogDriver.Field<double>(screen, "balance") - 11.18) < 0.05);
            });
        }

        /// <summary>The gauge rescales when the distance leaves the middle of its range (15% to
        /// 85%), by the distance's size in every mode.</summary>
        [Fact]
        public void TheGaugeRescalesOutsideTheMiddleOfItsRange()
        {
            HubDriver.RunRow(this.folder, 2, 106, screen =>
            {
                DialogDriver.Field<Timer>(screen, "refreshTimer").Enabled = false;
                CatalogSource gauge = DialogDriver.Field<CatalogSource>(screen, "formatter");
                Set(screen, "hasSecondary", true);
                Func<double, double, CorrectionSource, double> rescale = (scale, balance, mode) =>
                {
                    gauge.Scale = scale;
                    Set(screen, "balance", balance);
                    Set(screen, "mode", mode);
                    DialogDriver.Call(screen, "RefreshDisplay", false);
                    return gauge.Scale;
                };
                Assert.Equal(100, rescale(100, 50, CorrectionSource.Edit));
                Assert.Equal(99, rescale(100, 90, CorrectionSource.Edit), 6);
                Assert.Equal(11, rescale(100, 10, CorrectionSource.Edit), 6);
                Assert.Equal(55, rescale(40, -50, CorrectionSource.Edit), 6);
                Assert.Equal(55, rescale(40, -50, CorrectionSource.Line), 6);
                Assert.Equal(40, rescale(40, -20, CorrectionSource.Line));
            });
        }

        /// <summary>The buttons show the way to go; the inverted display turns both arrows round.</summary>
        [Fact]
        public void TheInvertedDisplayTurnsTheArrowsRound()
        {
            HubDriver.RunRow(this.folder, 2, 106, (hub, screen) =>
            {
                DialogDriver.Field<Timer>(screen, "refreshTimer").Enabled = false;
                Set(screen, "hasSecondary", true);
                Set(screen, "priceDelta", -5.0);
                Set(screen, "volume", -10.0);
                DialogDriver.Call(screen, "RefreshDisplay", false);
                Assert.Equal(5.0, ValueOf(screen, "priceSeries"));
                Assert.Equal(10.0, ValueOf(screen, "endTime"));
                hub.CurrentContext.Settings.Display.Inverted = true;
                DialogDriver.Call(screen, "RefreshDisplay", false);
                Assert.Equal(-5.0, ValueOf(screen, "priceSeries"));
                Assert.Equal(-10.0, ValueOf(screen, "endTime"));
            });
        }
    }
}
