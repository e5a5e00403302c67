using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App;
using App.Resources;
using Resco.Controls.AdvancedList;
using Xunit;

namespace Tests.App
{
    /// <summary>The list screens (the alignment's elements, the list page, the point editor) as
    /// the hub's rows open them, driven through their own handlers.</summary>
    public class ListScreensTests : FolderTest
    {
        public ListScreensTests()
            : base("A21-")
        {
        }

        private string DrawingPath { get { return Path.Combine(this.folder, "Drawing." + DataImporter.DrawingExtension); } }

        /// <summary>A drawing with an active alignment, written through the program's record
        /// writers (the program makes none itself): a straight of 100 m east from the origin, an
        /// arc of radius 200 and 50 m, a transition from straight to radius 200 over 40 m, and a
        /// grade over 190 m.</summary>
        private void SaveAlignment()
        {
            DataImporter context = new DataImporter(this.folder);
            Assert.True(context.OpenDrawing(this.DrawingPath));
            PendingAction alignment = new PendingAction(context, "A1");
            alignment.Active = true;
            alignment.Write(context.Storage);
            context.Quest.Add(alignment);
            CircularMotionState straight = new CircularMotionState(alignment.Id2);
            straight.StartHeading = Math.PI / 2;
            straight.Length = 100d;
            PrimaryRecordBase arc = new PrimaryRecordBase(alignment.Id2);
            arc.StartPoint.X = 100d;
            arc.StartHeading = Math.PI / 2;
            arc.StartTime = 100d;
            arc.Length = 50d;
            arc.Radius = 200d;
            AmountRecord transition = new AmountRecord(alignment.Id2);
            transition.StartPoint.X = 150d;
            transition.StartPoint.Y = 6d;
            transition.StartHeading = Math.PI / 2;
            transition.StartTime = 150d;
            transition.Length = 40d;
            transition.EndRadius = 200d;
            alignment.Horizontal.AddRange(new object[] { straight, arc, transition });
            StraightTrackSegment grade = new StraightTrackSegment(alignment.Id2);
            grade.Length = 190d;
            alignment.Vertical.Add(grade);
            this.SaveEntries(context);
            context.SaveDrawing();
            DataImporter again = new DataImporter(this.folder);
            Assert.True(again.OpenDrawing(this.DrawingPath));
            Assert.Equal(1, again.Quest.Count);
            Assert.Equal(3, ((PendingAction)again.Quest.GetItem(0)).Horizontal.Count);
        }

        /// <summary>Two points, each with a name, code, description and position.</summary>
        private void SaveEntries(DataImporter context)
        {
            foreach (string name in new[] { "P1", "P2" })
            {
                EntryEventArgs entry = new EntryEventArgs();
                entry.Name = name;
                entry.Code = "C" + name;
                entry.Description = "D" + name;
                entry.Position = new Point2D(name == "P1" ? 10d : 40d, 20d, 5d, true);
                entry.HasPosition = true;
                entry.Filter = FilterKind.Point;
                entry.Store(context.Storage);
                context.Project.Entries.Insert(0, entry);
            }
        }

        private static bool Inside(BoundingBox inner, BoundingBox outer)
        {
            return inner.MinX >= outer.MinX && inner.MaxX <= outer.MaxX && inner.MinY >= outer.MinY && inner.MaxY <= outer.MaxY;
        }

        [Fact]
        public void AlignmentRowListsTheElementsAndZoomsThePlanToTheOneChosen()
        {
            SaveAlignment();
            string[] labels = ResourceStrings.GetStrings(127);
            HubDriver.RunRow(this.folder, 4, 84, delegate(Form screen)
            {
                PagedListView view = Assert.IsType<PagedListView>(screen);
                DocumentModel profile = NavigationForm.Instance.Importer.Items2;
                DateCellSet list = DialogDriver.Field<DateCellSet>(view, "recordList");
                Assert.Equal(3, list.DataRows.Count);
                Assert.Equal(new[] { "", labels[4], labels[5] + profile.FormatValue(100d) }, list.DataRows[0].StringData);
                Assert.Equal(new[] { "", labels[6], labels[7] + profile.FormatValue(200d) }, list.DataRows[1].StringData);
                Assert.Equal(new[] { "", labels[8], labels[9] + Math.Sqrt(8000d).ToString("") }, list.DataRows[2].StringData);

                // The plan first shows the whole course, then the element chosen.
                ItemListView plan = DialogDriver.Field<ItemListView>(view, "WizardHost");
                MotionStateBase straight = (MotionStateBase)list.DataRows[0].Tag;
                BoundingBox whole = plan.GetVisibleBounds();
                Assert.True(Inside(straight.GetBounds(), whole));
                Assert.True(whole.MaxX >= 180d);
                list.ActiveRowIndex = 0;
                BoundingBox shown = plan.GetVisibleBounds();
                Assert.True(Inside(straight.GetBounds(), shown));
                Assert.True(shown.MaxX < 150d);
            });
        }

