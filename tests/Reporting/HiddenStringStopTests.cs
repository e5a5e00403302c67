using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Reporting;
using Xunit;
using static Tests.Reporting.Fakes;

namespace Tests.Reporting
{
    /// <summary>
    /// Every exporter but the Topcon export reads its texts from EmbeddedStrings,
    /// whose encrypted table is not shipped: each must stop there, with the type initialiser's
    /// error thrown or shown, and leave no text in its output file.
    /// </summary>
    public class HiddenStringStopTests
    {
        static readonly PointCountGetter OnePoint = (out int n) => n = 1;
        static readonly ScaleGetter OneRow = (out double scale) => { scale = 1; return 1; };

        static readonly Dictionary<string, Action<string>> Jobs = new Dictionary<string, Action<string>>
        {
            ["LandXmlFile"] = p => new LandXmlFile(p),
            ["ParcelGmlExporter"] = p => new ParcelGmlExporter(p).TryExport(() => 1, Empty<ParcelGetter>()),
            ["ReportWriter"] = p => new ReportWriter(p).SaveReport(Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), OnePoint, Empty<PointDetailedCallback>(), true, AngleUnit.Degrees),
            ["TrackExporter"] = p => new TrackExporter().ExportTrack(p, Count(1), Kind(302), Empty<GnssMeasurementCallback>()),
            ["LogExporter"] = p => new LogExporter(p).Export(Count(1), Kind(302), Empty<GnssMeasurementCallback>(), Empty<PointDetailsGetter>()),
            ["ReportExporter3"] = p => new ReportExporter3(p, "h").Export(Count(1), Kind(302), Empty<GnssMeasurementCallback>(), Empty<GpsModelCallback>(), Empty<PointDetailsGetter>(), "t", "v", "m"),
            ["ReportExporter6"] = p => new ReportExporter6(p).Export(Count(1), Kind(302), Empty<GnssMeasurementCallback>(), Empty<MeasurementDetailsGetter>(), Empty<PointDetailsGetter>()),
            ["ReportExporter"] = p => new ReportExporter(p).Export(OnePoint, Empty<PointDetailedCallback>(), Empty<DatumCountGetter>(), Empty<PointRecordCallback>(), Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), Empty<MeasurementAnglesGetter>(), Empty<FileNameResolver>()),
            ["TextExporter"] = p => new TextExporter(p).Export(OneRow, Empty<PointRecordProvider>()),
            ["PointListExporter"] = p => new PointListExporter(p).ExportPointList(OneRow, Empty<PointRecordProvider>()),
            ["ReportExporter2"] = p => new ReportExporter2(p, "src").Export(Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), OnePoint, Empty<PointDetailedCallback>(), true),
            ["ReportExporter4"] = p => new ReportExporter4(p, "info").ExportReport(Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), OnePoint, Empty<PointDetailedCallback>()),
            ["ReportWriter2 GNSS"] = p => new ReportWriter2(p, AngleUnit.Degrees).WriteReport(Count(1), Kind(302), Empty<GnssMeasurementCallback>()),
            ["ReportWriter2 items"] = p => new ReportWriter2(p, AngleUnit.Degrees).WriteItemReport(Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), Empty<DatumCountGetter>(), Empty<PointRecordCallback>()),
            ["ReportTextExporter"] = p => new ReportTextExporter(p).Export("src", DateTime.Now, true, AngleUnit.Degrees, OnePoint, Empty<PointDetailedCallback>(), Empty<DatumCountGetter>(), Empty<PointRecordCallback>(),
                Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), Empty<GnssMeasurementCallback>(), Empty<FileNameResolver>(), Empty<MeasurementNoteGetter>(), Empty<IdValueProvider>(), Empty<MeasurementRecordCallback>(), Empty<PointLineInfoGetter>()),
            ["ObservationExporter"] = p => new ObservationExporter(p).ExportObservations(Count(1), Kind(306), Empty<MeasurementDetailsGetter>(), AngleUnit.Degrees),
            ["YdeWriter"] = p => new YdeWriter(p).Export(Count(1), Kind(306), Empty<MeasurementDetailsGetter>()),
            ["YdeExporter"] = p => new YdeExporter(p, ExportFormat.Default, AngleUnit.Degrees, DecimalFormat.Default).Export(Count(1), Kind(306), Empty<MeasurementDetailsGetter>("hole")),
            ["ReportPrinter"] = p => new ReportPrinter(p, true, "X", "Y", "Z"),
            ["ReportExporter5"] = p => new ReportExporter5(p, true, "X", "Y", "Z"),
        };

        public static IEnumerable<object[]> JobNames => Jobs.Keys.Select(name => new object[] { name });

        [Theory]
        [MemberData(nameof(JobNames))]
        public void JobStopsAtTheMissingStringTable(string job)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Exception error = null;
            List<string> shown = ClosingMessageBoxes(() =>
            {
                try { Jobs[job](path); }
                catch (Exception e) { error = e; }
            });
            Assert.Contains("'Reporting.EmbeddedStrings' threw", error?.ToString() ?? string.Join("|", shown));
            // The item report leaves the line break it wrote before the stop; the writer is closed.
            Assert.Equal(job == "ReportWriter2 items" ? Environment.NewLine : "", File.Exists(path) ? File.ReadAllText(path) : "");
        }
    }
}
