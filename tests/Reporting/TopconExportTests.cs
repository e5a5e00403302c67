using System;
using System.IO;
using Reporting;
using Xunit;

namespace Tests.Reporting
{
    public class TopconExportTests
    {
        static readonly DateTime Time = new DateTime(2024, 5, 6, 7, 8, 0);

        static void Gnss(int index, bool onGround, out uint id, out string name, out string nameRef, out string code, out string desc, out string station,
            out double xStation, out double yStation, out double zStation, out double x, out double y, out double z, out double lat, out double lon, out double h,
            out double ecefX, out double ecefY, out double ecefZ, out double latRef, out double lonRef, out double hRef, out double ecefXRef, out double ecefYRef, out double ecefZRef,
            out double ih, out double ihRef, out double hrms, out double vrms, out double pdop, out double gdop, out double qxx, out double qxy, out double qxz, out double qyy,
            out double qyz, out double qzz, out int sats, out int satsGlonass, out bool error, out bool deleted, out DateTime time)
        {
            id = 0; name = "P" + index; nameRef = desc = station = ""; code = "base";
            xStation = yStation = zStation = lat = lon = h = ecefX = ecefY = ecefZ = latRef = lonRef = hRef = ecefXRef = ecefYRef = ecefZRef = ih = ihRef = 0;
            x = 100.5; y = 200.25; z = 10; hrms = 0.01; vrms = pdop = gdop = qxx = qxy = qxz = qyy = qyz = qzz = 0;
            sats = satsGlonass = 0; error = false; deleted = index == 1; time = Time;
        }

        static void Observation(int index, bool adjust, out uint pointId, out uint stationId, out string station, out string target, out string setup, out string desc,
            out double ha, out double va, out double sd, out double hp, out double ih, out double haCorr, out bool error, out bool deleted, out DateTime time,
            out Point3D stationPos, out Point3D point, out string targetType, out double ppm, out double offsetDistance, out double offsetVertical, out double offsetOffset, out int mode)
        {
            pointId = stationId = 0; station = "S1"; target = "T" + index; setup = "setup"; desc = targetType = "";
            ha = 100.5; va = 50; sd = 12.3456; hp = 1.5; ih = 1.62; haCorr = ppm = offsetDistance = offsetVertical = offsetOffset = 0;
            error = deleted = false; time = Time; stationPos = point = default(Point3D); mode = 0;
        }

        [Fact]
        public void ExportWritesTheStationSummaryAndTheObservationsInGonAsPackedDms()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            MeasurementStateGetter kinds = (int i, out int kind, out int flags) => { kind = i < 3 ? 302 : 306; flags = i == 3 ? 4 : 0; };
            bool ok = new SurveyReportExporter(Path.Combine(folder, "job.raw")).Export("job", Fakes.Count(5), kinds, Gnss, Observation, AngleUnit.sxgrad);

            Assert.True(ok);
            // Records are read from the last index down; the deleted measurement 1 is left out.
            Assert.Equal(new[]
            {
                "P2\t100.500\t200.250\t10.000\t0.0100\tbase\t" + Time.ToShortDateString() + "\t" + Time.ToShortTimeString(),
                "P0\t100.500\t200.250\t10.000\t0.0100\tbase\t" + Time.ToShortDateString() + "\t" + Time.ToShortTimeString(),
            }, File.ReadAllLines(Path.Combine(folder, "jobSM.TXT")));
            // 100.5 gon = 90°27'00", 50 gon = 45°00'00"; flag 4 adds the StationID line with the station value.
            string row = "\t1.500      \t 90d270        \t 45d000       \t 12.346    ";
            Assert.Equal(new[]
            {
                "Topcon Coordinate file for job",
                "Time\tsetup      \t1.620",
                "StationID\tS1         \tT4            500205   500206" + row,
                "StationID\tS1         " + "   500206   500207   500208\t" + 0.ToString(" ###,##0.000"),
                "StationID\tS1         \tT3            500205   500206" + row,
            }, File.ReadAllLines(Path.Combine(folder, "jobIN.TXT")));
        }
    }
}
