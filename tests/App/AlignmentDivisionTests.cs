using System;
using System.Collections;
using System.IO;
using App;
using Xunit;

namespace Tests.App
{
    public class AlignmentDivisionTests
    {
        [Fact]
        public void AnAlignmentIsDividedIntoPartsAndByDistanceAlongItsCourse()
        {
            string folder = Path.Combine(Path.GetTempPath(), "A08-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                PendingAction alignment = new PendingAction(new DataImporter(folder), "A");
                // Two straights: east from (0, 0) for 60, then north for 40 (stations 100 to 200).
                alignment.Horizontal.Add(new CircularMotionState(1) { StartPoint = new Point2D2(0, 0), EndPoint = new Point2D2(60, 0), StartHeading = Math.PI / 2, StartTime = 100, Length = 60 });
                alignment.Horizontal.Add(new CircularMotionState(1) { StartPoint = new Point2D2(60, 0), EndPoint = new Point2D2(60, 40), StartHeading = 0, StartTime = 160, Length = 40 });

                ArrayList points = new ArrayList();
                Assert.True(alignment.DivideIntoParts(4, points));
                Assert.Equal(new[] { 25d, 0d, 50d, 0d, 60d, 15d }, Coordinates(points));

                points.Clear();
                Assert.True(alignment.DivideByDistance(30, points));
                Assert.Equal(new[] { 30d, 0d, 60d, 0d, 60d, 30d }, Coordinates(points));

                points.Clear();
                Assert.False(alignment.DivideIntoParts(1, points));
                Assert.False(new PendingAction(new DataImporter(folder), "B").DivideByDistance(10, points));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static double[] Coordinates(ArrayList points)
        {
            double[] values = new double[points.Count * 2];
            for (int i = 0; i < points.Count; i++)
            {
                values[2 * i] = Math.Round(((Point2D)points[i]).X, 9);
                values[2 * i + 1] = Math.Round(((Point2D)points[i]).Y, 9);
            }
            return values;
        }
    }
}
