using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;

namespace App
{
    /// <summary>
    /// A drawn object as CoordinateEditor's map tools handle it: picked (Selected), drawn by the
    /// session onto the map, and followed along its path. A kind that has a path (a line, an arc,
    /// a circle, a line through vertices) gives it as pieces (AddPieces), straight or round; the
    /// length, the points at a distance along it, its division, the nearest point to a tap, its
    /// bounds and whether a box takes it all follow from them.
    /// </summary>
    public abstract partial class BrushTool
    {
        /// <summary>Picked by a tool: drawn highlighted until it is let go.</summary>
        public bool Selected;

        /// <summary>Set once the object's derived values are worked out; a tool clears it to
        /// have them worked out again.</summary>
        public bool IsCalculated;

        /// <summary>Whether the object's label point is drawn with it.</summary>
        public bool CopyMainTextPoint = true;

        /// <summary>The record that owns the object: the alignment of an alignment element, the
        /// layer or source of the others.</summary>
        public uint LayerId { get { return this.OwnerId; } }
        public uint TrackId { get { return this.OwnerId; } }
        public uint SettingsId { get { return this.OwnerId; } }

        /// <summary>The number of vertices of the object's path.</summary>
        public virtual int PointCount
        {
            get
            {
                List<PathPiece> pieces = this.GetPieces();
                return pieces.Count == 0 ? 0 : pieces.Count + 1;
            }
        }

        // Drawing: the mode is the one the tool asks for, Selected for a picked object (an erase
        // or mark stays what it is).

        public bool Draw(DataImporter session, ItemListView view, UpdateMode mode)
        {
            if (this.Selected && mode != UpdateMode.Erase && mode != UpdateMode.Mark && mode != UpdateMode.Hide)
            {
                mode = UpdateMode.Selected;
            }
            return this.Paint(session, view, mode);
        }

        public bool Refresh(DataImporter session, ItemListView view, UpdateMode mode) { return this.Draw(session, view, mode); }
        public bool Render(DataImporter session, ItemListView view, UpdateMode mode) { return this.Draw(session, view, mode); }
        public bool Apply(DataImporter session, ItemListView view, UpdateMode mode) { return this.Draw(session, view, mode); }
        public bool AddToView(DataImporter session, ItemListView view, UpdateMode mode) { return this.Draw(session, view, mode); }

        /// <summary>Draws the object: its path in its colour (the view's own where it has none),
        /// or what the kind draws itself.</summary>
        protected virtual bool Paint(DataImporter session, ItemListView view, UpdateMode mode)
        {
            List<PathPiece> pieces = this.GetPieces();
            if (pieces.Count == 0)
            {
                return this.Draw(view, mode, -1, 0, 1, 1f);
            }
            short color = this.tintStyle;
            short width = (short)Math.Max(1, Math.Round(this.lineWidth));
            bool shown = false;
            foreach (PathPiece piece in pieces)
            {
                if (piece.IsArc)
                {
                    shown |= view.DrawArc(piece.CenterX, piece.CenterY, 0d, piece.Radius, piece.StartAngle, piece.StartAngle + piece.Sweep, piece.Sweep < 0d, color, 0, width, 1f, mode);
                }
                else
                {
                    shown |= view.DrawLine(piece.Start.X, piece.Start.Y, piece.Start.Z.Value, piece.End.X, piece.End.Y, piece.End.Z.Value, color, 0, width, 1f, mode);
                }
            }
            return shown;
        }

        // The path

        /// <summary>A piece of a path: straight from Start to End, or round CenterX, CenterY with
        /// Radius from StartAngle through Sweep (radians, counterclockwise when positive).</summary>
        protected sealed class PathPiece
        {
            public Point2D Start;
            public Point2D End;
            public bool IsArc;
            public double CenterX, CenterY, Radius, StartAngle, Sweep;

