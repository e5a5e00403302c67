using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using App;
using Xunit;

namespace Tests.App
{
    using Geometry = global::App.Geometry;

    public class GeometryTests
    {
        const double Eps = 1e-9;

        [Fact]
        public void CircleThroughThreePointsAndNoneThroughALine()
        {
            double cx, cy, r;
            Assert.True(Geometry.SolveQuadratic(105, 200, 100, 205, 95, 200, out cx, out cy, out r));
            Assert.Equal(100, cx, 9);
            Assert.Equal(200, cy, 9);
            Assert.Equal(5, r, 9);
            Assert.False(Geometry.SolveQuadratic(0, 0, 1, 1, 2, 2, out cx, out cy, out r));
        }

        [Fact]
        public void ProjectionGivesFootStationAndOffsetPositiveToTheRight()
        {
            double fx, fy, along, across;
            Assert.True(Geometry.SolveTangentParams(0, 0, 10, 0, 3, -4, out fx, out fy, out along, out across));
            Assert.Equal(3, fx, 9);
            Assert.Equal(0, fy, 9);
            Assert.Equal(3, along, 9);
            Assert.Equal(4, across, 9);
            Geometry.SolveTangentParams(0, 0, 10, 0, 3, 4, out fx, out fy, out along, out across);
            Assert.Equal(-4, across, 9);

            // PointAlong is the inverse: station 3, offset 4 to the right.
            double x, y, ux, uy;
            Geometry.PointAlong(0, 0, 10, 0, 3, 4, out x, out y, out ux, out uy);
            Assert.Equal(3, x, 9);
            Assert.Equal(-4, y, 9);

            Assert.False(Geometry.SolveTangentParams(1, 1, 1, 1, 3, 4, out fx, out fy, out along, out across));
        }

        [Fact]
        public void DirectionNormalAndLengthOfTwoPoints()
        {
            double ux, uy, nx, ny, length;
            Geometry.GetCircleAngles(1, 1, 4, 5, out ux, out uy, out nx, out ny, out length);
            Assert.Equal(0.6, ux, 9);
            Assert.Equal(0.8, uy, 9);
            Assert.Equal(-0.8, nx, 9);
            Assert.Equal(0.6, ny, 9);
            Assert.Equal(5, length, 9);
        }

        [Fact]
        public void AnglesBearingsAndTheirRanges()
        {
            Assert.Equal(Math.PI / 2, Geometry.ComputeAngle(0, 1), 9);
            Assert.Equal(Math.PI / 2, Geometry.Bearing(1, 0), 9);
            Assert.Equal(3 * Math.PI / 2, Geometry.Bearing(0, 0, -2, 0), 9);
            Assert.Equal(0, Geometry.HeadingToAngle(Math.PI / 2), 9);
            Assert.Equal(3 * Math.PI / 2, Geometry.NormalizeAngle(-Math.PI / 2, ExponentKind.FullCircle), 9);
            Assert.Equal(2 * Math.PI, Geometry.NormalizeAngle(0, ExponentKind.Positive), 9);
            // Turned clockwise from the first point (north) to the second (east): a quarter turn.
            var station = new Point2D(0, 0, 0, false);
            Assert.Equal(Math.PI / 2, Geometry.AngleBetween(station, new Point2D(0, 5, 0, false), new Point2D(5, 0, 0, false)), 9);
        }

        [Fact]
        public void ArcsFromSignedRadiusAndTheirLengths()
        {
            double cx, cy, r, start, end;
            bool ccw, clockwise;
            // A counterclockwise quarter circle of radius 10 from east to north round the origin.
            Assert.True(Geometry.TryGetArc(10, 0, 0, 10, 10, out cx, out cy, out r, out start, out end, out ccw));
            Assert.Equal(0, cx, 9);
            Assert.Equal(0, cy, 9);
            Assert.True(ccw);
            Assert.Equal(Math.PI / 2, start, 9);
            Assert.Equal(1, Math.Cos(end), 9);
            // Bearings turn the other way, so the counterclockwise flag stands in the clockwise place.
            Assert.Equal(5 * Math.PI, Geometry.ArcLength(start, end, r, ccw), 9);

            // The same chord clockwise has its centre on the right.
            Assert.True(Geometry.GetArc(10, 0, 0, 10, -10, out cx, out cy, out r, out start, out end, out clockwise));
            Assert.True(clockwise);
            Assert.Equal(10, cx, 9);
            Assert.Equal(10, cy, 9);
            Assert.Equal(5 * Math.PI, Geometry.ArcLength(start, end, r, clockwise), 9);
            Assert.Equal(15 * Math.PI, Geometry.ArcLength(start, end, r, !clockwise), 9);

            // A radius shorter than half the chord gives no arc.
            Assert.False(Geometry.GetArc(0, 0, 30, 0, 10, out cx, out cy, out r, out start, out end, out clockwise));
        }

