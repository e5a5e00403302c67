using System;
using App;
using Xunit;

namespace Tests.App
{
    public class HelmertTransformTests
    {
        [Fact]
        public void ForwardShiftsRotatesAndScalesAndInverseGivesThePointBack()
        {
            HelmertTransform transform = new HelmertTransform();
            // One arc second about Z alone: a point on the X axis moves by -X * 4.848e-6 in Y.
            transform.LoadDatum(new GpsToolsNET.CustomDatum { RotZ = 1 });
            Vector3 turned = transform.ApplyForward(new Vector3 { X = 6378137, Y = 0, Z = 0 });
            Assert.Equal(-30.922, turned.Y, 3);
            Assert.Equal(6378137, turned.X, 3);

            transform.LoadDatum(new GpsToolsNET.CustomDatum { DeltaX = 570.8, DeltaY = 85.7, DeltaZ = 462.8, RotX = 4.998, RotY = 1.587, RotZ = 5.261, ScaleFactor = 3.56e-6 });
            Vector3 point = new Vector3 { X = 4081945.0, Y = 1059421.0, Z = 4775456.0 };
            Vector3 shifted = transform.ApplyForward(point);
            Assert.True(Math.Abs(shifted.X - point.X) > 500);
            Vector3 back = transform.ApplyInverse(shifted);
            Assert.Equal(point.X, back.X, 6);
            Assert.Equal(point.Y, back.Y, 6);
            Assert.Equal(point.Z, back.Z, 6);
        }
    }

    public class PlaneRegressionTests
    {
        private static Observation Control(double x, double y, double height, double elevation)
        {
            Observation observation = new Observation { Enabled = true, Position = new Point2D(x, y, height, true) };
            observation.Reference.Elevation = elevation;
            return observation;
        }

        // Height minus elevation is 0.5 + 0.01 x - 0.02 y at every control point.
        private static double Difference(double x, double y) { return 0.5 + 0.01 * x - 0.02 * y; }

        [Fact]
        public void PlaneThroughThreePointsPredictsAFourthBothWays()
        {
            Observation[] points = {
                Control(100, 200, 300 + Difference(100, 200), 300),
                Control(400, 250, 310 + Difference(400, 250), 310),
                Control(250, 600, 290 + Difference(250, 600), 290),
                new Observation { Enabled = false, Position = new Point2D(0, 0, 9999, true) } };
            PlaneRegression regression = new PlaneRegression();
            regression.Fit(points);

            double height;
            Assert.True(regression.TryPredict(320, 410, 305, out height));
            Assert.Equal(305 + Difference(320, 410), height, 9);
            double elevation;
            Assert.True(regression.TryPredictMeasurement(320, 410, new Measurement(height, true), out elevation));
            Assert.Equal(305, elevation, 9);
            Assert.Equal(3, regression.ObservationCount);
            Assert.All(points, p => Assert.Equal(0, p.Residual, 9));
        }

        [Fact]
        public void TwoPointsGiveTheMeanAndPointsOnOneLineGiveNoModel()
        {
            PlaneRegression regression = new PlaneRegression();
            regression.Fit(new[] { Control(0, 0, 105.2, 100), Control(10, 10, 205.4, 200) });
            double height;
            Assert.True(regression.TryPredict(50, 50, 10, out height));
            Assert.Equal(15.3, height, 9);

            regression.Fit(new[] { Control(0, 0, 101, 100), Control(10, 10, 102, 100), Control(20, 20, 103, 100) });
            Assert.False(regression.TryPredict(50, 50, 10, out height));
        }
    }

    public class GridInterpolatorTests
    {
        private const double Step = 0.001;

        private static double Linear(double longitude, double latitude) { return 12.0 + 300.0 * longitude - 150.0 * latitude; }

        [Fact]
        public void BilinearLookupIsExactOnLinearGridsAndAddsTheSecondGrid()
        {
            GridInterpolator grid = new GridInterpolator();
            grid.Reset();
            grid.StartLongitude = 10.0;
            grid.StartLatitude = 45.0;
            grid.LongitudeStep = grid.LatitudeStep = Step;
            grid.LongitudeCount = 5;
            grid.LatitudeCount = 4;
            double minLongitude = 10.0 * Math.PI / 180.0, minLatitude = 45.0 * Math.PI / 180.0;
            double maxLongitude = minLongitude + 4 * Step;
            // Primary columns run from the largest longitude down.
            grid.PrimaryValues = new double[20];
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 4; j++)
                    grid.PrimaryValues[j + i * 4] = Linear(maxLongitude - i * Step, minLatitude + j * Step);
            grid.SetPrimaryCell();

