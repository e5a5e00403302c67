using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The intersection screen (ConfigurationPage): opened from the hub's computations
    /// page, driven through its own handlers on points of the drawing.</summary>
    public class IntersectionTests : HubTest
    {
        public IntersectionTests()
            : base("A19-")
        {
        }

        private static void AddPoint(DataImporter context, string name, double x, double y)
        {
            EntryEventArgs entry = new EntryEventArgs { Name = name, Filter = FilterKind.Point, HasPosition = true };
            entry.Position = new Point2D(x, y, 0.0, false);
            context.Project.Entries.Add(entry);
        }

        private static void Pick(Form screen, string field, string name)
        {
            CurveSeries box = DialogDriver.Field<CurveSeries>(screen, field);
            box.Text = name;
            DialogDriver.Call(box, "OnLeave", EventArgs.Empty);
        }

        private static void Type(Form screen, string field, string text)
        {
            DialogDriver.Field<TouchTextBox>(screen, field).Text = text;
        }

        private static void Tab(Form screen, int index)
        {
            DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = index;
        }

        private static string[] Values(Form screen)
        {
            DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "list");
            return list.DataRows.Cast<Row>().Select(r => r.StringData[3]).ToArray();
        }

        [Fact]
        public void TwoCirclesFromTheHubGiveBothPointsAndTheOneTappedIsStored()
        {
            NavigationForm hub = new NavigationForm(new DataImporter(this.folder));
            NavigationForm.Configuration = hub.Importer;
            string[] first = null, second = null;
            int tabAfterRefusal = -1;
            Point2D target = default(Point2D);
            string targetName = null;
            Timer driver = new Timer { Interval = 50 };
            driver.Tick += delegate
            {
                Form screen = ScreenBase.ActiveScreen;
                if (screen is ConfigurationPage && screen.Visible && first == null)
                {
                    Pick(screen, "firstSeries", "A");
                    Type(screen, "startItem", "5");
                    Tab(screen, 1);
                    Pick(screen, "titleBox", "B");
                    Type(screen, "pathBox", "3");
                    // 5 and 3 round points 10 apart do not meet: refused, back to the second page.
                    Tab(screen, 2);
                    tabAfterRefusal = DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex;
                    Type(screen, "pathBox", "6.7082039");
                    Tab(screen, 2);
                    first = Values(screen);
                    // A tap near the lower point picks it.
                    DialogDriver.Call(screen, "CheckRange", 3.0, -5.0);
                    second = Values(screen);
                    // The list's first button opens the store-point dialog, named and confirmed here.
                    Timer store = new Timer { Interval = 50 };
                    store.Tick += delegate
                    {
                        Form dialog = ScreenBase.ActiveScreen;
                        if (dialog is Snapshot && dialog.Visible)
                        {
                            store.Stop();
                            DialogDriver.Field<TouchTextBox>(dialog, "nameBox").Text = "S1";
                            DialogDriver.Call(dialog, "OnOk");
                        }
                    };
                    store.Start();
                    DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "list");
                    DialogDriver.Call(screen, "OnCellClick", list, new CellEventArgs(null, null, -1, 0));
                    store.Dispose();
                    // The second button shows the way to the point stored.
                    Timer way = new Timer { Interval = 50 };
                    way.Tick += delegate
                    {
                        Form shown = ScreenBase.ActiveScreen;
                        if (shown is CheckoutScreen && shown.Visible)
                        {
                            way.Stop();
                            target = DialogDriver.Field<Point2D>(shown, "Target");
                            targetName = DialogDriver.Field<string>(shown, "currentKey");
                            shown.Close();
                        }
                    };
                    way.Start();
                    DialogDriver.Call(screen, "OnCellClick", list, new CellEventArgs(null, null, -1, 1));
                    way.Dispose();
                    screen.Close();
                }
            };
            hub.Shown += delegate
            {
                AddPoint(hub.Importer, "A", 0.0, 0.0);
                AddPoint(hub.Importer, "B", 10.0, 0.0);
                DialogDriver.Call(hub, "ShowPage", 3);
                driver.Start();
                hub.OpenRow(1);
                driver.Stop();
                hub.Close();
            };
            ScreenBase.ShowModal(hub);
            driver.Dispose();

            DocumentModel format = hub.Importer.Items2;
            Assert.Equal(new[] { "[190.4]" }, this.messages);
            Assert.Equal(1, tabAfterRefusal);
            // 5 round A (0, 0) and 6.708 (the root of 45) round B (10, 0) meet at (4, 3) and (4, -3);
            // the one left of A to B is taken first.
            Assert.Contains(format.FormatCoordinate(4.0), first);
            Assert.Contains(format.FormatCoordinate(3.0), first);
            Assert.Contains(format.FormatCoordinate(-3.0), second);
            EntryEventArgs stored = hub.Importer.Project.Entries.Cast<EntryEventArgs>().First();
            Assert.Equal("S1", stored.Name);
            Assert.Equal(4.0, stored.Position.X, 6);
            Assert.Equal(-3.0, stored.Position.Y, 6);
            Assert.True(stored.IsManual);
            Assert.Equal(4.0, target.X, 6);
            Assert.Equal(-3.0, target.Y, 6);
            Assert.Equal("S1", targetName);
        }

        [Fact]
        public void RaysAndLinesMeetWhereTheirOffsetsAndDirectionsPutThem()
        {
            DataImporter context = new DataImporter(this.folder);
            AddPoint(context, "A", 0.0, 0.0);
            AddPoint(context, "B", 10.0, 0.0);
            AddPoint(context, "C", 0.0, 10.0);
            AddPoint(context, "D", 10.0, 10.0);
            NavigationForm hub = new NavigationForm(context);
            NavigationForm.Configuration = context;
            ConfigurationPage screen = new ConfigurationPage(context);
            AmountComboBox mode = DialogDriver.Field<AmountComboBox>(screen, "comboBox");
            Pick(screen, "firstSeries", "A");
            Pick(screen, "titleBox", "B");
            Func<Point2D> meet = () =>
            {
                Assert.Null(DialogDriver.Call(screen, "Intersect"));
                return DialogDriver.Field<Point2D>(screen, "leftPage");
            };

            // Rays: bearing 45 from A and 315 from B meet at (5, 5).
            mode.SelectedIndex = 2;
            Type(screen, "angleEditor", "45");
            Type(screen, "urlBox", "315");
            Point2D p = meet();
            Assert.Equal(5.0, p.X, 6);
            Assert.Equal(5.0, p.Y, 6);
            // Bearing 225 from A points away: the rays do not meet ahead of their points.
            Type(screen, "angleEditor", "225");
            Assert.Equal("[190.4]", DialogDriver.Call(screen, "Intersect"));

            // A circle of 5 round A and the ray north from B, moved 6 west (side box checked):
            // the ray runs up x = 4 and meets the circle ahead of B at (4, 3) only.
            mode.SelectedIndex = 1;
            Type(screen, "startItem", "5");
            Type(screen, "urlBox", "0");
            Type(screen, "extraLabel", "6");
            p = meet();
            Assert.Equal(4.0, p.X, 6);
            Assert.Equal(3.0, p.Y, 6);
            Assert.False(DialogDriver.Field<bool>(screen, "isLocked"));

            // Lines A-C moved 2 right (east) and B-D... with B-C (the diagonal) unmoved: (2, 8).
            mode.SelectedIndex = 3;
            Pick(screen, "secondSeries", "C");
            Pick(screen, "detailBox", "C");
            ((ICheckable)DialogDriver.Field<Axis>(screen, "optionsBox")).Checked = false;
            Type(screen, "endItem", "2");
            Type(screen, "extraLabel", "0");
            p = meet();
            Assert.Equal(2.0, p.X, 6);
            Assert.Equal(8.0, p.Y, 6);
            // A picked point missing is refused.
            Pick(screen, "detailBox", "nowhere");
            Assert.Equal("[190.5]", DialogDriver.Call(screen, "Intersect"));
            screen.Dispose();
            hub.Dispose();
        }
    }
}
