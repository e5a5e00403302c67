using System;
using System.IO;
using Reporting;
using Xunit;

namespace Tests.Reporting
{
    public class YdeExportTests
    {
        static void Observation(int index, bool adjust, out uint pointId, out uint stationId, out string point, out string code, out string hole, out string desc,
            out double ha, out double va, out double sd, out double hp, out double ih, out double haCorr, out bool skipped, out bool hasCode, out DateTime time,
            out Point3D stationPos, out Point3D target, out string targetType, out double ppm, out double offsetDistance, out double offsetVertical, out double offsetOffset, out int mode)
        {
            pointId = stationId = 0; point = "P" + index; code = hole = desc = targetType = "";
            ha = Math.PI / 2; va = -Math.PI / 4; sd = 12.3456; hp = 1.5; ih = haCorr = ppm = offsetDistance = offsetVertical = offsetOffset = 0;
            skipped = hasCode = false; time = DateTime.Now; stationPos = target = default(Point3D); mode = 0;
        }

        [Fact]
        public void StationsWithoutAHoleNameAreWrittenInTenCharacterColumns()
        {
            string path = Path.GetTempFileName();
            new YdeExporter(path, ExportFormat.Default, AngleUnit.DegreesMinutesSeconds, DecimalFormat.Comma).Export(Fakes.Count(2), Fakes.Kind(306), Observation);
            Assert.Equal(new[]
            {
                "        P1090 00 00,0000-045 00 00,0000    12.346     1.500",
                "        P0090 00 00,0000-045 00 00,0000    12.346     1.500",
            }, File.ReadAllLines(path));
        }

        [Fact]
        public void ExportReturnsTrueWhenTheFileIsWritten()
        {
            string path = Path.GetTempFileName();
            Assert.True(new YdeExporter(path, ExportFormat.Default, AngleUnit.DegreesMinutesSeconds, DecimalFormat.Comma).Export(Fakes.Count(2), Fakes.Kind(306), Observation));
        }
    }
}
