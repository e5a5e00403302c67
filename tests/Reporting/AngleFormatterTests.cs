using System;
using Reporting;
using Xunit;

namespace Tests.Reporting
{
    public class AngleFormatterTests
    {
        static double Rad(double degrees) => degrees * Math.PI / 180;

        [Fact]
        public void SplitAngleRoundsTheSecondsCarriesAndSignsEveryPart()
        {
            double d, m, s;
            AngleFormatter.SplitAngle(Rad(12.5125), 0, out d, out m, out s);
            Assert.Equal(new[] { 12.0, 30, 45 }, new[] { d, m, s });
            AngleFormatter.SplitAngle(Rad(10 + 59 / 60.0 + 59.9999996 / 3600), 6, out d, out m, out s);
            Assert.Equal(new[] { 11.0, 0, 0 }, new[] { d, m, s });
            AngleFormatter.SplitAngle(-Rad(0.5), 0, out d, out m, out s);
            Assert.Equal("0 -30 0", d + " " + m + " " + s);
        }

        [Fact]
        public void FormatWritesSexagesimalOrTheUnitsNumber()
        {
            Assert.Equal("005°30'00.0\"", AngleFormatter.Format(Rad(5.5), AngleUnit.DegreesMinutesSeconds, 1, true, true));
            Assert.Equal("-5 30 00", AngleFormatter.Format(-Rad(5.5), AngleUnit.DegreesMinutesSeconds, 0, false, false));
            Assert.Equal("5 30.50", AngleFormatter.Format(Rad(5 + 30.5 / 60), AngleUnit.DegreesMinutes, 2, false, false));
            Assert.Equal("100.000", AngleFormatter.Format(Math.PI / 2, AngleUnit.Gradians, 3, false, true));
            Assert.Equal("90.0°", AngleFormatter.Format(Math.PI / 2, AngleUnit.DecimalDegrees, 1, false, true));
            // Decimal keeps the value: ReportExporter3 writes distances through it.
            Assert.Equal("1234.56789", AngleFormatter.Format(1234.567891, AngleUnit.Decimal, 5, true, true));
            Assert.Equal("90,00", AngleFormatter.FormatCoordinate(Math.PI / 2, AngleUnit.Degrees, DecimalFormat.Comma, 2, true, false));
        }

        [Fact]
        public void NumbersReadBackInTheirFormat()
        {
            bool ok;
            Assert.Equal("12.3045", AngleFormatter.FormatNumber(12.5125, ExportFormat.Sexagesimal, 4, false));
            Assert.Equal(12.5125, AngleFormatter.ParseNumber("12.3045", ExportFormat.Sexagesimal, out ok), 9);
            Assert.Equal(-1.5, AngleFormatter.ParseNumber("-1.5", ExportFormat.Default, out ok));
            Assert.Equal("+2.50", AngleFormatter.FormatNumber(2.5, ExportFormat.Default, 2, true));
            Assert.Equal(0, AngleFormatter.ParseNumber("n/a", ExportFormat.Decimal, out ok));
            Assert.False(ok);
        }

        [Fact]
        public void PlaneGeometryMeasuresBearingsClockwiseFromNorth()
        {
            double dx, dy, nx, ny, length;
            Assert.Equal(Math.PI / 2, AngleFormatter.Bearing(1, 0), 12);
            Assert.Equal(3 * Math.PI / 2, AngleFormatter.Normalize(-Math.PI / 2), 12);
            Assert.Equal(-170, AngleFormatter.NormalizeDegrees(190), 9);
            Assert.Equal(-12.5, AngleFormatter.NormalizeDegrees(-12.5), 9);
            AngleFormatter.ComputeOffsets(1, 1, 4, 5, out dx, out dy, out nx, out ny, out length);
            Assert.Equal(new[] { 3, 4, 0.8, -0.6, 5 }, new[] { dx, dy, nx, ny, length });
            // A quarter of a circle of radius 10 from north of the centre to east of it.
            Assert.Equal(5 * Math.PI, AngleFormatter.TrueNorthAngle(0, 0, 0, 10, 10, 0, 10, true), 9);
            Assert.Equal(15 * Math.PI, AngleFormatter.TrueNorthAngle(0, 0, 0, 10, 10, 0, 10, false), 9);
        }
    }
}