        [Fact]
        public void CirclesAndLinesMeet()
        {
            Point2D first, second;
            Assert.Equal(2, Geometry.CircleIntersections(new Point2D(0, 0, 0, false), 5, new Point2D(8, 0, 0, false), -5, out first, out second));
            Assert.Equal(4, first.X, 9);
            Assert.Equal(3, first.Y, 9);
            Assert.Equal(-3, second.Y, 9);
            Assert.Equal(0, Geometry.CircleIntersections(new Point2D(0, 0, 0, false), 1, new Point2D(8, 0, 0, false), 1, out first, out second));

            // The radial line from a point through the centre meets the circle twice; the nearer
            // point comes first.
            double x1, y1, x2, y2;
            bool on1, on2;
            Assert.Equal(2, Geometry.IntersectCircle(20, 0, 0, 0, 0, 0, 10, 0, Math.PI, false, out x1, out y1, out on1, out x2, out y2, out on2));
            Assert.Equal(10, x1, 9);
            Assert.Equal(-10, x2, 9);
            Assert.True(on1);
            Assert.True(on2);

            double x, y;
            bool onSegment;
            Assert.True(Geometry.IntersectLines(0, 0, 10, 0, 5, -5, 5, 5, out x, out y, out onSegment));
            Assert.Equal(5, x, 9);
            Assert.True(onSegment);
            Assert.True(Geometry.IntersectLines(0, 0, 1, 0, 5, -5, 5, 5, out x, out y, out onSegment));
            Assert.False(onSegment);
            bool parallel;
            Assert.False(Geometry.TryIntersectLines(0, 0, 1, 0, 0, 1, 1, 1, out x, out y, out parallel));
            Assert.True(parallel);
        }

        [Fact]
        public void ClosedOutlineGivesAreaPerimeterCentroidAndMeanHeight()
        {
            var points = new ArrayList
            {
                new Point2D(100, 100, 10, true), new Point2D(110, 100, 12, true),
                new Point2D(110, 110, 12, true), new Point2D(100, 110, 10, true), new Point2D(100, 100, 10, true)
            };
            double area, length;
            Measurement height;
            Point2D centroid;
            Assert.True(Geometry.FitCircle(points, null, true, out area, out length, out height, out centroid));
            Assert.Equal(100, area, 9);
            Assert.Equal(40, length, 9);
            Assert.Equal(105, centroid.X, 9);
            Assert.Equal(105, centroid.Y, 9);
            Assert.True(height.IsSet);
            Assert.Equal(10.8, height.Value, 9);
        }

        [Fact]
        public void StandardDeviationIsTheSampleOne()
        {
            Assert.Equal(2.138089935, Geometry.StandardDeviation(new ArrayList { 2.0, 4.0, 4.0, 4.0, 5.0, 5.0, 7.0, 9.0 }), 8);
            Assert.Equal(0, Geometry.StandardDeviation(new ArrayList { 3.0 }));
        }

        [Fact]
        public void LengthsAndAnglesAreWrittenAndReadInTheirUnits()
        {
            CultureInfo kept = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Assert.Equal("1.000 " + Strings.Get(100404), Geometry.FormatLength(1609.344, 4, 3, true));
                Assert.Equal("10.00", Geometry.FormatLength(3.048, 1, 2, false));
                Assert.Equal("1.0 " + Strings.Get(100403) + "²", Geometry.FormatArea(1e6, 3, 1, true));
                Assert.Equal("270.0°", Geometry.FormatAngle(-Math.PI / 2, 0, EditMode.Azimuth, 1, false, true));
                Assert.Equal("-100.0 " + Strings.Get(100406), Geometry.FormatAngle(-Math.PI / 2, 1, EditMode.Azimuth, 1, true, true));
                Assert.Equal("5.0%", Geometry.FormatSlope(0.05, 0, 0, 1, true));
                bool invalid;
                Assert.Equal(30.48, Geometry.ParseLength("100,0", 1, out invalid), 9);
                Assert.False(invalid);
                Geometry.ParseLength("x", 0, out invalid);
                Assert.True(invalid);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = kept;
            }
        }
    }
}