            public double Length { get { return this.IsArc ? Math.Abs(this.Radius * this.Sweep) : Geometry.CenterDistance(this.Start, this.End); } }

            /// <summary>The point at distance along the piece (beyond its ends on its line or
            /// circle), its height on the grade between the ends' heights where both have one.</summary>
            public Point2D PointAt(double distance)
            {
                double length = this.Length;
                Point2D point;
                if (this.IsArc)
                {
                    double angle = this.StartAngle + Math.Sign(this.Sweep) * distance / this.Radius;
                    point = new Point2D(this.CenterX + Math.Cos(angle) * this.Radius, this.CenterY + Math.Sin(angle) * this.Radius, 0d, false);
                }
                else
                {
                    double t = length > 0d ? distance / length : 0d;
                    point = new Point2D(this.Start.X + (this.End.X - this.Start.X) * t, this.Start.Y + (this.End.Y - this.Start.Y) * t, 0d, false);
                }
                if (this.Start.Z.IsSet && this.End.Z.IsSet)
                {
                    point.Z = new Measurement(length > 0d ? Geometry.Interpolate(0d, this.Start.Z.Value, length, this.End.Z.Value, distance) : this.Start.Z.Value, true);
                }
                return point;
            }

            /// <summary>The distance along the piece of the point on it nearest to (x, y).</summary>
            public double Project(double x, double y)
            {
                double length = this.Length;
                if (this.IsArc)
                {
                    double turn = Geometry.NormalizeAngle(Math.Sign(this.Sweep) * (Geometry.Angle(this.CenterX, this.CenterY, x, y) - this.StartAngle));
                    double along = turn * this.Radius;
                    // Past the end: the nearer end of the arc.
                    if (along > length)
                    {
                        along = (Geometry.NormalizeAngle(-turn) * this.Radius < along - length) ? 0d : length;
                    }
                    return along;
                }
                double foot, footX, footY, across;
                Geometry.SolveTangentParams(this.Start.X, this.Start.Y, this.End.X, this.End.Y, x, y, out footX, out footY, out foot, out across);
                return Math.Max(0d, Math.Min(length, foot));
            }
        }

        protected static PathPiece Straight(Point2D start, Point2D end)
        {
            return new PathPiece { Start = start, End = end };
        }

        protected static PathPiece Round(double centerX, double centerY, double radius, double startAngle, double sweep, Measurement startHeight, Measurement endHeight)
        {
            PathPiece piece = new PathPiece { IsArc = true, CenterX = centerX, CenterY = centerY, Radius = Math.Abs(radius), StartAngle = startAngle, Sweep = sweep };
            piece.Start = new Point2D(centerX + Math.Cos(startAngle) * piece.Radius, centerY + Math.Sin(startAngle) * piece.Radius, startHeight.Value, startHeight.IsSet);
            piece.End = new Point2D(centerX + Math.Cos(startAngle + sweep) * piece.Radius, centerY + Math.Sin(startAngle + sweep) * piece.Radius, endHeight.Value, endHeight.IsSet);
            return piece;
        }

        /// <summary>Adds the pieces of the object's path; a kind without one adds none.</summary>
        protected virtual void AddPieces(List<PathPiece> pieces)
        {
        }

        protected List<PathPiece> GetPieces()
        {
            List<PathPiece> pieces = new List<PathPiece>();
            this.AddPieces(pieces);
            return pieces;
        }

        /// <summary>The vertices of the object's path: the start of each piece and the end of
        /// the last.</summary>
        public List<Point2D> GetVertices()
        {
            List<Point2D> vertices = new List<Point2D>();
            List<PathPiece> pieces = this.GetPieces();
            foreach (PathPiece piece in pieces)
            {
                vertices.Add(piece.Start);
            }
            if (pieces.Count > 0)
            {
                vertices.Add(pieces[pieces.Count - 1].End);
            }
            return vertices;
        }