        [Fact]
        public void TheVerticalRowAndTheMainMapsAlignmentButtonListTheActiveAlignmentsElements()
        {
            SaveAlignment();
            HubDriver.RunRow(this.folder, 4, 85, screen =>
                Assert.IsType<StraightTrackSegment>(DialogDriver.Field<DateCellSet>(screen, "recordList").DataRows.Cast<Row>().Single().Tag));
            int listed = 0;
            HubDriver.RunRow(this.folder, 2, 90, screen =>
            {
                DialogDriver.Field<Resco.Controls.CommonControls.ToolbarControl>(screen, "toolbar").SelectedIndex = 3; // the alignment
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnToolbarItemClick"),
                    elements => listed = DialogDriver.Field<DateCellSet>(elements, "recordList").DataRows.Count);
            });
            Assert.Equal(3, listed);
        }

        [Fact]
        public void AnAlignmentWithoutElementsShowsTheMessageRow()
        {
            string[] labels = ResourceStrings.GetStrings(127);
            HubDriver.RunRow(this.folder, 4, 85, delegate(Form screen)
            {
                DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "recordList");
                Assert.Equal(1, list.DataRows.Count);
                Assert.Equal(new[] { labels[3], "" }, list.DataRows[0].StringData);
                Assert.Null(list.DataRows[0].Tag);
            });
        }

        [Fact]
        public void ListPageShowsThePointsOnItsMapAndThePickedOnesRows()
        {
            SaveAlignment();
            string[] labels = ResourceStrings.GetStrings(58);
            HubDriver.RunRow(this.folder, 4, 86, delegate(Form screen)
            {
                ListPage page = Assert.IsType<ListPage>(screen);
                DocumentModel profile = NavigationForm.Instance.Importer.Items2;
                ItemListView map = DialogDriver.Field<ItemListView>(page, "Scroller");
                Assert.True(map.Visible);
                map.Refresh();
                ArrayList drawn = DialogDriver.Field<ArrayList>(page, "drawnItems");
                Assert.Equal(new[] { "P2", "P1" }, drawn.Cast<EntryEventArgs>().Select(entry => entry.Name));

                // A point picked on the map: its rows on the second tab; no offsets without a
                // position on the map.
                DialogDriver.Call(page, "OnScrollerPointSelected", map, 1);
                Assert.Equal("", DialogDriver.Field<Control>(page, "ZoomRange").Text);
                Resco.Controls.CommonControls.TabControl tabs = DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(page, "PageTabs");
                tabs.SelectedIndex = 1;
                DateCellSet rows = DialogDriver.Field<DateCellSet>(page, "Renderer");
                Assert.Equal(new[] { "P1", "CP1", "DP1", "", profile.FormatCoordinate(10d), profile.FormatCoordinate(20d), profile.FormatHeight(5d) },
                    rows.DataRows.Cast<Row>().Select(row => row.StringData[2]));

                // The display format field takes a whole number, not a sign, and gives it to
                // the position source once left.
                tabs.SelectedIndex = 0;
                Control format = DialogDriver.Field<Control>(page, "PreviewHost");
                KeyPressEventArgs minus = new KeyPressEventArgs('-');
                DialogDriver.Call(format, "OnKeyPress", minus);
                Assert.True(minus.Handled);
                format.Text = "3";
                DialogDriver.Call(format, "OnLeave", EventArgs.Empty);
                Assert.Equal(3, NavigationForm.Instance.PositionSource.DisplayFormat);

                // The objects view lists the alignments.
                DialogDriver.Call(page, "OnFooterLineClick");
                CatalogSource objects = DialogDriver.Field<CatalogSource>(page, "Selector");
                Assert.True(objects.Visible);
                Assert.False(map.Visible);
                Assert.Equal(new[] { "A1" }, objects.Items);
                Assert.True(objects.Top >= DialogDriver.Field<Control>(page, "FooterLine").Bottom); // not under the view buttons
            });
        }

        [Fact]
        public void TheEntriesAndTheListPageOpenOnTheDrawingsExtent()
        {
            BoundingBox points;
            points.MinX = 500000d;
            points.MinY = 5500000d;
            points.MaxX = 500050d;
            points.MaxY = 5500100d;
            foreach (string map in new[] { "itemList", "Scroller" }) // HostDialog's, ListPage's
            {
                HubDriver.RunRow(this.folder, 4, map == "itemList" ? 76 : 86, hub =>
                {
                    HubDriver.AddPoint(hub.Importer, "F1", new Point2D(points.MinX, points.MinY, 0d, false));
                    HubDriver.AddPoint(hub.Importer, "F2", new Point2D(points.MaxX, points.MaxY, 0d, false));
                }, (hub, screen) => Assert.True(Inside(points, DialogDriver.Field<ItemListView>(screen, map).GetVisibleBounds())));
            }
        }

        [Fact]
        public void ThePickedPointsDistanceDirectionAndOffsetsFromThePositionAreShown()
        {
            // A drawing projected in transverse Mercator, and a point 30 m north, 40 m east and
            // 2 m above where the receiver's position falls.
            const double Latitude = 0.83, Longitude = 0.33, Height = 150.0;
            DataImporter context = new DataImporter(this.folder);
            context.Chat.IsProjectionSet = true;
            context.Chat.CentralMeridian = 19.0;
            context.Chat.FalseEasting = 500000.0;
            context.Chat.Save(context.SettingsFile);
            Assert.True(context.OpenDrawing(this.DrawingPath));
            double easting, northing;
            Measurement elevation;
            Assert.True(context.Clock.TryConvert(Latitude, Longitude, Height, out easting, out northing, out elevation));
            EntryEventArgs point = new EntryEventArgs();
            point.Name = "T";
            point.Position = new Point2D(easting + 40.0, northing + 30.0, elevation.Value + 2.0, true);
            point.HasPosition = true;
            point.Store(context.Storage);
            context.Project.Entries.Insert(0, point);
            context.SaveDrawing();

            HubDriver.RunRow(this.folder, 4, 86, delegate(Form screen)
            {
                DocumentModel profile = NavigationForm.Instance.Importer.Items2;
                BoundsInfo position = default(BoundsInfo);
                position.Latitude = Latitude;
                position.Longitude = Longitude;
                position.Altitude = Height;
                NavigationForm.Instance.PositionSource.Position = position;
                ItemListView map = DialogDriver.Field<ItemListView>(screen, "Scroller");
                map.Refresh();
                DialogDriver.Call(screen, "OnScrollerPointSelected", map, 0);

                Assert.Equal(profile.FormatDistance(50.0), DialogDriver.Field<Control>(screen, "ZoomRange").Text);
                // the bearing from north by hand: atan(40 / 30) = 53.130102 degrees
                Assert.Equal(profile.FormatHorizontalAngle(53.130102 * Math.PI / 180.0, true), DialogDriver.Field<Control>(screen, "AngleRange").Text);
                Assert.Equal(profile.FormatDistance(30.0), DialogDriver.Field<string>(DialogDriver.Field<object>(screen, "CenterVector"), "valueText"));
                Assert.Equal(profile.FormatDistance(40.0), DialogDriver.Field<string>(DialogDriver.Field<object>(screen, "ScrollVector"), "valueText"));
                Assert.Equal(profile.FormatHeight(2.0), DialogDriver.Field<string>(DialogDriver.Field<object>(screen, "DragVector"), "valueText"));
                // the value buttons are wide enough for their value's number
                ActionButton2 east = DialogDriver.Field<ActionButton2>(screen, "ScrollVector");
                Assert.True(TextRenderer.MeasureText(profile.FormatDistance(40.0, false), east.Style).Width < east.Width);
                // the north, east and up value buttons are alike
                Assert.All(new[] { "CenterVector", "DragVector" }, name => Assert.Equal(east.Size, DialogDriver.Field<Control>(screen, name).Size));
            });
        }

        [Fact]
        public void TheVerticalCourseIsDrawnAndSpansItsStations()
        {
            PendingAction alignment = new PendingAction(new DataImporter(this.folder), "");
            StraightTrackSegment first = new StraightTrackSegment(0);
            first.Start.X = 20d;
            first.Length = 30d;
            StraightTrackSegment second = new StraightTrackSegment(0);
            second.Start.X = 50d;
            second.Length = 25d;
            alignment.Vertical.AddRange(new object[] { second, first });
            ItemListView view = new ItemListView(OptionLimit.None, PlotUnit.Default);
            ArrayList drawn = new ArrayList();
            double start, end;
            alignment.UpdateTrackSegments(view, drawn, out start, out end);
            Assert.Equal(2, drawn.Count);
            Assert.Equal(20d, start);
            Assert.Equal(75d, end);
        }
    }
}
