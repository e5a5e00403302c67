using System;
using App;
using Xunit;

namespace Tests.App
{
    using Geometry = global::App.Geometry;

    // The station computations the free station rests on, on a worked example: the station
    // (500, 500) sees P1 (600, 700), P2 (700, 450) and P3 (450, 300), its circle turned by 0.3 rad.
    public class ComputationTests
    {
        static readonly double[] X = { 600, 700, 450 };
        static readonly double[] Y = { 700, 450, 300 };
        const double Orientation = 0.3;

        static double Direction(int i)
        {
            return Geometry.NormalizeAngle(Geometry.Bearing(500, 500, X[i], Y[i]) - Orientation);
        }

        static double Range(int i)
        {
            return Geometry.CenterDistance(500, 500, X[i], Y[i]);
        }

        [Fact]
        public void ResectionFromTheAnglesBetweenThreeKnownPoints()
        {
            double alpha = Geometry.NormalizeAngle(Direction(1) - Direction(0));
            double beta = Geometry.NormalizeAngle(Direction(2) - Direction(1));
            double x, y;
            Assert.True(GeodeticMath.TryIntersectBearings(X[0], Y[0], X[1], Y[1], X[2], Y[2], alpha, beta, out x, out y));
            Assert.Equal(500, x, 6);
            Assert.Equal(500, y, 6);
            // Station and points on one circle (the danger circle): no station.
            Assert.False(GeodeticMath.TryIntersectBearings(-5, 0, 0, 5, 5, 0, Math.PI / 4, Math.PI / 4, out x, out y));
        }

        [Fact]
        public void StationFromTwoReadingsTakesTheCrossingThatSeesThePointsInTheirOrder()
        {
            double x, y;
            Measurement r1 = new Measurement(Range(0), true);
            Measurement r2 = new Measurement(Range(1), true);
            Assert.True(GeodeticMath.TryComputeArcPoint(X[0], Y[0], X[1], Y[1], Direction(0), r1, Direction(1), r2, out x, out y));
            Assert.Equal(500, x, 6);
            Assert.Equal(500, y, 6);
            // One distance and the angle between the directions.
            Assert.True(GeodeticMath.TryComputeArcPoint(X[0], Y[0], X[1], Y[1], Direction(0), default(Measurement), Direction(1), r2, out x, out y));
            Assert.Equal(500, x, 6);
            Assert.Equal(500, y, 6);
            Assert.False(GeodeticMath.TryComputeArcPoint(X[0], Y[0], X[1], Y[1], Direction(0), default(Measurement), Direction(1), default(Measurement), out x, out y));
        }

        [Fact]
        public void LeastSquaresStationFromAnglesAndDistances()
        {
            LeastSquaresSolver solver = new LeastSquaresSolver();
            Matrix station = solver.AddUnknown(1, 510, 490);
            for (int i = 0; i < 3; i++)
            {
                solver.AddFixed(i + 2, X[i], Y[i]);
                // The distances are 2 cm off in turn, so the station comes out with deviations.
                solver.AddDistance(1, i + 2, Range(i) + (i - 1) * 0.02, 1.0);
                if (i > 0)
                {
                    solver.AddAngle(2, 1, i + 2, Geometry.NormalizeAngle(Direction(i) - Direction(0)), 1e4);
                }
            }
            Assert.True(solver.Solve(true));
            Assert.Equal(500, station.X, 1);
            Assert.Equal(500, station.Y, 1);
            Assert.True(station.StdDevX > 0 && station.StdDevX < 0.05);

            // Two angles alone fix no station with one known point less.
            LeastSquaresSolver few = new LeastSquaresSolver();
            Matrix lone = few.AddUnknown(1, 510, 490);
            few.AddFixed(2, X[0], Y[0]);
            few.AddAngle(2, 1, 2, 0.0, 1.0);
            Assert.False(few.Solve(true));
            Assert.Equal(510, lone.X);
        }

        [Fact]
        public void HeightAdjustmentTakesTheWeightedMean()
        {
            CompassRuleSolver solver = new CompassRuleSolver();
            LinearFit station = solver.AddUnknown(1, 0.0);
            solver.AddFixed(2, 0.0);
            solver.AddFixed(3, 0.0);
            solver.AddObservation(2, 1, 101.0, 1.0);
            solver.AddObservation(3, 1, 101.3, 2.0);
            Assert.True(solver.Solve(true));
            Assert.Equal(101.2, station.Value, 9);
            Assert.True(station.StdDev > 0);
            Assert.False(new CompassRuleSolver().Solve(true));
        }
    }
}