        /// <summary>The length of the object's path.</summary>
        public double GetLength()
        {
            double length = 0d;
            foreach (PathPiece piece in this.GetPieces())
            {
                length += piece.Length;
            }
            return length;
        }

        /// <summary>The point at station along the path (from its start; before the start and
        /// past the end on the first and last piece extended). False for an object without a
        /// path.</summary>
        public bool PointAtStation(double station, out Point2D point)
        {
            List<PathPiece> pieces = this.GetPieces();
            point = default(Point2D);
            if (pieces.Count == 0)
            {
                return false;
            }
            double start = 0d;
            for (int i = 0; i < pieces.Count; i++)
            {
                double length = pieces[i].Length;
                if (station <= start + length || i == pieces.Count - 1 || (station < start && i == 0))
                {
                    point = pieces[i].PointAt(station - start);
                    return true;
                }
                start += length;
            }
            return false;
        }

        /// <summary>The station of the point of the path nearest to (x, y), with that point;
        /// false for an object without a path.</summary>
        public bool ProjectOnPath(double x, double y, out Point2D nearest, out double station)
        {
            nearest = default(Point2D);
            station = 0d;
            double best = double.MaxValue;
            double start = 0d;
            bool found = false;
            foreach (PathPiece piece in this.GetPieces())
            {
                double along = piece.Project(x, y);
                Point2D point = piece.PointAt(along);
                double distance = Geometry.CenterDistance(x, y, point.X, point.Y);
                if (distance < best)
                {
                    best = distance;
                    nearest = point;
                    station = start + along;
                    found = true;
                }
                start += piece.Length;
            }
            return found;
        }

        /// <summary>
        /// The point distance along the object, measured from its end nearer to (x, y) (a
        /// negative distance lies before that end, on the path extended). With store, a path
        /// through vertices takes the point as a vertex of its own. False for an object without a
        /// path.
        /// </summary>
        public virtual bool FindPointAtDistance(double x, double y, double distance, out double pointX, out double pointY, out Measurement pointZ, bool store)
        {
            pointX = 0d;
            pointY = 0d;
            pointZ = default(Measurement);
            List<PathPiece> pieces = this.GetPieces();
            if (pieces.Count == 0)
            {
                return false;
            }
            double length = this.GetLength();
            Point2D first = pieces[0].Start;
            Point2D last = pieces[pieces.Count - 1].End;
            bool fromEnd = Geometry.CenterDistance(x, y, last.X, last.Y) < Geometry.CenterDistance(x, y, first.X, first.Y);
            double station = fromEnd ? length - distance : distance;
            Point2D point;
            if (!this.PointAtStation(station, out point))
            {
                return false;
            }
            pointX = point.X;
            pointY = point.Y;
            pointZ = point.Z;
            if (store)
            {
                this.InsertVertex(station, point);
            }
            return true;
        }

        /// <summary>FindNearest over the path: the nearest point, its station and the offset of
        /// (x, y) from it, positive to the right of the path.</summary>
        protected bool NearestOnPath(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            Point2D nearest;
            bool found = this.ProjectOnPath(x, y, out nearest, out station);
            nearestX = nearest.X;
            nearestY = nearest.Y;
            elevation = nearest.Z;
            offset = found ? this.SideOf(x, y, station) * Geometry.CenterDistance(x, y, nearest.X, nearest.Y) : 0d;
            return found;
        }

        /// <summary>Makes the point at station a vertex of the path, where the kind keeps
        /// vertices of its own.</summary>
        protected virtual void InsertVertex(double station, Point2D point)
        {
        }

        /// <summary>The points that divide the path into parts equal parts: its start, the
        /// dividing points and its end (parts + 1 points). False for no parts or no path.</summary>
        public virtual bool DivideIntoParts(int parts, ArrayList points)
        {
            double length = this.GetLength();
            if (parts <= 0 || this.GetPieces().Count == 0)
            {
                return false;
            }
            for (int i = 0; i <= parts; i++)
            {
                Point2D point;
                this.PointAtStation(length * i / parts, out point);
                points.Add(point);
            }
            return true;
        }

