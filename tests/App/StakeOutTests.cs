using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using Xunit;

namespace Tests.App
{
    /// <summary>The stake-out and navigation screens, opened from the hub's stake-out page over the
    /// receiver stand-in (standing still, no spread) and the drawing's projection, on targets made
    /// in the drawing; and the rules their values rest on.</summary>
    public class StakeOutTests : HubTest
    {
        private const double Latitude = 47.5, Longitude = 19.0, Height = 120d;
        private const int EditorRow = 101, TotalStationRow = 102;

        public StakeOutTests()
            : base("A18-")
        {
            string settings = Path.Combine(this.folder, DataImporter.SettingsFileName);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = Height, Spread = 0d, Interval = 20 }.Save(settings);
            DataImporter importer = new DataImporter(this.folder);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = Longitude;
            importer.Chat.FalseEasting = 500000d;
            importer.Chat.Save(importer.SettingsFile);
        }

        /// <summary>Where the drawing's projection places the receiver's fix.</summary>
        private static Point2D Fix(NavigationForm hub)
        {
            double easting, northing;
            Measurement elevation;
            Assert.True(hub.Importer.Clock.TryConvert(Latitude * Math.PI / 180, Longitude * Math.PI / 180, Height, out easting, out northing, out elevation));
            return new Point2D(easting, northing, elevation.Value, elevation.IsSet);
        }

        /// <summary>A point of the drawing, picked on the map.</summary>
        private static void PickPoint(NavigationForm hub, string name, double x, double y, double z)
        {
            EntryEventArgs point = new EntryEventArgs { Name = name, Position = new Point2D(x, y, z, true), HasPosition = true };
            hub.Importer.Project.Entries.Add(point);
            hub.Importer.Project.Selections.Add(point);
        }

        private static double Shown(Form screen, string button)
        {
            return DialogDriver.Field<double>(DialogDriver.Field<ActionButton2>(screen, button), "value");
        }

        /// <summary>The station (instrument 1.5 m high, oriented to grid north) at (1000, 2000, 50)
        /// in the drawing, 30 m south of the receiver.</summary>
        private static void SetUpStation(NavigationForm hub)
        {
            Receiver.StationSettings station = hub.CurrentContext.Instrument.Station;
            station.Latitude = Latitude - 30d / 6378137d * 180d / Math.PI;
            station.Longitude = Longitude;
            station.Height = Height;
            station.IsSet = true;
            hub.Importer.Channel.Origin = new Point2D(1000, 2000, 50, true);
            hub.Importer.Channel.InstrumentHeight = 1.5f;
        }

        /// <summary>Measures with the target height as high as the instrument: the point read
        /// stands at (1000, 2030, 50).</summary>
        private static void Measure(NavigationForm hub, Form screen)
        {
            Assert.IsType<ItemListScreen>(screen);
            ((IValueEditor)DialogDriver.Field<ColorScheme>(screen, "theme")).Value = 1.5;
            HubDriver.WaitUntil(() => hub.CurrentContext.EpochCount > 2);
            DialogDriver.Call(screen, "ToggleMeasurement");
        }

