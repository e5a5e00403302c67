using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Reporting;
using Xunit;

namespace Tests.Reporting
{
    public class ShapeFileTests
    {
        /// <summary>Builds a shape file: the 100-byte header, then each record with its big-endian header.</summary>
        static string Write(params byte[][] contents)
        {
            var body = new MemoryStream();
            for (int i = 0; i < contents.Length; i++)
            {
                body.Write(BigEndian(i + 1), 0, 4);
                body.Write(BigEndian(contents[i].Length / 2), 0, 4);
                body.Write(contents[i], 0, contents[i].Length);
            }
            var header = new byte[100];
            BigEndian(9994).CopyTo(header, 0);
            BigEndian((int)(100 + body.Length) / 2).CopyTo(header, 24);
            BitConverter.GetBytes(1000).CopyTo(header, 28);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, header.Concat(body.ToArray()).ToArray());
            return path;
        }

        static byte[] BigEndian(int value) => BitConverter.GetBytes(value).Reverse().ToArray();

        static byte[] Record(int type, params object[] values)
        {
            var data = new List<byte>(BitConverter.GetBytes(type));
            foreach (object value in values)
                data.AddRange(value is int i ? BitConverter.GetBytes(i) : BitConverter.GetBytes(Convert.ToDouble(value)));
            return data.ToArray();
        }

        static readonly object[] Box = { 0.0, 0.0, 9.0, 9.0 };

        static List<string> Load(string path, List<string> calls = null)
        {
            calls = calls ?? new List<string>();
            new ShapeFileLoader(path).ReadShapes(
                (n, c, d, x, y, z, lat, lon, h) => calls.Add($"point {x} {y} {z}"),
                (xs, ys, closed) => calls.Add($"line {string.Join(",", xs.Cast<double>().Zip(ys.Cast<double>(), (x, y) => x + " " + y))} {closed}"),
                (xs, ys, zs, closed) => calls.Add($"line3d {string.Join(",", xs.Cast<double>().Select((x, i) => x + " " + ys[i] + " " + zs[i]))} {closed}"));
            return calls;
        }

        [Fact]
        public void LoadSendsPointsAndEachPartOfLinesAndAreas()
        {
            string path = Write(
                Record(1, 1.0, 2.0),
                Record(8, Box.Concat(new object[] { 2, 3.0, 4.0, 5.0, 6.0 }).ToArray()),
                Record(3, Box.Concat(new object[] { 2, 3, 0, 2, 0.0, 0.0, 1.0, 1.0, 2.0, 0.0 }).ToArray()),
                Record(11, 7.0, 8.0, 9.0, 0.0),
                Record(15, Box.Concat(new object[] { 1, 3, 0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 1.0, 5.0, 1.0, 3.0, 5.0 }).ToArray()));
            Assert.Equal(new[]
            {
                "point 1 2 0", "point 3 4 0", "point 5 6 0",
                "line 0 0,1 1 False", "line 2 0 False",
                "point 7 8 9",
                "line3d 0 0 1,1 0 3,0 0 5 True",
            }, Load(path));
        }

        [Fact]
        public void ReadingStopsAtARecordWhoseLengthDoesNotMatchItsCounts()
        {
            // The polyline claims 3 points but holds 2, so it and everything after it are dropped,
            // and the error reaches the caller.
            string path = Write(Record(1, 1.0, 2.0), Record(3, Box.Concat(new object[] { 1, 3, 0, 0.0, 0.0, 1.0, 1.0 }).ToArray()), Record(1, 3.0, 4.0));
            var calls = new List<string>();
            Assert.ThrowsAny<Exception>(() => Load(path, calls));
            Assert.Equal(new[] { "point 1 2 0" }, calls);
        }
    }
}
