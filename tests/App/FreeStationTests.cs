using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The free station (ItemDetailsView) from the hub's computations page: a resection
    /// from three known points, typed reading by reading, worked out and set up as the station.</summary>
    public class FreeStationTests : HubTest
    {
        // The station (500, 500), its ground mark at height 100, the instrument 1.6 m above it and
        // its circle turned by 0.3 rad; the targets 1.5 m above the points. From P2 to P3 the
        // direction turns back (counterclockwise).
        private const double StationX = 500, StationY = 500, StationHeight = 100, Orientation = 0.3;
        private const double InstrumentHeight = 1.6, TargetHeight = 1.5;
        private static readonly string[] Names = { "P1", "P2", "P3" };
        private static readonly double[] X = { 600, 450, 690 }, Y = { 700, 300, 650 }, Z = { 103.2, 98.7, 101.05 };

        public FreeStationTests()
            : base("A19-")
        {
        }

        private static string Degrees(double radians)
        {
            return (radians * 180.0 / Math.PI).ToString("0.#########", CultureInfo.CurrentCulture);
        }

        /// <summary>Types the reading to point i (the name given) and adds it.</summary>
        private static void Read(Form screen, string name, int i)
        {
            double bearing = Math.Atan2(X[i] - StationX, Y[i] - StationY);
            double horizontal = Math.Sqrt((X[i] - StationX) * (X[i] - StationX) + (Y[i] - StationY) * (Y[i] - StationY));
            // The reading's own height difference leaves out the earth's curvature less refraction
            // (coefficient 0.13, radius 6378 km), which the reduction adds.
            double vertical = Z[i] + TargetHeight - (StationHeight + InstrumentHeight) - 0.87 * horizontal * horizontal / (2 * 6378000.0);
            DialogDriver.Type(screen, "pointBox", name);
            DialogDriver.Type(screen, "directionBox", Degrees(bearing - Orientation + 2 * Math.PI));
            DialogDriver.Type(screen, "zenithBox", Degrees(Math.Atan2(horizontal, vertical)));
            DialogDriver.Type(screen, "distanceBox", "");
            DialogDriver.Type(screen, "targetHeightBox", TargetHeight.ToString(CultureInfo.CurrentCulture));
            DialogDriver.Call(screen, "OnAddReading");
        }

        [Fact]
        public void ResectionFromThreeKnownPointsSetsTheStationUp()
        {
            NavigationForm hub = null;
            int pageAfterRefusal = -1, rowsAfterRefusal = -1;
            string[] result = null;
            DialogResult closed = DialogResult.None;
            HubDriver.RunRow(this.folder, 3, 94, shown =>
            {
                hub = shown;
                for (int i = 0; i < 3; i++)
                {
                    HubDriver.AddPoint(shown.Importer, Names[i], new Point2D(X[i], Y[i], Z[i], true));
                }
            }, (shown, screen) =>
            {
                Resco.Controls.CommonControls.TabControl tabs = DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "mainTabs");
                // No station is set up: the heights page comes first.
                Assert.Equal(1, tabs.SelectedIndex);
                DialogDriver.Type(screen, "firstValueBox", InstrumentHeight.ToString(CultureInfo.CurrentCulture));
                DialogDriver.Call(screen, "OnThirdAction");
                Assert.Equal(2, tabs.SelectedIndex);
                // A point the drawing lacks is refused; one reading fixes no station.
                Read(screen, "P9", 0);
                Read(screen, "P1", 0);
                DialogDriver.Call(screen, "OnThirdAction");
                pageAfterRefusal = tabs.SelectedIndex;
                rowsAfterRefusal = DialogDriver.Field<DateCellSet>(screen, "listMain").DataRows.Count;
                Read(screen, "P2", 1);
                Read(screen, "P3", 2);
                DialogDriver.Call(screen, "OnThirdAction");
                result = DialogDriver.Field<DateCellSet>(screen, "dateBoxTwo").DataRows.Cast<Row>().Select(r => r.StringData[3]).ToArray();
                // Next sets the station up and shows the check page; next again closes.
                DialogDriver.Call(screen, "OnThirdAction");
                Assert.Equal(4, tabs.SelectedIndex);
                DialogDriver.Call(screen, "OnThirdAction");
                closed = screen.DialogResult;
            });

            Assert.Equal(new[] { "[99.16]", "[99.9]" }, this.messages);
            Assert.Equal(2, pageAfterRefusal);
            Assert.Equal(1, rowsAfterRefusal);
            DocumentModel format = hub.Importer.Items2;
            Assert.Equal(format.FormatCoordinate(StationX), result[0]);
            Assert.Equal(format.FormatCoordinate(StationY), result[1]);
            Assert.Equal(format.FormatHeight(StationHeight), result[2]);
            FrameDecoder station = hub.Importer.Channel;
            Assert.True(station.IsActive);
            Assert.Equal(StationX, station.Origin.X, 6);
            Assert.Equal(StationY, station.Origin.Y, 6);
            Assert.Equal(StationHeight, station.Origin.Z.Value, 2);
            Assert.Equal(Orientation, station.Orientation, 6);
            Assert.Equal(InstrumentHeight, station.InstrumentHeight, 5);
            Assert.Equal(DialogResult.OK, closed);
        }

        [Fact]
        public void APointCheckedFromTheStationIsShownAgainstIt()
        {
            DataImporter context = new DataImporter(this.folder);
            NavigationForm hub = new NavigationForm(context);
            NavigationForm.Configuration = context;
            context.Channel.Origin = new Point2D(StationX, StationY, StationHeight, true);
            context.Channel.InstrumentHeight = (float)InstrumentHeight;
            context.Channel.Orientation = Orientation;
            context.Channel.IsActive = true;
            ItemDetailsView screen = new ItemDetailsView(context, hub.CurrentContext);
            DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "mainTabs").SelectedIndex = 4;
            DateCellSet list = DialogDriver.Field<DateCellSet>(screen, "dateBoxOne");
            Func<int, string> value = row => list.DataRows[row].StringData[3];
            // Nothing measured yet: no values.
            Assert.All(Enumerable.Range(0, list.DataRows.Count), row => Assert.Equal("", value(row)));

            // A reading to the point 30 m east and 40 m north, 2 m above the instrument.
            DialogDriver.Call(screen, "Check", Math.Atan2(30, 40) - Orientation, Math.Atan2(50, 2), new Measurement(Math.Sqrt(2504), true), TargetHeight);
            DocumentModel format = context.Items2;
            Assert.Equal(format.FormatDistance(50), value(0));
            Assert.Equal(format.FormatDistance(Math.Sqrt(2500 + 2.1 * 2.1)), value(1));
            Assert.Equal(format.FormatGalDistance(-2.1), value(2));
            Assert.Equal(format.FormatAngle(Math.Atan2(40, 30)), value(4));
            // From a station without a height the rows that rest on heights stay blank.
            context.Channel.Origin = new Point2D(StationX, StationY, 0, false);
            DialogDriver.Call(screen, "Check", Math.Atan2(30, 40) - Orientation, Math.Atan2(50, 2), new Measurement(Math.Sqrt(2504), true), TargetHeight);
            Assert.Equal(format.FormatDistance(50), value(0));
            Assert.All(new[] { 1, 2, 5, 6 }, row => Assert.Equal("", value(row)));
            // The coordinates page of the list shows where the point is (outside UTM, Y first).
            DialogDriver.Field<AmountComboBox>(screen, "dropdownMain").SelectedIndex = 1;
            Assert.Equal(format.FormatCoordinate(StationY + 40), value(6));
            Assert.Equal(format.FormatCoordinate(StationX + 30), value(7));
            screen.Dispose();
            hub.Dispose();
        }
    }
}