        [Fact]
        public void GnssStakeOutToALineGivesStationOffsetAndHeightAndStoresTheMeasuredPoint()
        {
            Point2D fix = default(Point2D);
            int before = 0;
            HubDriver.RunRow(this.folder, 2, EditorRow, hub =>
            {
                // A line running north, 10 m west of the receiver, from 30 m south of it to 70 m
                // north, rising from 100 m to 110 m.
                fix = Fix(hub);
                PickPoint(hub, "A", fix.X - 10, fix.Y - 30, 100);
                PickPoint(hub, "B", fix.X - 10, fix.Y + 70, 110);
                before = hub.Importer.Project.Entries.Count;
            }, (hub, screen) =>
            {
                Assert.IsType<EditorDialog>(screen);
                HubDriver.WaitUntil(() => Math.Abs(Shown(screen, "captionState") - 30) < 1e-6);
                Assert.Equal(10d, Shown(screen, "priceInput"), 6);
                Assert.Equal(fix.Z.Value - 103d, Shown(screen, "discountInput"), 6);
                // The station counted from the end.
                DialogDriver.Call(screen, "OnToggleStateChanged");
                HubDriver.WaitUntil(() => Math.Abs(Shown(screen, "captionState") - 70) < 1e-6);

                // Store refuses while nothing is measured; Measure takes the fix, Store keeps it.
                DialogDriver.Call(screen, "ExecuteDetailPageAction");
                Assert.Single(this.messages);
                DialogDriver.Call(screen, "ExecuteDetailsAction");
                Assert.Equal(1, DialogDriver.Field<TabControl>(screen, "mainTabs").SelectedIndex);
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "ExecuteDetailPageAction"), dialog =>
                {
                    Assert.IsType<Snapshot>(dialog);
                    DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text = "S1";
                    DialogDriver.Call(dialog, "OnOk");
                });
                Assert.Equal(0, DialogDriver.Field<TabControl>(screen, "mainTabs").SelectedIndex);
                Assert.Equal(before + 1, hub.Importer.Project.Entries.Count);
                EntryEventArgs stored = (EntryEventArgs)hub.Importer.Project.Entries[0];
                Assert.Equal("S1", stored.Name);
                Assert.Equal(fix.X, stored.Position.X, 6);
                Assert.Equal(fix.Y, stored.Position.Y, 6);
            });
        }

        [Fact]
        public void TotalStationStakeOutToALineGivesStationOffsetAndHeightAndStoresThePointWithItsObservation()
        {
            int points = 0, observations = 0, records = 0;
            HubDriver.RunRow(this.folder, 2, TotalStationRow, hub =>
            {
                // The line runs north 10 m west of the station, from 40 m to 50 m.
                SetUpStation(hub);
                hub.Importer.Chat.ConfirmSave = true;
                PickPoint(hub, "A", 990, 2000, 40);
                PickPoint(hub, "B", 990, 2100, 50);
                points = hub.Importer.Project.Entries.Count;
                observations = hub.Importer.Project.Records.Count;
                records = hub.Importer.Project.Snapshots.Count;
            }, (hub, screen) =>
            {
                Measure(hub, screen);
                Assert.Equal(30d, Shown(screen, "okButton"), 3);
                Assert.Equal(10d, Shown(screen, "cancelButton"), 3);
                Assert.Equal(50d - 43d, Shown(screen, "helpButton"), 3);
                // The station counted from the end; the height difference to the end's height.
                DialogDriver.Call(screen, "headerRow_Click");
                DialogDriver.Call(screen, "footerRow_Click");
                DialogDriver.Call(screen, "footerRow_Click");
                Assert.Equal(70d, Shown(screen, "okButton"), 3);
                Assert.Equal(0d, Shown(screen, "helpButton"), 3);
                // Store keeps the point, its observation and the stake-out record.
                string offered = null, next = hub.Importer.NextPointName();
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "SaveAndReset"), dialog =>
                {
                    offered = DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text;
                    DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text = "S2";
                    DialogDriver.Call(dialog, "OnOk");
                });
                // The next point's name was offered, as the other stores offer it, and the name
                // after the one stored is offered next.
                Assert.Equal(next, offered);
                Assert.Equal("S3", hub.Importer.NextPointName());
                EntryEventArgs stored = (EntryEventArgs)hub.Importer.Project.Entries[0];
                Assert.Equal("S2", stored.Name);
                Assert.Equal(1000d, stored.Position.X, 3);
                Assert.Equal(2030d, stored.Position.Y, 3);
                Assert.Equal(points + 1, hub.Importer.Project.Entries.Count);
                Assert.Equal(observations + 1, hub.Importer.Project.Records.Count);
                Assert.Equal(records + 1, hub.Importer.Project.Snapshots.Count);
                MarketSnapshot record = (MarketSnapshot)hub.Importer.Project.Snapshots[0];
                Assert.Equal(MessageCode.Outline, record.Kind);
                Assert.Equal(70d, record.Open, 3);
            });
        }

        [Fact]
        public void TotalStationStakeOutToAnArcCountsTheStationAlongItAndTheOffsetFromItsRadius()
        {
            HubDriver.RunRow(this.folder, 2, TotalStationRow, hub =>
            {
                // The arc of radius 20 round the station, counterclockwise from east to west, at 45 m.
                SetUpStation(hub);
                hub.Importer.Project.Selections.Add(new CircleEntry { Center = new Point2D(1000, 2000, 45, true), Radius = 20, StartAngle = 0, EndAngle = Math.PI });
            }, (hub, screen) =>
            {
                Measure(hub, screen);
                Assert.Equal(10 * Math.PI, Shown(screen, "okButton"), 3);
                Assert.Equal(10d, Shown(screen, "cancelButton"), 3);
                Assert.Equal(5d, Shown(screen, "helpButton"), 3);
            });
        }

        [Fact]
        public void TotalStationStakeOutToAPickedLineLeavesItsTintAsItWas()
        {
            ListRecord line = new ListRecord { Mode = 3 };
            short tint = -1;
            HubDriver.RunRow(this.folder, 2, TotalStationRow, hub =>
            {
                SetUpStation(hub);
                line.Add(new PathSegment { Center = new Point2D(990, 2000, 40, true) });
                line.Add(new PathSegment { Center = new Point2D(990, 2100, 50, true) });
                hub.Importer.Project.Batches.Add(line);
                hub.Importer.Project.Selections.Add(line);
            }, (hub, screen) =>
            {
                Measure(hub, screen);
                Assert.Equal(30d, Shown(screen, "okButton"), 3);
                // The map shows the line and the point measured on it, drawn in the overlay's style.
                DialogDriver.Call(screen, "selectedRow_Click", null, EventArgs.Empty);
                DialogDriver.Call(screen, "DrawOverlay");
                tint = line.Mode;
            });
            Assert.Equal(3, tint);
        }

        [Fact]
        public void TotalStationReadingWithoutDistancePlacesNoPointAndOffersNoStore()
        {
            HubDriver.RunRow(this.folder, 2, TotalStationRow, hub =>
            {
                // The station set up where the receiver stands: its reading has no distance.
                SetUpStation(hub);
                hub.CurrentContext.Instrument.Station.Latitude = Latitude;
                PickPoint(hub, "A", 990, 2000, 40);
                PickPoint(hub, "B", 990, 2100, 50);
            }, (hub, screen) =>
            {
                Measure(hub, screen);
                Assert.False(DialogDriver.Field<bool>(screen, "isDirty"));
                Assert.Equal((short)0, DialogDriver.Field<short>(screen, "pageIndex"));
            });
        }

        [Fact]
        public void StakeOutJobRefusesWithNothingPicked()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            try
            {
                PickPoint(hub, "A", 0, 0, 0);
                Assert.Null(EditorDialog.StakeOutJob(hub));
                Assert.Single(this.messages);
            }
            finally
            {
                hub.Receiver.Dispose();
                hub.Dispose();
            }
        }

        [Fact]
        public void TheGnssStakeOutLetsTheEpochsGoAsTheSessionSaysAndKeepsTheSessionForTheNextStart()
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.UserSession.ReleaseOnInit = true;
            importer.UserSession.Save(importer.SettingsFile);
            int kept = 0;
            HubDriver.RunRow(this.folder, 2, EditorRow, hub =>
            {
                Assert.True(hub.Importer.UserSession.ReleaseOnInit);
                Point2D fix = Fix(hub);
                PickPoint(hub, "A", fix.X - 10, fix.Y - 30, 100);
                PickPoint(hub, "B", fix.X - 10, fix.Y + 70, 110);
                HubDriver.WaitUntil(() => hub.PositionSource.EpochCount > 150);
                hub.Importer.UserSession.ZoomLevel = 2.5f;
            }, (hub, screen) => kept = hub.PositionSource.EpochCount);

            Assert.InRange(kept, 1, 100);
            Assert.Equal(2.5f, new DataImporter(this.folder).UserSession.ZoomLevel);
        }
    }
}
