using System;
using System.Globalization;

namespace App
{
    public sealed partial class ReportExporter
    {
        /// <summary>
        /// The point numbered pointNumber (from 1) on the layer's branch (its line of that name):
        /// its grid position (dx easting, dy northing) and its geographic one (dlat, dlon, degrees)
        /// in the drawing's projection; plus when the branch goes on to a next point, which is
        /// given the same way (De, Dn, Delat, Delon) and sets the direction. False where the
        /// branch or the point is not there or the drawing has no projection.
        /// </summary>
        public static bool GetAngleDistance(Project layer, string branch, string pointNumber, out double dx, out double dy, out double dlat, out double dlon, out double De, out double Dn, out double Delat, out double Delon, out bool plus)
        {
            dx = dy = dlat = dlon = De = Dn = Delat = Delon = 0d;
            plus = false;
            ListRecord line = DisplayMetrics.FindBranchByName(layer, branch);
            int number;
            if (line == null || !int.TryParse(pointNumber, NumberStyles.None, CultureInfo.InvariantCulture, out number) || number < 1 || number > line.Points.Count)
            {
                return false;
            }
            DrawingHeader system = NavigationForm.Configuration.Clock;
            if (!Locate(system, (PathSegment)line.Points[number - 1], out dx, out dy, out dlat, out dlon))
            {
                return false;
            }
            plus = number < line.Points.Count && Locate(system, (PathSegment)line.Points[number], out De, out Dn, out Delat, out Delon);
            return true;
        }

        private static bool Locate(DrawingHeader system, PathSegment vertex, out double easting, out double northing, out double latitude, out double longitude)
        {
            easting = vertex.Center.X;
            northing = vertex.Center.Y;
            double height;
            bool found = system.ProjectedToGeographic(easting, northing, vertex.Center.Z, out latitude, out longitude, out height);
            latitude *= 180d / Math.PI;
            longitude *= 180d / Math.PI;
            return found;
        }
    }
}
