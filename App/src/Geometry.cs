using System;
using System.Collections;
using System.Globalization;
using App.Resources;

namespace App
{
    /// <summary>
    /// The survey maths and the formatting of lengths and angles that the screens share. Plan
    /// coordinates are metres, X east and Y north. An angle runs counterclockwise from the X axis;
    /// a bearing (heading) runs clockwise from north; both are in radians. A signed radius is
    /// positive for a counterclockwise arc and negative for a clockwise one.
    /// </summary>
    internal static class Geometry
    {
        private const double TwoPi = 2.0 * Math.PI;

        // Angles

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double AngleToRadians(double degrees) { return ToRadians(degrees); }

        /// <summary>Wraps an angle into [0, 2π).</summary>
        public static double NormalizeAngle(double angle)
        {
            double wrapped = angle % TwoPi;
            return wrapped < 0.0 ? wrapped + TwoPi : wrapped;
        }

        /// <summary>Wraps an angle into [0, 2π) (FullCircle, SphericalSurface and the other kinds)
        /// or (0, 2π] (Positive, so that a full turn stays a full turn).</summary>
        public static double NormalizeAngle(double angle, ExponentKind range)
        {
            double wrapped = NormalizeAngle(angle);
            if (range == ExponentKind.Positive && wrapped == 0.0)
            {
                return TwoPi;
            }
            return wrapped;
        }

        /// <summary>Puts both arc angles in [0, 2π) and then moves the end by a turn where needed,
        /// so that stepping from start in the arc's direction reaches end without wrapping.</summary>
        public static void NormalizeAngles(bool clockwise, ref double startAngle, ref double endAngle)
        {
            startAngle = NormalizeAngle(startAngle);
            endAngle = NormalizeAngle(endAngle);
            if (clockwise && endAngle > startAngle)
            {
                endAngle -= TwoPi;
            }
            else if (!clockwise && endAngle < startAngle)
            {
                endAngle += TwoPi;
            }
        }

        /// <summary>The angle of the direction (dx, dy), in [0, 2π).</summary>
        public static double ComputeAngle(double dx, double dy)
        {
            return NormalizeAngle(Math.Atan2(dy, dx));
        }

        /// <summary>The angle of the direction from the first point to the second.</summary>
        public static double Angle(double x1, double y1, double x2, double y2)
        {
            return ComputeAngle(x2 - x1, y2 - y1);
        }

        /// <summary>The bearing of the direction (dx, dy), in [0, 2π).</summary>
        public static double Bearing(double dx, double dy)
        {
            return NormalizeAngle(Math.Atan2(dx, dy));
        }

        public static double Bearing(double x1, double y1, double x2, double y2)
        {
            return Bearing(x2 - x1, y2 - y1);
        }

        /// <summary>Turns a heading (bearing) into an angle: heading π/2 (east) gives 0.</summary>
        public static double HeadingToAngle(double heading)
        {
            return NormalizeAngle(Math.PI / 2.0 - heading);
        }

        /// <summary>The angle at station turned clockwise from the first point to the second, in
        /// [0, 2π).</summary>
        public static double AngleBetween(Point2D station, Point2D first, Point2D second)
        {
            return NormalizeAngle(Bearing(station.X, station.Y, second.X, second.Y) - Bearing(station.X, station.Y, first.X, first.Y));
        }

        // Distances and plain numbers

        public static double CenterDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public static double CenterDistance(Point2D first, Point2D second)
        {
            return CenterDistance(first.X, first.Y, second.X, second.Y);
        }

        public static double SlopeDistance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double dz = z2 - z1;
            double plan = CenterDistance(x1, y1, x2, y2);
            return Math.Sqrt(plan * plan + dz * dz);
        }