            double value;
            double longitude = minLongitude + 1.3 * Step, latitude = minLatitude + 2.6 * Step;
            Assert.True(grid.TryInterpolate(longitude, latitude, out value));
            Assert.Equal(Linear(longitude, latitude), value, 9);
            Assert.True(grid.TryInterpolate(maxLongitude, minLatitude + 3 * Step, out value));
            Assert.Equal(Linear(maxLongitude, minLatitude + 3 * Step), value, 9);
            Assert.False(grid.TryInterpolate(minLongitude - Step, latitude, out value));

            // The secondary grid (columns from the smallest longitude up) holds 1 + longitude.
            grid.Mode = InterpolationMode.Combined;
            grid.SecondStartLongitude = 10.0;
            grid.SecondStartLatitude = 45.0;
            grid.SecondLongitudeStep = grid.SecondLatitudeStep = 2 * Step;
            grid.SecondLongitudeCount = 3;
            grid.SecondLatitudeCount = 3;
            grid.SecondaryValues = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    grid.SecondaryValues[j + i * 3] = 1.0 + minLongitude + i * 2 * Step;
            grid.SetSecondaryCell();
            Assert.True(grid.TryInterpolate(longitude, latitude, out value));
            Assert.Equal(Linear(longitude, latitude) + 1.0 + longitude, value, 9);
        }

        [Fact]
        public void GridsGivenPast180DegreesEastAreFoundAtWestLongitudes()
        {
            // Both grids start at 350 degrees east, which is 10 degrees west.
            GridInterpolator grid = new GridInterpolator();
            grid.Reset();
            grid.StartLongitude = grid.SecondStartLongitude = 350.0;
            grid.StartLatitude = grid.SecondStartLatitude = 45.0;
            grid.LongitudeStep = grid.LatitudeStep = grid.SecondLongitudeStep = grid.SecondLatitudeStep = Step;
            grid.LongitudeCount = grid.SecondLongitudeCount = 5;
            grid.LatitudeCount = grid.SecondLatitudeCount = 4;
            double minLongitude = -10.0 * Math.PI / 180.0, minLatitude = 45.0 * Math.PI / 180.0;
            double maxLongitude = minLongitude + 4 * Step;
            grid.PrimaryValues = new double[20];
            grid.SecondaryValues = new double[20];
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 4; j++)
                {
                    grid.PrimaryValues[j + i * 4] = Linear(maxLongitude - i * Step, minLatitude + j * Step);
                    grid.SecondaryValues[j + i * 4] = 1.0;
                }
            grid.Mode = InterpolationMode.Combined;
            grid.SetPrimaryCell();
            grid.SetSecondaryCell();

            double value;
            double longitude = minLongitude + 1.3 * Step, latitude = minLatitude + 2.6 * Step;
            Assert.True(grid.TryInterpolate(longitude, latitude, out value));
            Assert.Equal(Linear(longitude, latitude) + 1.0, value, 9);
        }
    }

    public class LSESatViewTests
    {
        [Fact]
        public void CountsSatellitesUsedPerSystemAndDropsThoseNoLongerReported()
        {
            LSESatView view = new LSESatView();
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 5, true, 45, 120, 40);
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 7, true, 30, 200, 38);
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 9, false, 10, 10, 20);
            view.AddSatellite(GPSsat_ID_SYS.GpsGLONASS, 70, true, 60, 90, 42);
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 11, true, 0, 0, 0);
            view.CompleteUpdate(GPSsat_ID_SYS.GpsNAVSTAR);
            view.CompleteUpdate(GPSsat_ID_SYS.GpsGLONASS);
            Assert.Equal(2, view.GpsUsed);
            Assert.Equal(1, view.GlonassUsed);
            Assert.Equal(3, view.UsedInSolutionCount);
            Assert.Null(view.Sat[11]);

            // Next cycle: satellite 7 is not reported again and 5 drops out of the solution.
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 5, false, 45, 121, 40);
            Assert.Equal(1, view.GpsUsed);
            view.AddSatellite(GPSsat_ID_SYS.GpsNAVSTAR, 9, true, 11, 10, 20);
            view.CompleteUpdate(GPSsat_ID_SYS.GpsNAVSTAR);
            Assert.Equal(1, view.GpsUsed);
            Assert.False(view.Sat[7].IsVisible);
            Assert.True(view.Sat[5].IsPositionChanged);
            Assert.Equal(1, view.GlonassUsed);

            view.RemoveSatellitesAll(GPSsat_ID_SYS.GpsGLONASS);
            Assert.Equal(1, view.UsedInSolutionCount);
        }
    }
}
