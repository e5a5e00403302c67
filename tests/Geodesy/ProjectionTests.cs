using System;
using Geodesy;
using Xunit;

namespace Tests.Geodesy
{
    public class ProjectionTests
    {
        const double Degree = Math.PI / 180;

        // Ground distance in metres between two latitude/longitude pairs given in radians.
        static double Metres(double lat1, double lon1, double lat2, double lon2)
        {
            return 6378137 * Math.Sqrt(Math.Pow(lat1 - lat2, 2) + Math.Pow((lon1 - lon2) * Math.Cos(lat1), 2));
        }

        static void AssertRoundTrip(ProjectionBase projection, double latFrom, double latTo, double lonFrom, double lonTo)
        {
            for (double lat = latFrom; lat <= latTo + 1e-9; lat += (latTo - latFrom) / 4)
                for (double lon = lonFrom; lon <= lonTo + 1e-9; lon += (lonTo - lonFrom) / 4)
                {
                    Assert.True(projection.TryForward(lat * Degree, lon * Degree, 12.5, out double x, out double y, out double h));
                    Assert.True(projection.TryInverse(x, y, h, out double lat2, out double lon2, out double h2));
                    Assert.True(Metres(lat * Degree, lon * Degree, lat2, lon2) < 0.001, $"{lat} {lon}: {Metres(lat * Degree, lon * Degree, lat2, lon2)} m");
                    Assert.Equal(12.5, h2);
                }
        }

        [Fact]
        public void TransverseMercatorRoundTripsAcrossItsZone()
        {
            var projection = new TransverseMercator(6378137, 298.257223563, 0, 21 * Degree, 500000, 0);
            // The series (Cassini-Soldner form) is meant for a narrow strip either side of the central meridian.
            AssertRoundTrip(projection, 40, 50, 20, 22);
            Assert.True(projection.TryForward(0, 21 * Degree, 0, out double x, out double y, out _));
            Assert.Equal(500000, x, 6);
            Assert.Equal(0, y, 6);
        }

        [Fact]
        public void ObliqueMercatorMapsItsOriginAndRoundTrips()
        {
            var projection = new LambertConformalTransform();
            Assert.True(projection.TryForward((47 + 8 / 60.0 + 39.8174 / 3600) * Degree, (19 + 2 / 60.0 + 54.8584 / 3600) * Degree, 0, out double e, out double n, out _));
            Assert.Equal(650000, e, 2);
            Assert.Equal(200000, n, 2);
            AssertRoundTrip(projection, 45.7, 48.6, 16.1, 22.9);
        }

        [Fact]
        public void ObliqueConformalMatchesAControlPointAndRoundTripsWithAndWithoutCorrection()
        {
            // Bessel ellipsoid, origin latitude 49.5°, cone parallel 78.5°, axis co-latitude 30°17'17.303".
            Func<bool, ObliqueConformal> make = correct => new ObliqueConformal(6377397.155, 299.1528128, 49.5 * Degree, 24.8333333 * Degree,
                78.5 * Degree, (30 + 17 / 60.0 + 17.30311 / 3600) * Degree, 0, 0, 0.9999, correct);
            Assert.True(make(false).TryForward((50 + 12 / 60.0 + 32.442 / 3600) * Degree, (16 + 50 / 60.0 + 59.179 / 3600) * Degree, 0, out double x, out double y, out _));
            Assert.InRange(x, 568990.95, 568991.05);
            Assert.InRange(y, 1050538.59, 1050538.69);
            AssertRoundTrip(make(false), 48.6, 51, 12.1, 18.8);
            AssertRoundTrip(make(true), 48.6, 51, 12.1, 18.8);
        }

        [Fact]
        public void ObliqueConformalCountsLongitudeFromTheCentreLongitudeGiven()
        {
            // The same grid on Ferro longitudes, 17°40' west of Greenwich: centre 42°30' instead of 24°50'.
            Func<double, ObliqueConformal> make = centre => new ObliqueConformal(6377397.155, 299.1528128, 49.5 * Degree, centre * Degree,
                78.5 * Degree, (30 + 17 / 60.0 + 17.30311 / 3600) * Degree, 0, 0, 0.9999, false);
            Assert.True(make(24 + 50 / 60.0).TryForward(50.2 * Degree, 16.85 * Degree, 0, out double x, out double y, out _));
            Assert.True(make(42.5).TryForward(50.2 * Degree, (16.85 + 17 + 40 / 60.0) * Degree, 0, out double ferroX, out double ferroY, out _));
            Assert.Equal(x, ferroX, 3);
            Assert.Equal(y, ferroY, 3);
            Assert.True(make(42.5).TryInverse(x, y, 0, out _, out double longitude, out _));
            Assert.Equal(16.85 + 17 + 40 / 60.0, longitude / Degree, 9);
        }
    }
}
