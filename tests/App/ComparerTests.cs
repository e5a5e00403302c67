using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App;
using Xunit;

namespace Tests.App
{
    public class ComparerTests
    {
        [Fact]
        public void EachComparerSortsByItsKey()
        {
            List<LabeledRectangle> rectangles = new List<LabeledRectangle> { new LabeledRectangle(0, 0, 4, 1, "a"), new LabeledRectangle(0, 0, 10, 1, "b"), new LabeledRectangle(0, 0, 7, 1, "c") };
            rectangles.Sort(new DescendingMarkerComparer());
            Assert.Equal("bca", string.Concat(rectangles.Select(r => r.Label)));

            List<LabeledPoint> points = new List<LabeledPoint> { new LabeledPoint(3, 0, "a"), new LabeledPoint(-1, 9, "b"), new LabeledPoint(2, 5, "c") };
            points.Sort(new ReadingComparer());
            Assert.Equal("bca", string.Concat(points.Select(p => p.Label)));

            List<NamedValue> values = new List<NamedValue> { new NamedValue { Ordinal = 2.5, Text2 = "a" }, new NamedValue { Ordinal = -1, Text2 = "b" }, new NamedValue { Ordinal = 1e300, Text2 = "c" } };
            values.Sort(new MeasurementComparer());
            Assert.Equal("bac", string.Concat(values.Select(v => v.Text2)));

            ArrayList records = new ArrayList { new CoordinateRecord { Name = "P3" }, new CoordinateRecord { Name = "P1" }, new CoordinateRecord { Name = "P2" } };
            records.Sort(new RecordNameComparer());
            Assert.Equal("P1P2P3", string.Concat(records.Cast<CoordinateRecord>().Select(r => r.Name)));

            ArrayList exports = new ArrayList { new ExportRecord { Name = "b" }, new ExportRecord { Name = "a" } };
            exports.Sort(new ExportRecordComparer());
            Assert.Equal("ab", string.Concat(exports.Cast<ExportRecord>().Select(r => r.Name)));

            List<Job> jobs = new List<Job> { new Job { Label = "a", Priority = 3 }, new Job { Label = "b", Priority = 1 }, new Job { Label = "c", Priority = 2 } };
            jobs.Sort(new JobPriorityComparer());
            Assert.Equal("bca", string.Concat(jobs.Select(j => j.Label)));

            ArrayList patterns = new ArrayList { new PatternData { Key = "kerb" }, new PatternData { Key = "fence" } };
            patterns.Sort(new ItemKeyComparer());
            Assert.Equal("fencekerb", string.Concat(patterns.Cast<PatternData>().Select(p => p.Key)));
        }
    }
}
