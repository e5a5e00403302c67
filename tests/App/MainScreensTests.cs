using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using App;
using App.Resources;
using Xunit;

namespace Tests.App
{
    /// <summary>The main map page (MainForm) and the points screen (MainForm2), opened from the
    /// hub over the receiver stand-in set up in the data folder's settings and a drawing with
    /// points, and driven through their own handlers.</summary>
    public class MainScreensTests : HubTest
    {
        // Where the stand-in's antenna stands; the drawing's projection has its central meridian there.
        private const double Latitude = 47.5, Longitude = 19.0, Height = 120d;
        private const double FalseEasting = 500000d;

        // The hub's pages and labels of the two screens' rows.
        private const int NavigationPage = 2, MainFormRow = 90, CollectionPage = 0, MainForm2Row = 91;

        public MainScreensTests()
            : base("A16-")
        {
            DataImporter importer = new DataImporter(this.folder);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = Height, Spread = 0.01, Interval = 20 }.Save(importer.SettingsFile);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = Longitude;
            importer.Chat.FalseEasting = FalseEasting;
            importer.Chat.Save(importer.SettingsFile);
        }

        protected override DialogResult Answer(MessageBoxButtons buttons)
        {
            return buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension); } }

        /// <summary>Writes a drawing with the points given (name, east, north, height where
        /// given; a name alone: a point without a position).</summary>
        private void WriteDrawing(params object[][] points)
        {
            DataImporter importer = new DataImporter(this.folder);
            Assert.True(importer.OpenDrawing(this.DrawingPath));
            foreach (object[] p in points)
            {
                EntryEventArgs entry = new EntryEventArgs { Name = (string)p[0], HasPosition = p.Length > 1, Filter = FilterKind.Point };
                if (entry.HasPosition)
                {
                    entry.Position.X = (double)p[1];
                    entry.Position.Y = (double)p[2];
                }
                if (p.Length > 3)
                {
                    entry.Position.Z = new Measurement((double)p[3], true);
                }
                importer.Project.Entries.Add(entry);
            }
            importer.SaveDrawing();
        }

        private DataImporter Reopen()
        {
            DataImporter reopened = new DataImporter(this.folder);
            Assert.True(reopened.OpenDrawing(this.DrawingPath));
            return reopened;
        }

        // For a look at the screen (not committed).
        private static void Shot(string name)
        {
            if (Environment.GetEnvironmentVariable("A16_SHOT") == null) return;
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }
            System.Diagnostics.Process.Start("import", "-window root /tmp/" + name + ".png").WaitForExit();
        }

        private static void Centre(ItemListView view, out double x, out double y)
        {
            BoundingBox visible = view.GetVisibleBounds();
            x = (visible.MinX + visible.MaxX) / 2;
            y = (visible.MinY + visible.MaxY) / 2;
        }

        [Fact]
        public void MainFormCentresTheMapOnTheReceiversPositionAndShowsItsCoordinatesAndTheTargetsDistance()
        {
            this.WriteDrawing(new object[] { "P1", FalseEasting + 30d, 5262000d });
            HubDriver.RunRow(this.folder, NavigationPage, MainFormRow, (hub, screen) =>
            {
                Assert.IsType<MainForm>(screen);
                ItemListView map = DialogDriver.Field<ItemListView>(screen, "itemsView");
                BoundsInfo accuracy;
                bool placed = false;
                Point2D position = default(Point2D);
                HubDriver.WaitUntil(() => hub.PositionSource.TryGetLastPosition(out accuracy, out placed, out position) && placed && DialogDriver.Field<bool>(screen, "isInitialized"));
                double x, y;
                Centre(map, out x, out y);
                Assert.InRange(x - FalseEasting, -0.5, 0.5);
                Assert.InRange(y - position.Y, -0.5, 0.5);
                DocumentModel profile = hub.Importer.Items2;
                Assert.Equal(profile.FormatCoordinate(position.X), DialogDriver.Field<Control>(screen, "subtitleLabel").Text);
                Assert.Equal(profile.FormatCoordinate(position.Y), DialogDriver.Field<Control>(screen, "statusLabel").Text);
                Shot("mainform");
                // A point picked on the map is the target: its name and distance from the position.
                EntryEventArgs near = new EntryEventArgs { Name = "P2", HasPosition = true };
                near.Position.X = position.X + 30d;
                near.Position.Y = position.Y + 40d;
                hub.Importer.Project.Entries.Add(near);
                map.Redraw();
                Pump();
                int sx, sy;
                map.ToScreen(near.Position.X, near.Position.Y, 0, out sx, out sy);
                map.Tap(new System.Drawing.Point(sx, sy));
                hub.PositionSource.TryGetLastPosition(out accuracy, out placed, out position);
                double distance = Math.Sqrt(Math.Pow(near.Position.X - position.X, 2) + Math.Pow(near.Position.Y - position.Y, 2));
                Assert.InRange(distance, 49.9, 50.1);
                Assert.Equal("P2 " + profile.FormatDistance(distance), DialogDriver.Field<Control>(screen, "hintLabel").Text);
            });
        }
    
        private static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Taps the map where the point given is drawn.</summary>
        private static void TapPoint(Form screen, EntryEventArgs point)
        {
            ItemListView map = DialogDriver.Field<ItemListView>(screen, "contentPanel");
            Pump();
            int x, y;
            map.ToScreen(point.Position.X, point.Position.Y, 0, out x, out y);
            map.Tap(new System.Drawing.Point(x, y));
        }

        [Fact]
        public void MainForm2ListsTheDrawingsPointsAndATapPicksOne()
        {
            // N has no position, so it is not drawn: the map's items are C, B, A.
            this.WriteDrawing(new object[] { "A", 100d, 200d }, new object[] { "B", 140d, 230d }, new object[] { "C", 90d, 260d }, new object[] { "N" });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                Assert.IsType<MainForm2>(screen);
                List<EntryEventArgs> points = DialogDriver.Field<List<EntryEventArgs>>(screen, "points");
                Assert.Equal(new[] { "N", "C", "B", "A" }, points.Select(p => p.Name));
                Shot("mainform2");
                TapPoint(screen, points[2]);
                Assert.Equal(2, DialogDriver.Field<int>(screen, "currentPage"));
                Assert.Same(points[2], hub.Importer.Project.Selections.Cast<EntryEventArgs>().Single());
                Assert.Equal(FilterKind.Selected, points[2].Kind);
                Assert.Same(points[2], hub.Importer.Auth.Target);
            });
        }

        [Fact]
        public void MainForm2sLastTwoPicksAreTheStakeOutsLineAndTheLastIsTheOneDeleted()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d }, new object[] { "B", 140d, 230d }, new object[] { "C", 90d, 260d });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                List<EntryEventArgs> points = DialogDriver.Field<List<EntryEventArgs>>(screen, "points");
                TapPoint(screen, points[2]);
                Assert.Null(StakeOutTarget.FromSelection(hub.Importer));
                TapPoint(screen, points[1]);
                TapPoint(screen, points[0]);
                StakeOutTarget line = StakeOutTarget.FromSelection(hub.Importer);
                Assert.Equal(RenderMode.Outline, line.Mode);
                Assert.Equal(new[] { 140d, 230d, 90d, 260d }, new[] { line.Start.X, line.Start.Y, line.End.X, line.End.Y });
                Menu(screen, 3);
                Assert.Equal("[87.86]: C", this.messages.Single());
                // B and then A picked make the line that page 3's stake-out opens on once the screen closes.
                TapPoint(screen, points.Find(p => p.Name == "B"));
                TapPoint(screen, points.Find(p => p.Name == "A"));
                screen.Close();
                line = StakeOutTarget.FromSelection(hub.Importer);
                Assert.Equal(new[] { 140d, 230d, 100d, 200d }, new[] { line.Start.X, line.Start.Y, line.End.X, line.End.Y });
            });
        }
    
        // The action menu's commands and their places in the portrait menu.
        private static readonly Dictionary<int, int> MenuPlace = new Dictionary<int, int> { { 1, 0 }, { 6, 1 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 5 } };

        /// <summary>Opens the screen's action menu and picks the command given.</summary>
        private static void Menu(Form screen, int command)
        {
            Func<string, string, string[], int> kept = Logger.Choice;
            Logger.Choice = (text, caption, answers) => MenuPlace[command];
            try
            {
                DialogDriver.Call(screen, "ShowActionMenu");
            }
            finally
            {
                Logger.Choice = kept;
            }
        }

        /// <summary>Pages the detail page forward with the toolbar's last item.</summary>
        private static void PageForward(Form screen)
        {
            DialogDriver.Field<Resco.Controls.CommonControls.ToolbarControl>(screen, "commandToolbar").SelectedIndex = 3;
            DialogDriver.Call(screen, "CommitSelection");
        }

        [Fact]
        public void MainForm2WritesAFieldEditedOnTheDetailPageBackAndRefusesAnEmptyOrTakenNameOrAWrongHeight()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d }, new object[] { "B", 140d, 230d });
            // On the landscape page, lower than its rows.
            DisplayMetrics.Initialize(DeviceModel.Landscape, 640, 480, 2);
            try
            {
                HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
                {
                    Menu(screen, 4);
                    Assert.Equal(1, DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "mainTabs").SelectedIndex);
                    InputBox name = DialogDriver.Field<InputBox>(screen, "headerPanel");
                    HistoryTextBox[] texts = DialogDriver.Field<HistoryTextBox[]>(screen, "fieldItems");
                    Control height = DialogDriver.Field<Control>(screen, "exportOptions");
                    Assert.Equal("B", name.Text);
                    Shot("mainform2-detail");
                    name.Text = " ";
                    PageForward(screen);
                    Assert.Equal(new[] { "[87.88]" }, this.messages);
                    Assert.Equal(0, DialogDriver.Field<int>(screen, "currentPage"));
                    name.Text = "A";
                    PageForward(screen);
                    Assert.Equal("[87.89]: A", this.messages[1]);
                    name.Text = "B7";
                    texts[1].Text = "kerb";
                    height.Text = "1x";
                    PageForward(screen);
                    Assert.Equal("[87.90]", this.messages[2]);
                    height.Text = "12.5";
                    // The page scrolls to the height field.
                    ((ScrollableControl)height.Parent).ScrollControlIntoView(height);
                    Assert.True(height.Parent.ClientRectangle.Contains(height.Bounds));
                    PageForward(screen);
                    Assert.Equal(1, DialogDriver.Field<int>(screen, "currentPage"));
                    Assert.Equal("A", name.Text);
                });
            }
            finally
            {
                DisplayMetrics.Initialize(DeviceModel.Vga, 480, 640, 2);
            }

            EntryEventArgs point = this.Reopen().Project.Points.Cast<EntryEventArgs>().Single(p => p.Name == "B7");
            Assert.Equal("kerb", point.Description);
            Assert.Equal(12.5, point.Position.Z.Value, 6);
            Assert.Equal(140d, point.Position.X);
        }

        [Fact]
        public void MainForm2WritesAnEditBackWhenTheMenuShowsTheMapAndRefusesAnEmptyNameOnce()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d, 149.2109 }, new object[] { "B", 140d, 230d, 150.30167 });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                Menu(screen, 4);
                DialogDriver.Field<HistoryTextBox[]>(screen, "fieldItems")[0].Text = "b-code";
                DialogDriver.Field<Control>(screen, "exportOptions").Text = "151.5";
                Menu(screen, 4);
                Menu(screen, 4);
                Assert.Equal("b-code", DialogDriver.Field<HistoryTextBox[]>(screen, "fieldItems")[0].Text);
                DialogDriver.Field<InputBox>(screen, "headerPanel").Text = "";
                Menu(screen, 4);
                Assert.Equal(new[] { "[87.88]" }, this.messages);
                Menu(screen, 4);
                DialogDriver.Field<InputBox>(screen, "headerPanel").Text = "";
            });

            // The empty name typed last is refused once as the screen closes.
            Assert.Equal(new[] { "[87.88]", "[87.88]" }, this.messages);
            Dictionary<string, EntryEventArgs> stored = this.Reopen().Project.Points.Cast<EntryEventArgs>().ToDictionary(p => p.Name);
            Assert.Equal(new[] { "", "b-code" }, new[] { stored["A"].Code ?? "", stored["B"].Code });
            Assert.Equal(new[] { 149.2109, 151.5 }, new[] { stored["A"].Position.Z.Value, stored["B"].Position.Z.Value });
        }

        [Fact]
        public void MainForm2sTapsAfterTheDetailPageWriteNoPointBackAndAPickLeavesThePointsKind()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d, 149.2109 }, new object[] { "B", 140d, 230d, 150.30167 }, new object[] { "C", 90d, 260d, 150.55195 });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                List<EntryEventArgs> points = DialogDriver.Field<List<EntryEventArgs>>(screen, "points");
                Menu(screen, 4);
                Menu(screen, 4);
                foreach (EntryEventArgs point in points.OrderBy(p => p.Name))
                {
                    TapPoint(screen, point);
                }
                Assert.Equal(new[] { FilterKind.Point, FilterKind.Point, FilterKind.Selected }, points.OrderBy(p => p.Name).Select(p => p.Kind).ToArray());
                // A name typed for the point picked: written with its own kind and its height as it was.
                Menu(screen, 4);
                DialogDriver.Field<InputBox>(screen, "headerPanel").Text = "C7";
                PageForward(screen);
            });

            Dictionary<string, EntryEventArgs> stored = this.Reopen().Project.Points.Cast<EntryEventArgs>().ToDictionary(p => p.Name);
            Assert.Equal(new[] { 149.2109, 150.30167, 150.55195 }, new[] { "A", "B", "C7" }.Select(n => stored[n].Position.Z.Value));
            Assert.All(stored.Values, p => Assert.Equal(FilterKind.Point, p.Kind));
        }

        [Fact]
        public void MainForm2DeletesThePointPickedAfterAskingThenShowsTheNextAndSaysWhenNoneIs()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d }, new object[] { "B", 140d, 230d });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                List<EntryEventArgs> points = DialogDriver.Field<List<EntryEventArgs>>(screen, "points");
                TapPoint(screen, points.Single(p => p.Name == "B"));
                Menu(screen, 4);
                Menu(screen, 3);
                Assert.Equal("[87.86]: B", this.messages.Single());
                Assert.Equal(new[] { "A" }, hub.Importer.Project.Points.Cast<EntryEventArgs>().Select(p => p.Name));
                Assert.Equal("A", DialogDriver.Field<InputBox>(screen, "headerPanel").Text); // the next point
                Menu(screen, 3);
                Assert.Equal("[87.87]", this.messages[1]);
            });

            Assert.Equal(new[] { "A" }, this.Reopen().Project.Points.Cast<EntryEventArgs>().Select(p => p.Name));
        }

        [Fact]
        public void MainForm2sMenuOpensTheNewItemReportSettingsAndExchangeScreens()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d });
            List<Type> opened = new List<Type>();
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                foreach (int command in new[] { 1, 2, 5, 6 })
                {
                    HubDriver.OnDialog(() => Menu(screen, command), dialog => opened.Add(dialog.GetType()));
                }
            });

            Assert.Equal(new[] { typeof(ItemModel), typeof(ChartReportWriter), typeof(DetailScreen), typeof(ExchangeForm) }, opened);
        }
    
        [Fact]
        public void PointsMadeByAMapToolAndStoredByTheGnssScreenAreDrawnOnThePointsScreen()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d });
            HubDriver.RunRow(this.folder, 3, 35, screen => HubDriver.OnDialog(() => DialogDriver.Call(screen, "EditLayerProperties", new Point2D(120d, 220d, 0d, false)), dialog =>
            {
                DialogDriver.Type(dialog, "nameBox", "M1");
                DialogDriver.Call(dialog, "OnOk");
            }));
            HubDriver.RunRow(this.folder, 1, 50, screen =>
            {
                HubDriver.WaitUntil(() => DialogDriver.Field<object>(screen, "currentStatus").ToString() == "Placed");
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "saveButton_Click"), dialog =>
                {
                    DialogDriver.Type(dialog, "nameBox", "G1");
                    DialogDriver.Call(dialog, "OnOk");
                });
            });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, screen =>
            {
                Pump();
                Assert.Superset(new HashSet<string> { "M1", "G1" }, new HashSet<string>(DialogDriver.Field<List<EntryEventArgs>>(screen, "drawn").Select(p => p.Name)));
            });
        }

        [Fact]
        public void MainForm2StoresANewPointWhereTheMapWasTapped()
        {
            this.WriteDrawing(new object[] { "A", 100d, 200d }, new object[] { "B", 140d, 230d });
            HubDriver.RunRow(this.folder, CollectionPage, MainForm2Row, (hub, screen) =>
            {
                ItemListView map = DialogDriver.Field<ItemListView>(screen, "contentPanel");
                Pump();
                int x, y;
                map.ToScreen(120d, 215d, 0, out x, out y);
                map.Tap(new System.Drawing.Point(x, y));
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnAddClick"), dialog =>
                {
                    Assert.IsType<Snapshot>(dialog);
                    DialogDriver.Field<Control>(dialog, "nameBox").Text = "N1";
                    DialogDriver.Call(dialog, "OnOk");
                });
                Assert.Equal(3, DialogDriver.Field<List<EntryEventArgs>>(screen, "points").Count);
            });

            EntryEventArgs point = this.Reopen().Project.Points.Cast<EntryEventArgs>().Single(p => p.Name == "N1");
            Assert.InRange(point.Position.X, 119d, 121d);
            Assert.InRange(point.Position.Y, 214d, 216d);
        }
    }
}
