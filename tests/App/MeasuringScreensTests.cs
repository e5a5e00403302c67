using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The GNSS measuring screens, opened from the hub's measuring page over the receiver
    /// stand-in set up in the data folder's settings, and driven through their own handlers.</summary>
    public class MeasuringScreensTests : HubTest
    {
        // Where the stand-in's antenna stands, and the drawing's projection (a transverse
        // Mercator whose central meridian runs through it).
        private const double Latitude = 47.5, Longitude = 19.0, Height = 120d, Spread = 0.01;
        private const double FalseEasting = 500000d, FalseNorthing = 0d;

        public MeasuringScreensTests()
            : base("A17-")
        {
            string settings = Path.Combine(this.folder, DataImporter.SettingsFileName);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = Height, Spread = Spread, Interval = 20 }.Save(settings);
        }

        private void SetProjection(bool on, bool entryDialog = false)
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.Chat.ShowEntryDialog = entryDialog;
            importer.Chat.IsProjectionSet = on;
            importer.Chat.CentralMeridian = Longitude;
            importer.Chat.FalseEasting = FalseEasting;
            importer.Chat.FalseNorthing = FalseNorthing;
            importer.Chat.Save(importer.SettingsFile);
        }

        // The hub's label of each screen's row on the measuring page.
        private const int MainScreenRow = 50, MainScreen2Row = 51, MeasurementPageRow = 52, StableReadingRow = 53;

        private static string Status(Form screen)
        {
            return DialogDriver.Field<object>(screen, "currentStatus").ToString();
        }

        /// <summary>The length of the WGS84 meridian from the equator to latitude (degrees), by
        /// Simpson's rule over the meridian's radius of curvature.</summary>
        private static double MeridianArc(double latitude)
        {
            const double a = 6378137.0, f = 1 / 298.257223563;
            double e2 = f * (2 - f), phi = latitude * Math.PI / 180, sum = 0;
            int n = 2000;
            for (int i = 0; i <= n; i++)
            {
                double s = Math.Sin(phi * i / n);
                double m = a * (1 - e2) / Math.Pow(1 - e2 * s * s, 1.5);
                sum += (i == 0 || i == n ? 1 : i % 2 == 1 ? 4 : 2) * m;
            }
            return sum * phi / n / 3;
        }

        [Fact]
        public void MainScreenStoresTheMeasuredPointWithItsQualityRecordAndRefusesAnEmptyName()
        {
            this.SetProjection(true);
            bool stayedOpen = false;
            HubDriver.RunRow(this.folder, 1, MainScreenRow, (hub, screen) =>
            {
                Assert.IsType<MainScreen>(screen);
                hub.Importer.Channel.StationName = "BASE";
                HubDriver.WaitUntil(() => Status(screen) == "Placed");
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "saveButton_Click"), dialog =>
                {
                    Assert.IsType<Snapshot>(dialog);
                    DialogDriver.Type(dialog, "nameBox", " ");
                    DialogDriver.Call(dialog, "OnOk");
                    stayedOpen = dialog.Visible;
                    DialogDriver.Type(dialog, "nameBox", "G1");
                    DialogDriver.Type(dialog, "firstBox", "kerb");
                    DialogDriver.Call(dialog, "OnOk");
                });
                // a second point in the same visit is a point of its own
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "saveButton_Click"), dialog => DialogDriver.Call(dialog, "OnOk"));
            });

            Assert.True(stayedOpen);
            Assert.Equal(new[] { "[180.5]" }, this.messages);
            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            EntryEventArgs[] points = reopened.Project.Points.Cast<EntryEventArgs>().Where(p => p.Kind == FilterKind.Measured).ToArray();
            Assert.Equal(new[] { "G1", "G2" }, points.Select(p => p.Name));
            EntryEventArgs point = points[0];
            Assert.Equal("kerb", point.Comment);
            Assert.True(point.HasProjected && point.HasGeographic);
            // On the central meridian: the false easting, and the meridian's length to the latitude.
            Assert.InRange(point.ProjectedPoint.East - FalseEasting, -0.06, 0.06);
            Assert.InRange(point.ProjectedPoint.North - MeridianArc(Latitude), -0.06, 0.06);
            Assert.InRange(point.ProjectedPoint.Elevation.Value, Height - 0.1, Height + 0.1);
            Assert.Equal(Latitude, point.GeoPosition.Latitude * 180 / Math.PI, 5);
            EntryEventArgs reference = reopened.Project.Points.Cast<EntryEventArgs>().Single(p => p.Kind == FilterKind.Reference);
            Assert.Equal("BASE", reference.Name);

            FolderNode[] records = reopened.Project.Records.Cast<FolderNode>().ToArray();
            Assert.Equal(new[] { "G1", "G2" }, records.Select(r => r.Name));
            FolderNode quality = records[0];
            Assert.Equal(point.Remark, quality.Remark);
            Assert.StartsWith("Fixed 12/14", point.Remark);
            Assert.Equal(FixMode.RtkFixed, quality.Mode);
            Assert.Equal(12, quality.UsedSatellites);
            Assert.Equal(Spread, quality.SigmaNorth, 6);
            Assert.Equal(6 / Math.Sqrt(12), quality.Hdop, 5);
            Assert.True(quality.EpochCount > 1 && quality.EndTime > quality.StartTime);
            Assert.Equal(ChannelFlags.Base | ChannelFlags.Projected | ChannelFlags.Referenced | ChannelFlags.Stored, quality.Flags);
            Assert.Equal(Latitude, quality.ReferencePosition.Latitude * 180 / Math.PI, 5);
            reopened.SaveDrawing();
        }

        [Fact]
        public void WithTheGeoidOnTheReferenceTakesItsHeightOverTheGeoidOfTheGridFileTheOptionsName()
        {
            // A grid file of its own (Geodesy's layout): the geoid 40 m over the ellipsoid at 18°E
            // 47°N, rising 2 m a degree east and 1 m a degree north, so 42.5 m under the receiver.
            using (BinaryWriter grid = new BinaryWriter(File.Create(Path.Combine(this.folder, "geoid.grd"))))
            {
                foreach (double value in new[] { 18.0, 20.0, 47.0, 48.0, 0.25, 0.25 })
                    grid.Write(value);
                for (double latitude = 47.0; latitude <= 48.0; latitude += 0.25)
                    for (double longitude = 18.0; longitude <= 20.0; longitude += 0.25)
                    {
                        grid.Write(true);
                        grid.Write(40 + 2 * (longitude - 18) + (latitude - 47));
                        grid.Write(0.0);
                    }
            }
            this.SetProjection(true);
            DataImporter options = new DataImporter(this.folder);
            options.Chat.GeoidFile = "geoid.grd";
            options.Chat.Save(options.SettingsFile);
            ConnectionState.StateSettings state = new ConnectionState.StateSettings();
            state.Load(options.SettingsFile);
            state.Receiver.GeoidEnabled = true;
            state.Save(options.SettingsFile);
            HubDriver.RunRow(this.folder, 1, MainScreenRow, (hub, screen) =>
            {
                hub.Importer.Channel.StationName = "BASE";
                HubDriver.WaitUntil(() => Status(screen) == "Placed");
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "saveButton_Click"), dialog =>
                {
                    DialogDriver.Type(dialog, "nameBox", "G1");
                    DialogDriver.Call(dialog, "OnOk");
                });
            });

            DataImporter reopened = this.Reopen();
            EntryEventArgs reference = reopened.Project.Points.Cast<EntryEventArgs>().Single(p => p.Kind == FilterKind.Reference);
            Assert.InRange(reference.GeoPosition.Height, Height - 42.5 - 0.1, Height - 42.5 + 0.1);
            Assert.InRange(reopened.Project.Records.Cast<FolderNode>().Single().ReferencePosition.Height, Height - 42.6, Height - 42.4);
            reopened.SaveDrawing();
        }

        [Fact]
        public void WithoutAProjectionTheFixIsNotPlacedAndNothingCanBeStored()
        {
            this.SetProjection(false);
            HubDriver.RunRow(this.folder, 1, MainScreenRow, (hub, screen) =>
            {
                HubDriver.WaitUntil(() => Status(screen) == "NotPlaced");
                Assert.False(DialogDriver.Field<Control>(screen, "saveButton").Enabled);
                DialogDriver.Call(screen, "saveButton_Click");
                Assert.Same(screen, ScreenBase.ActiveScreen);
            });

            DataImporter reopened = new DataImporter(this.folder);
            reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension));
            Assert.Empty(reopened.Project.Points);
            Assert.Empty(reopened.Project.Records);
            reopened.SaveDrawing();
        }
    
        private DataImporter Reopen()
        {
            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension)));
            return reopened;
        }

        [Fact]
        public void MainScreen2StoresTheAveragedPositionWithItsObservationNamedByTheTemplate()
        {
            this.SetProjection(true, true);
            string offered = null;
            bool stayedOpen = false;
            string template = null;
            HubDriver.RunRow(this.folder, 1, MainScreen2Row, (hub, screen) =>
            {
                Assert.IsType<MainScreen2>(screen);
                hub.Importer.Channel.StationName = "ST1";
                hub.Importer.Channel.InstrumentHeight = 1.5f;
                HubDriver.WaitUntil(() => hub.CurrentContext.EpochCount > 3);
                DialogDriver.Field<TouchTextBox>(screen, "trackList").Text = " 12 ";
                // Left, the box keeps the text as typed (no number format).
                DialogDriver.Call(DialogDriver.Field<TouchTextBox>(screen, "trackList"), "OnLeave", EventArgs.Empty);
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnPlayButtonClick"), dialog =>
                {
                    offered = DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text;
                    DialogDriver.Type(dialog, "nameBox", "");
                    DialogDriver.Call(dialog, "OnOk");
                    stayedOpen = dialog.Visible;
                    DialogDriver.Type(dialog, "nameBox", "A12");
                    DialogDriver.Call(dialog, "OnOk");
                });
                template = NavigationForm.Options.NameTemplate;
            });

            // The template puts the text typed where its placeholder stands; the name confirmed
            // becomes the template for the next point.
            Assert.Equal("12[60.30]", offered);
            Assert.True(stayedOpen);
            Assert.Equal(new[] { "[180.5]" }, this.messages);
            Assert.Equal("A[1470]", template);
            DataImporter reopened = this.Reopen();
            EntryEventArgs point = reopened.Project.Points.Cast<EntryEventArgs>().Single();
            Assert.Equal("A12", point.Name);
            Assert.Equal("[60.31]12", point.Description);
            Assert.True(point.HasPosition);
            Assert.InRange(point.Position.X - FalseEasting, -0.02, 0.02);
            Assert.InRange(point.Position.Y - MeridianArc(Latitude), -0.02, 0.02);
            PageRecord observation = reopened.Project.Measurements.Cast<PageRecord>().Single();
            Assert.Equal("A12", observation.Name);
            Assert.Equal(point.Id, observation.PointId);
            Assert.Equal("ST1", observation.StationName);
            Assert.Equal(1.5, observation.InstrumentHeight);
            Assert.Equal(point.Position.X, observation.X);
            Assert.Equal(point.Position.Z.Value, observation.Elevation.Value);
            Assert.Equal(1, observation.KindCode); // the station is set up (on the first epoch)
            Assert.Equal(StateKind.Measured, observation.State);
            reopened.SaveDrawing();
        }

        [Fact]
        public void MainScreen2GivesANameTypedAgainInTheDialogTheNextFreeName()
        {
            this.SetProjection(true, true);
            HubDriver.RunRow(this.folder, 1, MainScreen2Row, (hub, screen) =>
            {
                HubDriver.WaitUntil(() => hub.CurrentContext.EpochCount > 3);
                for (int i = 0; i < 2; i++)
                {
                    HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnPlayButtonClick"), dialog =>
                    {
                        DialogDriver.Type(dialog, "nameBox", "P1");
                        DialogDriver.Call(dialog, "OnOk");
                    });
                }
            });

            DataImporter reopened = this.Reopen();
            Assert.Equal(new[] { "P2", "P1" }, reopened.Project.Points.Cast<EntryEventArgs>().Select(p => p.Name));
            Assert.Equal(new[] { "P2", "P1" }, reopened.Project.Measurements.Cast<PageRecord>().Select(r => r.Name));
            reopened.SaveDrawing();
        }

        [Fact]
        public void MainScreen2ManualMeasurementRunsUntilStopAndWithoutAProjectionStoresNoPosition()
        {
            this.SetProjection(false);
            bool[] whileRunning = null;
            HubDriver.RunRow(this.folder, 1, MainScreen2Row, (hub, screen) =>
            {
                // The settings screen's receiver page chooses the manual receiver.
                hub.Importer.ExportColumns.DVP = ReceiverModel.Manual;
                HubDriver.WaitUntil(() => hub.CurrentContext.IsReady());
                DialogDriver.Call(screen, "OnPlayButtonClick");
                Assert.True(hub.CurrentContext.IsRunning);
                DialogDriver.Call(screen, "OnPauseButtonClick");
                whileRunning = new[] { "playButton", "pauseButton", "stopButton" }.Select(b => DialogDriver.Field<Control>(screen, b).Enabled).ToArray();
                DialogDriver.Call(screen, "OnPlayButtonClick");
                int taken = hub.CurrentContext.EpochCount;
                HubDriver.WaitUntil(() => hub.CurrentContext.EpochCount > taken + 2);
                DialogDriver.Call(screen, "OnStopButtonClick");
                Assert.False(hub.CurrentContext.IsRunning);
            });

            // Paused: it can go on or be stopped, not paused again.
            Assert.Equal(new[] { true, false, true }, whileRunning);
            DataImporter reopened = this.Reopen();
            EntryEventArgs point = reopened.Project.Points.Cast<EntryEventArgs>().Single();
            Assert.Equal("1", point.Name);
            Assert.False(point.HasPosition);
            Assert.Single(reopened.Project.Measurements);
            reopened.SaveDrawing();
        }
    
        [Fact]
        public void MeasurementPageCountsTheGridBetweenTheCornersAtTheDistanceRead()
        {
            this.SetProjection(false);
            string count = null, blanked = null, headingShown = null;
            int corner = -1;
            bool countShownInThirdMode = true;
            HubDriver.RunRow(this.folder, 1, MeasurementPageRow, (hub, screen) =>
            {
                HubDriver.WaitUntil(() => hub.CurrentContext.EpochCount > 3);
                ValueField spacing = DialogDriver.Field<ValueField>(screen, "firstValue");
                spacing.Text = "0.1";
                // The reading button fills the distance with the receiver's averaged height.
                DialogDriver.Call(screen, "HandleRefreshClick");
                Assert.InRange(((IValueEditor)DialogDriver.Field<ValueField>(screen, "secondValue")).Value, Height - 0.5, Height + 0.5);

                // Corner A: heading 10 degrees, offset -5; corner B (tapped on the plot): 20 and +5.
                TextBox heading = DialogDriver.Field<TextBox>(screen, "valueEditor"), offset = DialogDriver.Field<TextBox>(screen, "secondEditor");
                heading.Text = "10";
                DialogDriver.Call(screen, "numBoxOrientation_LostFocus");
                offset.Text = "-5";
                DialogDriver.Call(screen, "numBox_LostFocusPointInc");
                // The plot is on the second page: shown, it draws the corners, and a tap selects one.
                DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = 1;
                ItemListView plot = DialogDriver.Field<ItemListView>(screen, "graphPanel");
                plot.Refresh();
                int x, y;
                plot.ToScreen(0, 0, 0, out x, out y);
                plot.Tap(new System.Drawing.Point(x, y));
                corner = DialogDriver.Field<int>(screen, "selectedCorner");
                heading.Text = "20";
                DialogDriver.Call(screen, "numOrienteering_KeyDown", null, new KeyEventArgs(Keys.Return));
                offset.Text = "5";
                DialogDriver.Call(screen, "numBoxTargetAngle_KeyDown", null, new KeyEventArgs(Keys.Return));
                // Text that is no angle is refused: the corner keeps its heading.
                heading.Text = "north";
                DialogDriver.Call(screen, "numBoxOrientation_LostFocus");
                headingShown = heading.Text;
                count = DialogDriver.Field<Control>(screen, "countField").Text;

                // A spacing of nothing gives no count; the third mode shows none.
                spacing.Text = "0";
                blanked = DialogDriver.Field<Control>(screen, "countField").Text;
                DialogDriver.Field<ComboBox>(screen, "modeBox").SelectedIndex = 2;
                countShownInThirdMode = DialogDriver.Field<Control>(screen, "countField").Visible;
            });

            Assert.Equal(1, corner);
            // 10 degrees across and 10 up, in steps of 0.1 m at about 120 m: 209 steps each way.
            Assert.Equal("44100", count);
            Assert.StartsWith("20", headingShown);
            Assert.Equal("", blanked);
            Assert.False(countShownInThirdMode);
        }

        [Fact]
        public void TheStableReadingRowKeepsTheReadingsAtTheStationTakenBeforeOneAgreed()
        {
            DataImporter context = new DataImporter(this.folder);
            NavigationForm.Configuration = context;
            NavigationForm hub = new NavigationForm(context);
            hub.Shown += delegate
            {
                DialogDriver.Call(hub, "ShowPage", 1);
                context.Channel.StationName = "BASE";
                hub.OpenRow(HubDriver.RowOf(hub, StableReadingRow));
                hub.Close();
            };
            ScreenBase.ShowModal(hub);
            hub.Receiver.Dispose();
            NavigationForm.Configuration = null;

            PageRecord[] readings = this.Reopen().Project.Measurements.Cast<PageRecord>().ToArray();
            Assert.NotEmpty(readings);
            Assert.All(readings, reading =>
            {
                Assert.Equal("BASE", reading.StationName);
                Assert.Equal(Latitude, reading.Value, 5);
            });
        }
    }
}