        /// <summary>The points every distance along the path from its start, and its end where
        /// that is not one of them. False for no distance or no path.</summary>
        public virtual bool DivideByDistance(double distance, ArrayList points)
        {
            double length = this.GetLength();
            if (distance <= 0d || this.GetPieces().Count == 0)
            {
                return false;
            }
            Point2D point;
            int count = (int)Math.Floor(length / distance + 1e-9);
            for (int i = 0; i <= count; i++)
            {
                this.PointAtStation(i * distance, out point);
                points.Add(point);
            }
            if (length - count * distance > 1e-9)
            {
                this.PointAtStation(length, out point);
                points.Add(point);
            }
            return true;
        }

        /// <summary>The corners of the path's pieces and points on its round ones, for boxes to
        /// test it by.</summary>
        protected List<Point2D> Outline()
        {
            List<Point2D> outline = new List<Point2D>();
            foreach (PathPiece piece in this.GetPieces())
            {
                if (outline.Count == 0)
                {
                    outline.Add(piece.Start);
                }
                if (piece.IsArc)
                {
                    int steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(piece.Sweep) / (Math.PI / 32d)));
                    for (int i = 1; i <= steps; i++)
                    {
                        outline.Add(piece.PointAt(piece.Length * i / steps));
                    }
                }
                else
                {
                    outline.Add(piece.End);
                }
            }
            return outline;
        }

        /// <summary>Whether a box picks the object: Window when the object lies wholly inside it,
        /// any other setting when some part of it is inside.</summary>
        public bool IsPickedBy(BinaryTextSetting setting, BoundingBox box)
        {
            if (setting == BinaryTextSetting.Window)
            {
                BoundingBox bounds = this.GetBounds();
                return bounds.MinX >= box.MinX && bounds.MaxX <= box.MaxX && bounds.MinY >= box.MinY && bounds.MaxY <= box.MaxY;
            }
            return this.HitTest(setting, box);
        }

        /// <summary>Whether the line from (x1, y1) to (x2, y2) has a part inside the box.</summary>
        protected static bool Crosses(double x1, double y1, double x2, double y2, BoundingBox box)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double enter = 0d;
            double leave = 1d;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x1 - box.MinX, box.MaxX - x1, y1 - box.MinY, box.MaxY - y1 };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0d)
                {
                    if (q[i] < 0d)
                    {
                        return false;
                    }
                }
                else if (p[i] < 0d)
                {
                    enter = Math.Max(enter, q[i] / p[i]);
                }
                else
                {
                    leave = Math.Min(leave, q[i] / p[i]);
                }
            }
            return enter <= leave;
        }

        /// <summary>Whether some part of the path is inside the box.</summary>
        protected bool OutlineCrosses(BoundingBox box)
        {
            List<Point2D> outline = this.Outline();
            for (int i = 0; i + 1 < outline.Count; i++)
            {
                if (Crosses(outline[i].X, outline[i].Y, outline[i + 1].X, outline[i + 1].Y, box))
                {
                    return true;
                }
            }
            return outline.Count == 1 && Geometry.Contains(outline[0], box);
        }

        /// <summary>The box round the path.</summary>
        protected BoundingBox OutlineBounds()
        {
            List<Point2D> outline = this.Outline();
            BoundingBox box = default(BoundingBox);
            for (int i = 0; i < outline.Count; i++)
            {
                BoundingBox point = Geometry.BoundsOf(outline[i], outline[i]);
                box = i == 0 ? point : Geometry.BoundsOf(new Point2D(Math.Min(box.MinX, point.MinX), Math.Min(box.MinY, point.MinY), 0d, false), new Point2D(Math.Max(box.MaxX, point.MaxX), Math.Max(box.MaxY, point.MaxY), 0d, false));
            }
            return box;
        }
    }
}
