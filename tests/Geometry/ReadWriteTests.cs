using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Geometry;
using Xunit;

namespace Tests.Geometry
{
    public class ReadWriteTests
    {
        // A small drawing exchange file: a comment, a header variable and one line.
        const string Drawing = "999\nsurvey export\n  0\nSECTION\n  2\nHEADER\n  9\n$ACADVER\n  1\nAC1015\n  0\nENDSEC\n"
            + "  0\nSECTION\n  2\nENTITIES\n  0\nLINE\n  5\n2A\n100\nAcDbEntity\n  8\n0\n100\nAcDbLine\n"
            + " 10\n0.0\n 20\n0.0\n 30\n0.0\n 11\n10.0\n 21\n5.0\n 31\n0.0\n  0\nENDSEC\n  0\nEOF\n";

        static MemoryStream Stream(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void TokenReaderTakesPaddedCodesAndKeepsValuesAsWritten()
        {
            var reader = new StringReader("  10\n  1.5 \n-5\nname\n  0\n");
            var first = ModelParser.ReadToken(reader);
            Assert.Equal(10, first.Code);
            Assert.Equal("  1.5 ", first.Value);
            var second = ModelParser.ReadToken(reader);
            Assert.Equal(-5, second.Code);
            Assert.Equal("name", second.Value);
            // A code without its value line ends the stream in the middle of a pair.
            Assert.Throws<EndOfStreamException>(() => ModelParser.ReadToken(reader));
            Assert.Throws<FormatException>(() => ModelParser.ReadToken(new StringReader("1O\nx\n")));
        }

        [Fact]
        public void LoadKeepsTheLeadingCommentsAndStopsAtTheTextTable()
        {
            var parser = new ModelParser();
            var stop = Assert.Throws<TypeInitializationException>(() => parser.Load(Stream(Drawing)));
            Assert.Equal("Geometry.TextResources", stop.TypeName);
            Assert.Equal(new[] { "survey export" }, parser.Messages);
            // Two pairs read: the comment and the section start it stopped on.
            Assert.Equal(4, parser.LineNumber);
            Assert.Equal(2, parser.Position);
        }

        [Fact]
        public void LoadingAndSavingAFileStopAtTheTextTableAndLeaveNothingHalfWritten()
        {
            string folder = Path.Combine(Path.GetTempPath(), "geometry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string input = Path.Combine(folder, "plan.dxf");
                File.WriteAllText(input, Drawing);
                var stop = Assert.Throws<TypeInitializationException>(() => CacheHost.Load(input));
                Assert.Equal("Geometry.TextResources", stop.TypeName);

                string output = Path.Combine(folder, "out.dxf");
                File.WriteAllText(output, "earlier");
                Assert.Throws<TypeInitializationException>(() => new CacheHost().Save(output));
                Assert.Equal("earlier", File.ReadAllText(output));
                string fresh = Path.Combine(folder, "fresh.dxf");
                Assert.Throws<TypeInitializationException>(() => new CacheHost().Save(fresh));
                Assert.False(File.Exists(fresh));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void WriterWritesNumbersInTheInvariantCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var text = new StringWriter();
                var writer = new PlotWriter(text);
                writer.Emit(10, 1.0);
                writer.Emit(40, 0.1 + 0.2);
                writer.Emit(41, -2.5);
                writer.Emit(42, 1e20);
                writer.Emit(62, (short)-7);
                writer.Emit(8, (object)null);
                Assert.Equal("10\n1.0\n40\n0.30000000000000004\n41\n-2.5\n42\n1E+20\n62\n-7\n8\n\n", text.ToString().Replace("\r\n", "\n"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WriterWritesEachApplicationsExtendedDataAsRead()
        {
            var survey = new NodeGroup(null);
            survey.Items.Add(new IndexedLabel(1000, "id 7"));
            survey.Items.Add(new IndexedLabel(1040, "2.50"));
            var field = new NodeGroup(null);
            field.Items.Add(new IndexedLabel(1070, "3"));
            var text = new StringWriter();
            new PlotWriter(text).WriteExtendedData(new Dictionary<string, NodeGroup> { { "SURVEY", survey }, { "FIELD", field } });
            Assert.Equal("1001\nSURVEY\n1000\nid 7\n1040\n2.50\n1001\nFIELD\n1070\n3\n", text.ToString().Replace("\r\n", "\n"));
        }
    }
}
