using System;
using System.IO;
using Geodesy;
using Xunit;

namespace Tests.Geodesy
{
    public class GridTests : IDisposable
    {
        readonly string file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(this.file);
        }

        // Writes a grid in the GridFileBase layout whose two values are linear in x and y; the node
        // (noDataColumn, noDataRow) is marked without data.
        string WriteLinearGrid(double minX, double minY, double cell, int columns, int rows, int noDataColumn = -1, int noDataRow = -1)
        {
            using (var writer = new BinaryWriter(File.Create(this.file)))
            {
                foreach (double value in new[] { minX, minX + (columns - 1) * cell, minY, minY + (rows - 1) * cell, cell, cell })
                    writer.Write(value);
                for (int row = 0; row < rows; row++)
                    for (int column = 0; column < columns; column++)
                    {
                        double x = minX + column * cell, y = minY + row * cell;
                        writer.Write(column != noDataColumn || row != noDataRow);
                        writer.Write(40 + 2 * x - 3 * y);
                        writer.Write(-5 + 0.5 * x + y);
                    }
            }
            return this.file;
        }

        [Fact]
        public void GeoidGridInterpolatorReproducesALinearGridNegatedAndRefusesTheBorderCells()
        {
            using (var grid = new GeoidGridInterpolator(WriteLinearGrid(16, 45, 0.5, 10, 8)))
            {
                Assert.True(grid.IsValid());
                Assert.True(grid.TryInterpolate(18.3, 46.85, out double a, out double b));
                Assert.Equal(-(40 + 2 * 18.3 - 3 * 46.85), a, 9);
                Assert.Equal(-(-5 + 0.5 * 18.3 + 46.85), b, 9);
                // The 4x4 stencil needs one cell on each side.
                Assert.False(grid.TryInterpolate(16.2, 46.85, out _, out _));
                Assert.False(grid.TryInterpolate(18.3, 48.3, out _, out _));
            }
            // A cell whose stencil holds a node without data is refused on every call, not read from the cache.
            using (var grid = new GeoidGridInterpolator(WriteLinearGrid(16, 45, 0.5, 10, 8, 4, 3)))
            {
                Assert.False(grid.TryInterpolate(17.6, 46.2, out _, out _));
                Assert.False(grid.TryInterpolate(17.6, 46.2, out _, out _));
            }
        }

        [Fact]
        public void GeoidGridReaderInterpolatesLinearHeightsAndReportsWhyItCannot()
        {
            using (var reader = new GeoidGridReader(WriteLinearGrid(16, 45, 0.5, 10, 8, 2, 3), false))
            {
                Assert.Equal(0, reader.Interpolate(46.1, 20.2));
                Assert.Equal(40 + 2 * 20.2 - 3 * 46.1, reader.GetHeight(), 9);
                // The last row and column still interpolate; beyond them the point is outside.
                Assert.Equal(0, reader.Interpolate(48.5, 20.5));
                Assert.Equal(40 + 2 * 20.5 - 3 * 48.5, reader.GetHeight(), 9);
                Assert.Equal(1, reader.Interpolate(48.6, 20.2));
                Assert.Equal(1, reader.Interpolate(46.1, 15.9));
                // A cell touching the node without data (17°, 46.5°) gives nothing.
                Assert.Equal(1, reader.Interpolate(46.7, 17.2));
            }
            using (var missing = new GeoidGridReader(this.file + ".none", true))
            {
                Assert.False(missing.IsValid());
                Assert.Equal(2, missing.Interpolate(46.1, 20.2));
            }
            File.WriteAllBytes(this.file, new byte[60]);
            using (var truncated = new GeoidGridReader(this.file, true))
                Assert.Equal(2, truncated.Interpolate(46.1, 20.2));
        }

        [Fact]
        public void GridOffsetReaderInterpolatesBothOffsetsAndRefusesAPointOutside()
        {
            using (var reader = new GridOffsetReader(WriteLinearGrid(400000, 300000, 1000, 6, 5)))
            {
                Assert.Equal(0, reader.Interpolate(402345.6, 303210.9));
                Assert.Equal(40 + 2 * 402345.6 - 3 * 303210.9, reader.GetOffsetX(), 6);
                Assert.Equal(-5 + 0.5 * 402345.6 + 303210.9, reader.GetOffsetY(), 6);
                Assert.Equal(1, reader.Interpolate(405000.1, 303210.9));
                Assert.Equal(1, reader.Interpolate(402345.6, 299999.9));
            }
        }

        [Fact]
        public void StereographicShiftChainOfCoordinateTransformerRoundTripsWithBothCoefficientSets()
        {
            // CoordinateTransformer itself reads its grid file names from the hidden string table, so
            // its steps are joined here as its TryForward and TryInverse join them (GRS80, both sets).
            double[][] sets =
            {
                new[] { 119.7358, 31.8051, 0.11559991, -0.22739706, -119.7358, -31.8051, -0.11559991, 0.22739706 },
                new[] { -32701.361, 13962.1632, 13.97707176, -1006.26886396, 32768.6284, -13802.2702, -13.97689927, 1006.26886393 },
            };
            var projection = new ObliqueConformalProjection(6378137, 298.257222101);
            var inverse = new MercatorProjection(6378137, 298.257222101);
            projection.Project(46 * Math.PI / 180, 25 * Math.PI / 180, out double north, out double east);
            Assert.Equal(500000, north, 6);
            Assert.Equal(500000, east, 6);
            foreach (double[] c in sets)
            {
                var forward = new PolynomialShift(c[0], c[1], c[2], c[3]);
                var back = new PolynomialShift(c[4], c[5], c[6], c[7]);
                for (double lat = 43.6; lat <= 48.3; lat += 1.15)
                    for (double lon = 20.3; lon <= 29.7; lon += 2.3)
                    {
                        projection.Project(lat * Math.PI / 180, lon * Math.PI / 180, out north, out east);
                        forward.Apply(east, north, out double x, out double y);
                        back.Apply(x, y, out double e2, out double n2);
                        inverse.Unproject(n2, e2, out double lat2, out double lon2);
                        double dy = (lat2 - lat * Math.PI / 180) * 6378137, dx = (lon2 - lon * Math.PI / 180) * 6378137 * Math.Cos(lat2);
                        Assert.True(Math.Sqrt(dx * dx + dy * dy) < 0.001, $"{lat} {lon}: {dx} {dy}");
                    }
            }
        }
    }
}
