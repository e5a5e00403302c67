using System;

namespace App
{
    /// <summary>What the stake-out screens stake out to: an object of the drawing along its path
    /// (Normal), the straight line from one point to another (Outline), or an arc (Filled).</summary>
    internal enum RenderMode
    {
        Normal = 0,
        Outline = 1,
        Filled = 2
    }

    /// <summary>
    /// The stake-out screens' switches. The station is counted from the start (Off) or from the
    /// end (On); the height the height difference is taken to is the start's (Off), the end's
    /// (On) or the one on the grade between them (Alternate). A screen starts with Primary for
    /// the station and Secondary for the height.
    /// </summary>
    internal enum Toggle
    {
        Off = 0,
        On = 1,
        Alternate = 2,
        Start = Off,
        End = On,
        Inverted = On,
        Primary = Off,
        Secondary = Alternate
    }

    /// <summary>The target the stake-out screens open on: what is picked on the map (the
    /// drawing's selection, Project.Selections).</summary>
    internal sealed class StakeOutTarget
    {
        public RenderMode Mode;

        /// <summary>The object staked out to (Normal), its arc (Filled).</summary>
        public BrushTool Selection;

        /// <summary>The line's or the arc's start and end.</summary>
        public Point2D Start;
        public Point2D End;

        /// <summary>The arc's centre, radius, angles (radians, counterclockwise from east) and sense.</summary>
        public Point2D Center;
        public double Radius;
        public double StartAngle;
        public double EndAngle;
        public bool Clockwise;

        /// <summary>
        /// The target the selection names: an arc, or another object with a path, picked on the
        /// map (the first such one); else the line from the first point picked to the second.
        /// Null when the selection names none of these.
        /// </summary>
        public static StakeOutTarget FromSelection(DataImporter importer)
        {
            StakeOutTarget target = new StakeOutTarget();
            int points = 0;
            foreach (object item in importer.Project.Selections)
            {
                CircleEntry arc = item as CircleEntry;
                EntryEventArgs point = item as EntryEventArgs;
                if (arc != null && arc.Radius > 0d)
                {
                    target.Mode = RenderMode.Filled;
                    target.Selection = arc;
                    target.Center = arc.Center;
                    target.Radius = arc.Radius;
                    target.StartAngle = arc.StartAngle;
                    target.EndAngle = arc.EndAngle;
                    target.Clockwise = arc.Clockwise;
                    Geometry.GetEndPoints(arc.Center, arc.Radius, arc.StartAngle, arc.EndAngle, out target.Start, out target.End);
                    target.Start.Z = arc.Center.Z;
                    target.End.Z = arc.Center.Z;
                    return target;
                }
                if (point == null && item is BrushTool && ((BrushTool)item).GetLength() > 0d)
                {
                    target.Mode = RenderMode.Normal;
                    target.Selection = (BrushTool)item;
                    return target;
                }
                if (point != null && point.HasPosition && points < 2)
                {
                    if (points == 0)
                    {
                        target.Start = point.Position;
                    }
                    else
                    {
                        target.End = point.Position;
                    }
                    points++;
                }
            }
            if (points == 2 && Geometry.CenterDistance(target.Start, target.End) > 0d)
            {
                target.Mode = RenderMode.Outline;
                return target;
            }
            return null;
        }
    }

    /// <summary>The grid the positions of a coordinate system are given in.</summary>
    internal static class Projection
    {
        /// <summary>
        /// The meridian convergence (radians) and the scale factor at a position (longitude,
        /// latitude, radians) of the system: system 0, the receiver's own geographic coordinates,
        /// is no grid, so it has none and a scale of 1.
        /// </summary>
        public static void ToGrid(int system, double longitude, double latitude, out double convergence, out double scale)
        {
            convergence = 0d;
            scale = 1d;
        }
    }
}
