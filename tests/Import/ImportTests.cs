using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Import;
using Xunit;

namespace Tests.Import
{
    public class ImportTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "import-tests-" + Guid.NewGuid().ToString("N"));

        public ImportTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        sealed class RecordingSurface : DrawingSurface
        {
            public readonly List<string> Calls = new List<string>();
            public override void DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, int layer, short width, float patternScale, LineStyle style) => Calls.Add($"line {x1} {y1} {x2} {y2} {color} {width} {style}");
            public override void AddVertex(double x, double y, double z) => Calls.Add($"vertex {x} {y}");
            public override void DrawText(string text, double x, double y, double z, int size, bool selected, bool centered, LineStyle style) => Calls.Add($"text {text} {x} {y} {selected}");
            public override double PixelsToUnits(int pixels) => pixels;
            public override void DrawPoint(double x, double y, double z, string name, string code, ReadOptions height, short symbol, short color, short layer, short size, LineStyle style, TextMode label, bool selected, ref short id) => Calls.Add($"point {x} {y} {label}");
        }

        [Fact]
        public void SketchWithDirectionMinusOneMirrorsEveryCallInX()
        {
            var template = new AlignmentPlotter();
            template.Elements.Add(new AlignmentElement { Kind = ElementKind.Line, X = 10, Y = 2, Text = "a" });
            template.Elements.Add(new AlignmentElement { Kind = ElementKind.Arc, X = 20, Grade = 0.5f, Text = "b" });
            template.Elements.Add(new AlignmentElement { Kind = ElementKind.Marker, LeftOffset = 1, RightOffset = 0.5f });
            template.Elements.Add(new AlignmentElement { Kind = ElementKind.Line, X = 99, Y = 99, Text = "after the marker" });

            var right = new RecordingSurface();
            var left = new RecordingSurface();
            template.Draw(right, template.Elements[1], 1);
            template.Draw(left, template.Elements[1], -1);

            Assert.Equal(new[]
            {
                "line 0 0 10 2 7 2 Solid", "line 10 2 30 12 0 4 Solid", "line 30 12 60 42 7 2 Solid", "line 30 12 60 -3 7 2 Solid",
                "vertex 0 0", "vertex 10 2", $"text a 10 {2 + 5 * 2} False", "vertex 30 12", $"text b 30 {12 + 5 * 2} True",
                "point 30 12 NoLabel", "vertex 60 42", "vertex 60 -3", "point 0 0 Default", "line 0 3 0 -3 7 1 DashDot",
            }, right.Calls);
            Assert.Equal(right.Calls.Select(Mirror), left.Calls);
        }

        [Fact]
        public void MarkerAtTheOriginHasArmsOfFiveInBothPasses()
        {
            var template = new AlignmentPlotter();
            template.Elements.Add(new AlignmentElement { Kind = ElementKind.Marker, LeftOffset = 1, RightOffset = 0.5f });
            var surface = new RecordingSurface();
            template.Draw(surface, null, 1);
            Assert.Equal(new[] { "line 0 0 5 5 7 2 Solid", "line 0 0 5 -2.5 7 2 Solid", "vertex 0 0", "point 0 0 NoLabel", "vertex 5 5", "vertex 5 -2.5" },
                surface.Calls.Take(6));
        }

        // Negates every x of a recorded call: the first number of a vertex, point or text, the
        // first and third of a line.
        static string Mirror(string call)
        {
            string[] parts = call.Split(' ');
            int[] xs = parts[0] == "line" ? new[] { 1, 3 } : parts[0] == "text" ? new[] { 2 } : new[] { 1 };
            foreach (int i in xs)
                parts[i] = (-double.Parse(parts[i]) + 0.0).ToString();
            return string.Join(" ", parts);
        }

        [Theory]
        [InlineData(" 12,5 ", 12.5, false)]
        [InlineData("12.5m", 0, true)]
        public void NumbersReadWithEitherDecimalSeparator(string text, double expected, bool error)
        {
            bool failed;
            Assert.Equal(expected, Shared.ParseDouble(text, out failed));
            Assert.Equal(error, failed);
        }

        [Theory]
        [InlineData("S09", "S10")]
        [InlineData("Left", "Left1")]
        public void NextNameCountsUpTheTrailingNumber(string name, string next)
        {
            Assert.Equal(next, Shared.NextName(name));
        }

        static string Record(double station, double radius, double y, double x)
        {
            return $"{station,8:F3}{"",8}{radius,8:F3}{0,8:F3}{y,14:F3}{x,14:F3}{0,14:F3}";
        }

        [Fact]
        public void SampleFileGivesItsRoadElementsThenStopsAtTheHiddenPointsExtension()
        {
            string path = Path.Combine(folder, "road.txt");
            File.WriteAllLines(path, new[]
            {
                "a header that is not 74 characters long",
                Record(0, 0, 1000, 500), Record(100, 0, 1100, 500), Record(150, 200, 1150, 510), Record(200, 0, 1200, 520),
            });
            var calls = new List<string>();
            GetAlignmentId alignment = (name, station) => { calls.Add($"alignment {name} {station}"); return 7; };
            DeviationCalculator element = (uint id, ReadOptions start, double x, double y, double azimuth, double length, double r1, double r2, double a, out double turn) =>
            {
                calls.Add($"element {id} {start.Value} {start.IsSet} {x} {y} {azimuth:F4} {length} {r1} {r2}");
                turn = 0.1;
            };

            var error = Assert.Throws<TypeInitializationException>(() => new SampleFileImporter(path).Import(alignment, element, (id, rows, parabola) => calls.Add("signs")));

            Assert.Equal("Import.StringTable", error.TypeName);
            Assert.Equal(new[]
            {
                "alignment road 0",
                "element 7 0 True 500 1000 0.0000 100 0 0",
                // After a straight element the azimuth restarts from the chord (10 east, 50 north) ...
                $"element 7 100 True 500 1100 {Math.Atan2(10, 50):F4} 50 0 0",
                // ... after a curve it goes on from the turn the callback gave back.
                $"element 7 150 True 510 1150 {Math.Atan2(10, 50) + 0.1:F4} 50 200 200",
            }, calls);
        }

        [Fact]
        public void SectionLinesGiveFourPairsAndACutLineWithABadColumnNone()
        {
            // The browse buttons stop at the hidden string table before a section file is read,
            // so the line parser is called directly.
            char[] line = new string(' ', 110).ToCharArray();
            foreach (var field in new[] { (1, "1.5"), (9, "10.25"), (25, "2.75"), (33, "50.5"), (43, "4.25"), (51, "100.7"), (77, "6.5"), (85, "200.25") })
                field.Item2.CopyTo(0, line, field.Item1, field.Item2.Length);
            var dialog = new ImportDialog(folder, false, null, null, null, null, null, null, null, null, id => Enumerable.Range(0, 16).Select(i => id + "." + i).ToArray(), ImportDialog.ImportMode.Primary);
            MethodInfo parse = typeof(ImportDialog).GetMethod("ParseSectionLine", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<int, IEnumerable<string>> pairs = length => ((List<Coordinate>)parse.Invoke(dialog, new object[] { new string(line, 0, length) })).Select(p => p.X + " " + p.Y);
            Assert.Equal(new[] { "1.5 10.25", "2.75 50.5", "4.25 100.7", "9999 9999" }, pairs(59));
            Assert.Equal(new[] { "1.5 10.25", "2.75 50.5", "4.25 100.7", "6.5 200.25" }, pairs(93));
            // A line of 75 or 110 characters whose second column fails counts as cut there; the
            // caller takes index 0 to 3 of any line that gives a point, so it gives none.
            "x".CopyTo(0, line, 25, 1);
            "y".CopyTo(0, line, 33, 1);
            Assert.Empty(pairs(75));
            Assert.Empty(pairs(110));
        }

        [Fact]
        public void SectionPointWithOneCoordinateAtTheGapValueSplitsItsColumn()
        {
            var dialog = new ImportDialog(folder, false, null, null, null, null, null, null, null, null, id => Enumerable.Range(0, 16).Select(i => id + "." + i).ToArray(), ImportDialog.ImportMode.Primary);
            MethodInfo take = typeof(ImportDialog).GetMethod("TakeNextGroup", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] args = { new List<Coordinate> { new Coordinate(1, 2), new Coordinate(9999, 5), new Coordinate(3, 4) }, null };
            var groups = new List<string>();
            // AddSectionGroups calls it again while more is true.
            for (int call = 0; call < 5 && (call == 0 || (bool)args[1]); call++)
                groups.Add(take.Invoke(dialog, args) is List<Coordinate> group ? string.Join(", ", group.Select(p => p.X + " " + p.Y)) : "none");
            Assert.Equal(new[] { "1 2", "3 4" }, groups);
        }

        [Fact]
        public void RecordFileAndTemplatesStopAtTheHiddenStringTable()
        {
            string path = Path.Combine(folder, "road.lse");
            File.WriteAllText(path, "HEADER    and more than six characters\r\n");
            var store = new TemplateStore();
            Action[] jobs =
            {
                () => new RecordImporter(path).Import((n, s) => 1, (uint a, ReadOptions b, double c, double d, double e, double f, double g, double h, double i, out double j) => j = 0, (a, b, c) => { }),
                () => store.LoadTemplates(),
                () => store.SaveTemplate("t", new AlignmentPlotter()),
            };
            foreach (Action job in jobs)
                Assert.Equal("Import.StringTable", Assert.Throws<TypeInitializationException>(job).TypeName);
        }

        [Fact]
        public void DialogChecksFilesAndClosesWithOkWhenNothingIsChosen()
        {
            int calls = 0;
            var dialog = new ImportDialog(folder, false, (n, s) => { calls++; return 1; }, null, null, null, null, null, null, null,
                id => Enumerable.Range(0, 16).Select(i => id + "." + i).ToArray(), ImportDialog.ImportMode.Primary);
            Assert.Equal("139.0", dialog.Caption);
            Assert.Equal("139.1", dialog.OkButtonText);

            string path = Path.Combine(folder, "alignment.txt");
            File.WriteAllLines(path, Enumerable.Range(1, 19).Select(i => "line " + i).Concat(new[] { "MARK on line 20", "MORE on line 21" }));
            Assert.True(dialog.ContainsLinePrefix(path, "MARK", 20));
            Assert.False(dialog.ContainsLinePrefix(path, "MORE", 20));
            Assert.False(dialog.ContainsLinePrefix(path + ".missing", "MARK", 20));

            dialog.Show();
            dialog.AcceptButton.PerformClick();
            Assert.Equal(System.Windows.Forms.DialogResult.OK, dialog.DialogResult);
            Assert.Equal(0, calls);
        }
    }
}
