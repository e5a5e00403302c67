using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using App;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The line/arc panel (CurvePanel) from the hub's stake-out page, driven through its
    /// own handlers on points of the drawing typed by name, and the solving of a line or arc it
    /// rests on (CircleEntry.TrySolve).</summary>
    public class CurvePanelTests : HubTest
    {
        private const int StakeOutPage = 2, CurveRow = 107;

        public CurvePanelTests()
            : base("A18c-")
        {
        }

        private static void Leave(Form screen, string field, string text)
        {
            DialogDriver.Type(screen, field, text);
            DialogDriver.Call(DialogDriver.Field<TouchTextBox>(screen, field), "OnLeave", EventArgs.Empty);
        }

        private static void Show(Form screen, int mode, int page)
        {
            DialogDriver.Field<AmountComboBox>(screen, "selector").SelectedIndex = mode;
            DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = page;
        }

        private static string Result(Form screen)
        {
            return DialogDriver.Field<CaptionLabel>(screen, "resultLabel").Text;
        }

        private static void AssertPoint(double x, double y, Point2D point)
        {
            Assert.Equal(x, point.X, 3);
            Assert.Equal(y, point.Y, 3);
        }

        [Fact]
        public void ArcThroughThreePointsGivesTheStakePointAtEachStation()
        {
            HubDriver.RunRow(this.folder, StakeOutPage, CurveRow, delegate(NavigationForm hub, Form form)
            {
                CurvePanel screen = Assert.IsType<CurvePanel>(form);
                // The arc of radius 50 round (100, 200), counterclockwise from A through B to C,
                // heights 100 at A and 110 at C.
                HubDriver.AddPoint(hub.Importer, "A", new Point2D(150, 200, 100, true));
                HubDriver.AddPoint(hub.Importer, "B", new Point2D(100, 250, 0, false));
                HubDriver.AddPoint(hub.Importer, "C", new Point2D(50, 200, 110, true));
                DialogDriver.Pick(screen, "primarySeries", "A");
                DialogDriver.Pick(screen, "secondarySeries", "B");
                DialogDriver.Pick(screen, "tertiarySeries", "C");
                Show(screen, 1, 2);
                DialogDriver.Type(screen, "leadMarker", "10");
                DialogDriver.Type(screen, "sizeBox", "2");
                DialogDriver.Type(screen, "peerMarker", "0.5");

                // Station 10 is 0.2 rad round; 2 to the right is outward; the height runs from A
                // to C along the arc (157.080) and cursor A takes 0.5 more.
                AssertPoint(100 + 50 * Math.Cos(0.2), 200 + 50 * Math.Sin(0.2), screen.CursorB);
                AssertPoint(100 + 52 * Math.Cos(0.2), 200 + 52 * Math.Sin(0.2), screen.CursorA);
                Assert.Equal(100 + 10 * 10 / (50 * Math.PI), screen.CursorB.Height.Value, 4);
                Assert.Equal(100.5 + 10 * 10 / (50 * Math.PI), screen.CursorA.Height.Value, 4);
                Assert.Contains(hub.Importer.Items2.FormatCoordinate(100 + 52 * Math.Cos(0.2)), Result(screen));
                Assert.Contains(hub.Importer.Items2.FormatLength(50 * Math.PI), Result(screen));

                // The left side mirrors the offset inward.
                ((ICheckable)DialogDriver.Field<Axis>(screen, "autoCheck")).Checked = false;
                AssertPoint(100 + 48 * Math.Cos(0.2), 200 + 48 * Math.Sin(0.2), screen.CursorA);

                // The interval typed in its dialog (offered the arc's length) restarts the station
                // at 0; the menu key then moves it on by 25.
                double offered = 0;
                HubDriver.OnDialog(() => DialogDriver.Call(screen, "OnValueEditRequested"), dialog =>
                {
                    offered = ((InputDialog)dialog).Value;
                    DialogDriver.Field<TouchTextBox>(dialog, "valueField").Text = "25";
                    DialogDriver.Call(dialog, "OnOk");
                });
                Assert.Equal(50 * Math.PI, offered, 3);
                AssertPoint(150, 200, screen.CursorB);
                DialogDriver.Call(screen, "OnNextStation");
                AssertPoint(100 + 50 * Math.Cos(0.5), 200 + 50 * Math.Sin(0.5), screen.CursorB);

                DialogDriver.Call(screen, "OnOk");
                Assert.False(screen.Visible);
                Assert.Equal(DialogResult.OK, screen.DialogResult);
                Assert.Empty(this.messages);
            });
        }

        [Fact]
        public void LineAndArcRoundACentreAndCurvesThatCannotBeBuiltAreRefused()
        {
            HubDriver.RunRow(this.folder, StakeOutPage, CurveRow, delegate(NavigationForm hub, Form form)
            {
                CurvePanel screen = (CurvePanel)form;
                HubDriver.AddPoint(hub.Importer, "P", new Point2D(0, 0, 0, false));
                HubDriver.AddPoint(hub.Importer, "Q", new Point2D(0, 10, 0, false));
                HubDriver.AddPoint(hub.Importer, "R", new Point2D(0, 20, 0, false));
                HubDriver.AddPoint(hub.Importer, "S", new Point2D(5, 5, 0, false));
                // A name no point has: no curve, nothing solved, OK refused with a message.
                DialogDriver.Pick(screen, "primarySeries", "P");
                DialogDriver.Pick(screen, "secondarySeries", "X");
                Show(screen, 0, 2);
                DialogDriver.Type(screen, "leadMarker", "4");
                string refusal = Result(screen);
                DialogDriver.Call(screen, "OnOk");
                Assert.True(screen.Visible);
                Assert.Equal(new[] { refusal }, this.messages);

                // The line from P north to Q: station 4, 3 to the right is east.
                DialogDriver.Pick(screen, "secondarySeries", "Q");
                DialogDriver.Type(screen, "sizeBox", "3");
                AssertPoint(0, 4, screen.CursorB);
                AssertPoint(3, 4, screen.CursorA);
                Assert.NotEqual(refusal, Result(screen));
                // Left, a negative offset is raised to 0 (the toggle gives the side) and an empty
                // interval to its least, 0.001.
                Leave(screen, "sizeBox", "-3");
                AssertPoint(0, 4, screen.CursorA);
                Leave(screen, "intervalBox", "");
                Assert.Equal(0.001, ((IValueEditor)DialogDriver.Field<ValueField>(screen, "intervalBox")).Value, 6);
                DialogDriver.Type(screen, "sizeBox", "3");

                // Round S from P to Q the shorter way is clockwise: the right is inward.
                DialogDriver.Pick(screen, "tertiarySeries", "S");
                Show(screen, 2, 2);
                DialogDriver.Type(screen, "leadMarker", "0");
                AssertPoint(0, 0, screen.CursorB);
                AssertPoint(3 / Math.Sqrt(2), 3 / Math.Sqrt(2), screen.CursorA);
                Assert.Equal(Math.Sqrt(50) * Math.PI / 2, screen.ComputeValue(), 6);

                // Three points on one line give no arc.
                DialogDriver.Pick(screen, "tertiarySeries", "R");
                Show(screen, 1, 2);
                Assert.Equal(refusal, Result(screen));
            });
        }

        [Fact]
        public void LinesAndArcsAreSolvedToTheRightOfTheirWayAndNoCurveIsRefused()
        {
            double x, y, onX, onY;
            Measurement height, onHeight;
            // A line east from (10, 20): right is south.
            CircleEntry line = new CircleEntry { Origin = new Point2D(10, 20, 0, false), SpanStart = 0, SpanEnd = 0 };
            Assert.True(line.TrySolve(5, 2, out x, out y, out height, out onX, out onY, out onHeight));
            Assert.Equal(new[] { 15d, 18d, 15d, 20d }, new[] { x, y, onX, onY });
            // A clockwise arc of radius 10 round the origin from north: station 10π/2 is east,
            // and the right is inward.
            CircleEntry arc = new CircleEntry { Origin = new Point2D(0, 0, 0, false), SpanStart = 10, SpanEnd = Math.PI / 2, ClampEnds = true };
            Assert.True(arc.TrySolve(5 * Math.PI, 4, out x, out y, out height, out onX, out onY, out onHeight));
            Assert.Equal(6, x, 9);
            Assert.Equal(0, y, 9);
            Assert.Equal(10, onX, 9);
            Assert.False(new CircleEntry { SpanStart = -1 }.TrySolve(0, 0, out x, out y, out height, out onX, out onY, out onHeight));
        }
    }
}
