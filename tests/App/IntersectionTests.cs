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
            NavigationForm hub = null;
            string[] first = null, second = null;
            int tabAfterRefusal = -1;
            Point2D target = default(Point2D);
            string targetName = null;
            HubDriver.RunRow(this.folder, 3, 93, shown =>
            {
                hub = shown;
                HubDriver.AddPoint(shown.Importer, "A", new Point2D(0.0, 0.0, 0.0, false));
                HubDriver.AddPoint(shown.Importer, "B", new Point2D(10.0, 0.0, 0.0, false));
            }, (shown, screen) =>
            {
                DialogDriver.Pick(screen, "firstSeries", "A");
                DialogDriver.Type(screen, "startItem", "5");
                Tab(screen, 1);
                DialogDriver.Pick(screen, "titleBox", "B");
                DialogDriver.Type(screen, "pathBox", "3");
                // 5 and 3 round points 10 apart do not meet: refused, back to the second page.
                Tab(screen, 2);
                tabAfterRefusal = DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex;
                DialogDriver.Type(screen, "pathBox", "6.7082039");
                Tab(screen, 2);
                first = Values(screen);
                // A tap near the lower point picks it.
                DialogDriver.Call(screen, "CheckRange", 3.0, -5.0);
                second = Values(screen);
                // The list's first button opens the store-point dialog, named and confirmed here.
                DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "list");
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnCellClick", list, new CellEventArgs(null, null, -1, 0)), dialog =>
                {
                    DialogDriver.Type(dialog, "nameBox", "S1");
                    DialogDriver.Call(dialog, "OnOk");
                });
                // The second button shows the way to the point stored.
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnCellClick", list, new CellEventArgs(null, null, -1, 1)), way =>
                {
                    target = DialogDriver.Field<Point2D>(way, "Target");
                    targetName = DialogDriver.Field<string>(way, "currentKey");
                });
            });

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
            HubDriver.AddPoint(context, "A", new Point2D(0.0, 0.0, 0.0, false));
            HubDriver.AddPoint(context, "B", new Point2D(10.0, 0.0, 0.0, false));
            HubDriver.AddPoint(context, "C", new Point2D(0.0, 10.0, 0.0, false));
            HubDriver.AddPoint(context, "D", new Point2D(10.0, 10.0, 0.0, false));
            NavigationForm hub = new NavigationForm(context);
            NavigationForm.Configuration = context;
            ConfigurationPage screen = new ConfigurationPage(context);
            AmountComboBox mode = DialogDriver.Field<AmountComboBox>(screen, "comboBox");
            DialogDriver.Pick(screen, "firstSeries", "A");
            DialogDriver.Pick(screen, "titleBox", "B");
            Func<Point2D> meet = () =>
            {
                Assert.Null(DialogDriver.Call(screen, "Intersect"));
                return DialogDriver.Field<Point2D>(screen, "leftPage");
            };

            // Rays: bearing 45 from A and 315 from B meet at (5, 5).
            mode.SelectedIndex = 2;
            DialogDriver.Type(screen, "angleEditor", "45");
            DialogDriver.Type(screen, "urlBox", "315");
            Point2D p = meet();
            Assert.Equal(5.0, p.X, 6);
            Assert.Equal(5.0, p.Y, 6);
            // Bearing 225 from A points away: the rays do not meet ahead of their points.
            DialogDriver.Type(screen, "angleEditor", "225");
            Assert.Equal("[190.4]", DialogDriver.Call(screen, "Intersect"));

            // A circle of 5 round A and the ray north from B, moved 6 west (side box checked):
            // the ray runs up x = 4 and meets the circle ahead of B at (4, 3) only.
            mode.SelectedIndex = 1;
            DialogDriver.Type(screen, "startItem", "5");
            DialogDriver.Type(screen, "urlBox", "0");
            DialogDriver.Type(screen, "extraLabel", "6");
            p = meet();
            Assert.Equal(4.0, p.X, 6);
            Assert.Equal(3.0, p.Y, 6);
            Assert.False(DialogDriver.Field<bool>(screen, "isLocked"));

            // Lines A-C moved 2 right (east) and B-D... with B-C (the diagonal) unmoved: (2, 8).
            mode.SelectedIndex = 3;
            DialogDriver.Pick(screen, "secondSeries", "C");
            DialogDriver.Pick(screen, "detailBox", "C");
            ((ICheckable)DialogDriver.Field<Axis>(screen, "optionsBox")).Checked = false;
            DialogDriver.Type(screen, "endItem", "2");
            DialogDriver.Type(screen, "extraLabel", "0");
            p = meet();
            Assert.Equal(2.0, p.X, 6);
            Assert.Equal(8.0, p.Y, 6);
            // A picked point missing is refused.
            DialogDriver.Pick(screen, "detailBox", "nowhere");
            Assert.Equal("[190.5]", DialogDriver.Call(screen, "Intersect"));
            screen.Dispose();
            hub.Dispose();
        }
    }
}