        public static double GetDistance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            return SlopeDistance(x1, y1, z1, x2, y2, z2);
        }

        public static bool AreEqual(double value, double other, double tolerance)
        {
            return Math.Abs(value - other) <= tolerance;
        }

        /// <summary>True when value lies within tolerance of reference.</summary>
        public static bool InRange(double value, double reference, double tolerance)
        {
            return Math.Abs(value - reference) <= tolerance;
        }

        /// <summary>Square squares the value; any other kind leaves it as it is.</summary>
        public static double Scale(double value, ExponentKind kind)
        {
            return kind == ExponentKind.Square ? value * value : value;
        }

        /// <summary>The value at x on the straight line through (x0, y0) and (x1, y1); y0 when the
        /// two x are the same.</summary>
        public static double Interpolate(double x0, double y0, double x1, double y1, double x)
        {
            if (x1 == x0)
            {
                return y0;
            }
            return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
        }

        public static double InterpolateHeight(double x0, double y0, double x1, double y1, double x) { return Interpolate(x0, y0, x1, y1, x); }
        public static double InterpolateY(double x0, double y0, double x1, double y1, double x) { return Interpolate(x0, y0, x1, y1, x); }

        /// <summary>The sample standard deviation of the numbers in values; 0 for fewer than
        /// two.</summary>
        public static double StandardDeviation(ArrayList values)
        {
            int count = values.Count;
            if (count < 2)
            {
                return 0.0;
            }
            double sum = 0.0;
            foreach (object value in values)
            {
                sum += Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            double mean = sum / count;
            double squares = 0.0;
            foreach (object value in values)
            {
                double deviation = Convert.ToDouble(value, CultureInfo.InvariantCulture) - mean;
                squares += deviation * deviation;
            }
            return Math.Sqrt(squares / (count - 1));
        }

        // Lines

        /// <summary>The unit direction (ux, uy) from the first point to the second, its left
        /// normal (nx, ny), turned a quarter turn counterclockwise, and the plan length. Two equal
        /// points give a zero direction and normal.</summary>
        public static void GetCircleAngles(double x1, double y1, double x2, double y2, out double ux, out double uy, out double nx, out double ny, out double length)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            length = Math.Sqrt(dx * dx + dy * dy);
            ux = length > 0.0 ? dx / length : 0.0;
            uy = length > 0.0 ? dy / length : 0.0;
            nx = -uy;
            ny = ux;
        }

        public static void GetCircleAngles(Point2D first, Point2D second, out double ux, out double uy, out double nx, out double ny, out double length)
        {
            GetCircleAngles(first.X, first.Y, second.X, second.Y, out ux, out uy, out nx, out ny, out length);
        }

        /// <summary>Projects p onto the line from the first point to the second: the foot, the
        /// distance along from the first point and the offset across, positive to the right.
        /// False when the two points are the same.</summary>
        public static bool SolveTangentParams(double x1, double y1, double x2, double y2, double px, double py, out double footX, out double footY, out double along, out double across)
        {
            double ux, uy, nx, ny, length;
            GetCircleAngles(x1, y1, x2, y2, out ux, out uy, out nx, out ny, out length);
            along = (px - x1) * ux + (py - y1) * uy;
            across = (px - x1) * uy - (py - y1) * ux;
            footX = x1 + along * ux;
            footY = y1 + along * uy;
            return length > 0.0;
        }

        /// <summary>The point distance along the line from the first point to the second and
        /// offset to its right, with the line's unit direction. False when the two points are the
        /// same.</summary>
        public static bool PointAlong(double x1, double y1, double x2, double y2, double distance, double offset, out double x, out double y, out double ux, out double uy)
        {
            double nx, ny, length;
            GetCircleAngles(x1, y1, x2, y2, out ux, out uy, out nx, out ny, out length);
            x = x1 + distance * ux + offset * uy;
            y = y1 + distance * uy - offset * ux;
            return length > 0.0;
        }

        /// <summary>PointAlong, with the height taken on the grade between the two heights when
        /// both are set.</summary>
        public static bool PointAtDistance(double x1, double y1, Measurement z1, double x2, double y2, Measurement z2, double distance, double offset, out double x, out double y, out double ux, out double uy, out Measurement z)
        {
            bool found = PointAlong(x1, y1, x2, y2, distance, offset, out x, out y, out ux, out uy);
            z = HeightAt(x1, y1, z1, x2, y2, z2, distance);
            return found;
        }

        /// <summary>SolveTangentParams with heights: the foot gets the height on the grade between
        /// the two heights when both are set.</summary>
        public static bool ProjectToLine(double x1, double y1, Measurement z1, double x2, double y2, Measurement z2, double px, double py, out double footX, out double footY, out Measurement footZ, out double station, out double offset)
        {
            bool found = SolveTangentParams(x1, y1, x2, y2, px, py, out footX, out footY, out station, out offset);
            footZ = HeightAt(x1, y1, z1, x2, y2, z2, station);
            return found;
        }

        public static bool ProjectToSegment(double x1, double y1, Measurement z1, double x2, double y2, Measurement z2, double px, double py, out double footX, out double footY, out Measurement footZ, out double station, out double offset)
        {
            return ProjectToLine(x1, y1, z1, x2, y2, z2, px, py, out footX, out footY, out footZ, out station, out offset);
        }

        private static Measurement HeightAt(double x1, double y1, Measurement z1, double x2, double y2, Measurement z2, double distance)
        {
            if (!z1.IsSet || !z2.IsSet)
            {
                return new Measurement(0.0, false);
            }
            return new Measurement(Interpolate(0.0, z1.Value, CenterDistance(x1, y1, x2, y2), z2.Value, distance), true);
        }

        /// <summary>Where the line through 1 and 2 meets the line through 3 and 4. False, with
        /// parallel set, when they do not meet.</summary>
        public static bool TryIntersectLines(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out double x, out double y, out bool parallel)
        {
            double along;
            parallel = !Intersect(x1, y1, x2, y2, x3, y3, x4, y4, out x, out y, out along);
            return !parallel;
        }

        /// <summary>Where the line through 1 and 2 meets the line through 3 and 4; onSegment
        /// tells whether the crossing lies between 1 and 2.</summary>
        public static bool IntersectLines(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out double x, out double y, out bool onSegment)
        {
            double along;
            bool found = Intersect(x1, y1, x2, y2, x3, y3, x4, y4, out x, out y, out along);
            onSegment = found && along >= 0.0 && along <= 1.0;
            return found;
        }

        private static bool Intersect(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out double x, out double y, out double along)
        {
            double dx1 = x2 - x1;
            double dy1 = y2 - y1;
            double dx2 = x4 - x3;
            double dy2 = y4 - y3;
            double denominator = dx1 * dy2 - dy1 * dx2;
            if (denominator == 0.0)
            {
                x = 0.0;
                y = 0.0;
                along = 0.0;
                return false;
            }
            along = ((x3 - x1) * dy2 - (y3 - y1) * dx2) / denominator;
            x = x1 + along * dx1;
            y = y1 + along * dy1;
            return true;
        }

        // Circles and arcs

        /// <summary>The circle through three points. False when they lie on one line.</summary>
        public static bool SolveQuadratic(double x1, double y1, double x2, double y2, double x3, double y3, out double centerX, out double centerY, out double radius)
        {
            double bx = x2 - x1;
            double by = y2 - y1;
            double cx = x3 - x1;
            double cy = y3 - y1;
            double denominator = 2.0 * (bx * cy - by * cx);
            if (denominator == 0.0)
            {
                centerX = 0.0;
                centerY = 0.0;
                radius = 0.0;
                return false;
            }
            double b2 = bx * bx + by * by;
            double c2 = cx * cx + cy * cy;
            double ux = (cy * b2 - by * c2) / denominator;
            double uy = (bx * c2 - cx * b2) / denominator;
            centerX = x1 + ux;
            centerY = y1 + uy;
            radius = Math.Sqrt(ux * ux + uy * uy);
            return true;
        }

        /// <summary>The centre of a circle from two of its chords (first-second and
        /// third-fourth): where their perpendicular bisectors meet. False, with parallel set, when
        /// the bisectors do not meet.</summary>
        public static bool GetCircleCenter(Point2D first, Point2D second, Point2D third, Point2D fourth, out double centerX, out double centerY, out bool parallel)
        {
            double mx1 = (first.X + second.X) / 2.0;
            double my1 = (first.Y + second.Y) / 2.0;
            double mx2 = (third.X + fourth.X) / 2.0;
            double my2 = (third.Y + fourth.Y) / 2.0;
            return TryIntersectLines(mx1, my1, mx1 - (second.Y - first.Y), my1 + (second.X - first.X),
                mx2, my2, mx2 - (fourth.Y - third.Y), my2 + (fourth.X - third.X), out centerX, out centerY, out parallel);
        }

        /// <summary>Where two circles cross: 0, 1 (touching) or 2 points, the first one left of
        /// the line from the first centre to the second. The points carry no height.</summary>
        public static int CircleIntersections(Point2D firstCenter, double firstRadius, Point2D secondCenter, double secondRadius, out Point2D first, out Point2D second)
        {
            first = default(Point2D);
            second = default(Point2D);
            double r1 = Math.Abs(firstRadius);
            double r2 = Math.Abs(secondRadius);
            double ux, uy, nx, ny, distance;
            GetCircleAngles(firstCenter, secondCenter, out ux, out uy, out nx, out ny, out distance);
            if (distance == 0.0 || distance > r1 + r2 || distance < Math.Abs(r1 - r2))
            {
                return 0;
            }
            double along = (r1 * r1 - r2 * r2 + distance * distance) / (2.0 * distance);
            double half = Math.Sqrt(Math.Max(0.0, r1 * r1 - along * along));
            double baseX = firstCenter.X + along * ux;
            double baseY = firstCenter.Y + along * uy;
            first.X = baseX + half * nx;
            first.Y = baseY + half * ny;
            second.X = baseX - half * nx;
            second.Y = baseY - half * ny;
            return half == 0.0 ? 1 : 2;
        }

        /// <summary>Where the line through p and q meets the circle round c: the number of points
        /// (0, 1 or 2) and, for each, whether it lies on the arc from startAngle to endAngle in
        /// the arc's direction.</summary>
        public static int IntersectCircle(double px, double py, double qx, double qy, double cx, double cy, double radius, double startAngle, double endAngle, bool clockwise, out double x1, out double y1, out bool firstOnArc, out double x2, out double y2, out bool secondOnArc)
        {
            x1 = y1 = x2 = y2 = 0.0;
            firstOnArc = secondOnArc = false;
            double footX, footY, along, across;
            if (!SolveTangentParams(px, py, qx, qy, cx, cy, out footX, out footY, out along, out across)
                || Math.Abs(across) > Math.Abs(radius))
            {
                return 0;
            }
            double ux, uy, nx, ny, length;
            GetCircleAngles(px, py, qx, qy, out ux, out uy, out nx, out ny, out length);
            double half = Math.Sqrt(radius * radius - across * across);
            x1 = footX - half * ux;
            y1 = footY - half * uy;
            x2 = footX + half * ux;
            y2 = footY + half * uy;
            firstOnArc = IsOnArc(Angle(cx, cy, x1, y1), startAngle, endAngle, clockwise);
            secondOnArc = IsOnArc(Angle(cx, cy, x2, y2), startAngle, endAngle, clockwise);
            return half == 0.0 ? 1 : 2;
        }

        public static int IntersectArc(double px, double py, double qx, double qy, double cx, double cy, double radius, double startAngle, double endAngle, bool clockwise, out double x1, out double y1, out bool firstOnArc, out double x2, out double y2, out bool secondOnArc)
        {
            return IntersectCircle(px, py, qx, qy, cx, cy, radius, startAngle, endAngle, clockwise, out x1, out y1, out firstOnArc, out x2, out y2, out secondOnArc);
        }

        private static bool IsOnArc(double angle, double startAngle, double endAngle, bool clockwise)
        {
            return clockwise
                ? NormalizeAngle(startAngle - angle) <= NormalizeAngle(startAngle - endAngle)
                : NormalizeAngle(angle - startAngle) <= NormalizeAngle(endAngle - startAngle);
        }

        /// <summary>The length of the arc of the given radius from startAngle to endAngle in the
        /// arc's direction.</summary>
        public static double ArcLength(double startAngle, double endAngle, double radius, bool clockwise)
        {
            double sweep = clockwise ? NormalizeAngle(startAngle - endAngle) : NormalizeAngle(endAngle - startAngle);
            return Math.Abs(radius) * sweep;
        }

        /// <summary>The length of the arc round (cx, cy) from the start point's direction to the
        /// point's direction, in the arc's direction.</summary>
        public static double ArcLength(double cx, double cy, double startX, double startY, double x, double y, double radius, bool clockwise)
        {
            return ArcLength(Angle(cx, cy, startX, startY), Angle(cx, cy, x, y), radius, clockwise);
        }

        public static double ArcDistance(double cx, double cy, double startX, double startY, double x, double y, double radius, bool clockwise)
        {
            return ArcLength(cx, cy, startX, startY, x, y, radius, clockwise);
        }

        public static double ComputeOffset(double cx, double cy, double startX, double startY, double x, double y, double radius, bool clockwise)
        {
            return ArcLength(cx, cy, startX, startY, x, y, radius, clockwise);
        }

        /// <summary>The two ends of the arc round center at the given angles.</summary>
        public static void GetEndPoints(Point2D center, double radius, double startAngle, double endAngle, out Point2D start, out Point2D end)
        {
            start = new Point2D(center.X + Math.Cos(startAngle) * radius, center.Y + Math.Sin(startAngle) * radius, 0.0, false);
            end = new Point2D(center.X + Math.Cos(endAngle) * radius, center.Y + Math.Sin(endAngle) * radius, 0.0, false);
        }

        /// <summary>The centre of the shorter arc of the signed radius from the first point to the
        /// second. False when the radius is zero or shorter than half the chord.</summary>
        private static bool ArcCenter(double x1, double y1, double x2, double y2, double radius, out double cx, out double cy)
        {
            double ux, uy, nx, ny, chord;
            GetCircleAngles(x1, y1, x2, y2, out ux, out uy, out nx, out ny, out chord);
            double half = chord / 2.0;
            cx = (x1 + x2) / 2.0;
            cy = (y1 + y2) / 2.0;
            if (radius == 0.0 || chord == 0.0 || Math.Abs(radius) < half)
            {
                return false;
            }
            double rise = Math.Sqrt(radius * radius - half * half) * Math.Sign(radius);
            cx += rise * nx;
            cy += rise * ny;
            return true;
        }

        /// <summary>The arc of the signed radius from the first point to the second: its centre,
        /// radius, the bearings from the centre to both ends and whether it turns
        /// counterclockwise.</summary>
        public static bool TryGetArc(double x1, double y1, double x2, double y2, double signedRadius, out double cx, out double cy, out double radius, out double startBearing, out double endBearing, out bool counterclockwise)
        {
            counterclockwise = signedRadius > 0.0;
            radius = Math.Abs(signedRadius);
            bool found = ArcCenter(x1, y1, x2, y2, signedRadius, out cx, out cy);
            startBearing = Bearing(cx, cy, x1, y1);
            endBearing = Bearing(cx, cy, x2, y2);
            return found;
        }

        /// <summary>The arc of the signed radius from the first point to the second: its centre,
        /// radius, the angles from the centre to both ends and whether it turns clockwise.</summary>
        public static bool GetArc(double x1, double y1, double x2, double y2, double signedRadius, out double cx, out double cy, out double radius, out double startAngle, out double endAngle, out bool clockwise)
        {
            clockwise = signedRadius < 0.0;
            radius = Math.Abs(signedRadius);
            bool found = ArcCenter(x1, y1, x2, y2, signedRadius, out cx, out cy);
            startAngle = Angle(cx, cy, x1, y1);
            endAngle = Angle(cx, cy, x2, y2);
            return found;
        }

        // Areas, planes and boxes

        /// <summary>
        /// The measures of the outline through points (boxed Point2D): its area, its length (with
        /// the closing side when closed), the mean height when every point has one, and the
        /// centroid. True when it is closed and encloses an area. The second list is taken in the
        /// callers' form; every side is straight.
        /// </summary>
        public static bool FitCircle(ArrayList points, ArrayList arcs, bool closed, out double area, out double length, out Measurement height, out Point2D centroid)
        {
            int count = points.Count;
            area = 0.0;
            length = 0.0;
            height = new Measurement(0.0, false);
            centroid = default(Point2D);
            if (count == 0)
            {
                return false;
            }
            Point2D origin = (Point2D)points[0];
            double doubleArea = 0.0, sumX = 0.0, sumY = 0.0, meanX = 0.0, meanY = 0.0, heights = 0.0;
            bool allHeights = true;
            for (int i = 0; i < count; i++)
            {
                Point2D point = (Point2D)points[i];
                Point2D next = (Point2D)points[(i + 1) % count];
                if (i + 1 < count || closed)
                {
                    length += CenterDistance(point, next);
                }
                double ax = point.X - origin.X, ay = point.Y - origin.Y;
                double bx = next.X - origin.X, by = next.Y - origin.Y;
                double cross = ax * by - bx * ay;
                doubleArea += cross;
                sumX += (ax + bx) * cross;
                sumY += (ay + by) * cross;
                meanX += ax;
                meanY += ay;
                allHeights &= point.Z.IsSet;
                heights += point.Z.Value;
            }
            area = Math.Abs(doubleArea) / 2.0;
            if (doubleArea != 0.0)
            {
                centroid = new Point2D(origin.X + sumX / (3.0 * doubleArea), origin.Y + sumY / (3.0 * doubleArea), 0.0, false);
            }
            else
            {
                centroid = new Point2D(origin.X + meanX / count, origin.Y + meanY / count, 0.0, false);
            }
            if (allHeights)
            {
                height = new Measurement(heights / count, true);
                centroid.Z = height;
            }
            return closed && count > 2 && area > 0.0;
        }

        /// <summary>The plane through three points with heights: its unit normal and its offset
        /// (normal · point). False when the points lie on one line.</summary>
        public static bool PlaneFromPoints(Point2D first, Point2D second, Point2D third, out double normalX, out double normalY, out double normalZ, out double offset)
        {
            double ux = second.X - first.X, uy = second.Y - first.Y, uz = second.Z.Value - first.Z.Value;
            double vx = third.X - first.X, vy = third.Y - first.Y, vz = third.Z.Value - first.Z.Value;
            normalX = uy * vz - uz * vy;
            normalY = uz * vx - ux * vz;
            normalZ = ux * vy - uy * vx;
            double size = Math.Sqrt(normalX * normalX + normalY * normalY + normalZ * normalZ);
            if (size == 0.0)
            {
                offset = 0.0;
                return false;
            }
            normalX /= size;
            normalY /= size;
            normalZ /= size;
            offset = normalX * first.X + normalY * first.Y + normalZ * first.Z.Value;
            return true;
        }

        /// <summary>The smallest box holding both points.</summary>
        public static BoundingBox BoundsOf(Point2D first, Point2D second)
        {
            BoundingBox box;
            box.MinX = Math.Min(first.X, second.X);
            box.MinY = Math.Min(first.Y, second.Y);
            box.MaxX = Math.Max(first.X, second.X);
            box.MaxY = Math.Max(first.Y, second.Y);
            return box;
        }

        public static BoundingBox GetBoundingBox(Point2D first, Point2D second) { return BoundsOf(first, second); }
        public static BoundingBox BoundsFromPoints(Point2D first, Point2D second) { return BoundsOf(first, second); }

        public static bool Contains(Point2D point, BoundingBox box)
        {
            return point.X >= box.MinX && point.X <= box.MaxX && point.Y >= box.MinY && point.Y <= box.MaxY;
        }

        // Formatting and reading of lengths, angles and slopes

        // Length units by index, in UnitKind's order: 0 metre, 1 foot, 2 US survey foot,
        // 3 kilometre, 4 mile, 5 inch.
        private static readonly double[] metresPerUnit = { 1.0, 0.3048, 1200.0 / 3937.0, 1000.0, 1609.344, 0.0254 };
        private static readonly string[] lengthSymbols = { Strings.Get(100401), Strings.Get(100402), Strings.Get(100402), Strings.Get(100403), Strings.Get(100404), Strings.Get(100405) };

        public static double MetresPer(int unit)
        {
            return unit > 0 && unit < metresPerUnit.Length ? metresPerUnit[unit] : 1.0;
        }

        private static string Symbol(int unit)
        {
            return unit > 0 && unit < lengthSymbols.Length ? lengthSymbols[unit] : lengthSymbols[0];
        }

        private static string Fixed(double value, int decimals)
        {
            return value.ToString("F" + Math.Max(0, decimals), CultureInfo.CurrentCulture);
        }

        /// <summary>A length in metres written in unit (an index as above) with the given decimals, and the unit's
        /// symbol when withUnit.</summary>
        public static string FormatLength(double metres, int unit, int decimals, bool withUnit)
        {
            string text = Fixed(metres / MetresPer(unit), decimals);
            return withUnit ? text + " " + Symbol(unit) : text;
        }

        public static string FormatDistance(double metres, int unit, int decimals, bool withUnit)
        {
            return FormatLength(metres, unit, decimals, withUnit);
        }

        /// <summary>An area in square metres written in the square of unit.</summary>
        public static string FormatArea(double squareMetres, int unit, int decimals, bool withUnit)
        {
            double size = MetresPer(unit);
            string text = Fixed(squareMetres / (size * size), decimals);
            return withUnit ? text + " " + Symbol(unit) + "²" : text;
        }

        /// <summary>Reads a length typed in unit (either decimal separator) as metres; invalid is
        /// set when the text is no number.</summary>
        public static double ParseLength(string text, int unit, out bool invalid)
        {
            return DisplayMetrics.ParseDouble(text, out invalid) * MetresPer(unit);
        }

        /// <summary>A number with the given decimals in format's notation, grouped in thousands
        /// when grouped.</summary>
        public static string FormatNumber(double value, IFormatProvider format, int decimals, bool grouped)
        {
            return value.ToString((grouped ? "N" : "F") + Math.Max(0, decimals), format);
        }

        // Angle units by index: 0 degrees, 1 gon, 2 radians.
        private static double UnitsPerRadian(int unit)
        {
            return unit == 1 ? 200.0 / Math.PI : unit == 2 ? 1.0 : 180.0 / Math.PI;
        }

        private static string AngleSymbol(int unit)
        {
            return unit == 1 ? " " + Strings.Get(100406) : unit == 2 ? " " + Strings.Get(100407) : "°";
        }

        /// <summary>An angle in radians written in unit (0 degrees, 1 gon, 2 radians) with the
        /// given decimals. Unless signed, it is first wrapped into one turn. The kind of angle does
        /// not change how it is written.</summary>
        public static string FormatAngle(double radians, int unit, EditMode kind, int decimals, bool signed, bool withUnit)
        {
            double angle = signed ? radians : NormalizeAngle(radians);
            string text = Fixed(angle * UnitsPerRadian(unit), decimals);
            return withUnit ? text + AngleSymbol(unit) : text;
        }

        /// <summary>FormatAngle for an angle counted from the X axis counterclockwise, written from
        /// origin: 0 keeps it so, 1 counts it from north clockwise (as a bearing).</summary>
        public static string FormatAngle(double radians, int unit, EditMode kind, int origin, int decimals, bool signed, bool withUnit)
        {
            return FormatAngle(origin == 1 ? Math.PI / 2.0 - radians : radians, unit, kind, decimals, signed, withUnit);
        }

        /// <summary>Reads an angle typed in unit as radians, wrapped into one turn unless signed;
        /// failed is set when the text is no number.</summary>
        public static double ParseAngle(string text, int unit, EditMode kind, bool signed, out bool failed)
        {
            double angle = DisplayMetrics.ParseDouble(text, out failed) / UnitsPerRadian(unit);
            return signed ? angle : NormalizeAngle(angle);
        }

        /// <summary>A slope (rise over run) written in slopeUnit: 0 percent, 1 as the angle of the
        /// slope in angleUnit, 2 per mille.</summary>
        public static string FormatSlope(double slope, int slopeUnit, int angleUnit, int decimals, bool withUnit)
        {
            if (slopeUnit == 1)
            {
                return FormatAngle(Math.Atan(slope), angleUnit, EditMode.Vertical, decimals, true, withUnit);
            }
            if (slopeUnit == 2)
            {
                string perMille = Fixed(slope * 1000.0, decimals);
                return withUnit ? perMille + "‰" : perMille;
            }
            string percent = Fixed(slope * 100.0, decimals);
            return withUnit ? percent + "%" : percent;
        }
    }
}
