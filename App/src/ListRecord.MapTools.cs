using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;

namespace App
{
    /// <summary>
    /// A line through vertices as the map tools handle it. While it is being built (a batch, not
    /// Completed) the map knows it as kind 205; once completed as a record (made from a batch, or
    /// from the start) as kind 301. Its path runs through the vertices, straight, or round where a
    /// vertex carries the signed radius of the arc to the next one (Geometry.GetArc).
    /// </summary>
    public partial class ListRecord
    {
        /// <summary>The table item and state of a record, and its symbol.</summary>
        public string Item = "";
        public ConnectionState2 State;
        public int Symbol;

        public override int GetRecordType()
        {
            return 301;
        }

        public override int GetKind()
        {
            return this.Completed ? 301 : 205;
        }

        /// <summary>The vertices of the line.</summary>
        public override int PointCount { get { return this.Points.Count; } }

        /// <summary>Ends the building of the line: it is closed when its last vertex falls on its
        /// first.</summary>
        public void Finish()
        {
            int count = this.Points.Count;
            this.IsClosed = count > 3 && Geometry.CenterDistance(((PathSegment)this.Points[0]).Center, ((PathSegment)this.Points[count - 1]).Center) == 0d;
        }

        /// <summary>Marks the line's measures as worked out again (TryGetMeasures reads them from
        /// the vertices).</summary>
        public void Recalculate()
        {
            this.IsCalculated = true;
        }

        /// <summary>The area (of a closed line), the length, the mean height (where every vertex
        /// has one) and the centre of the line's vertices; true when it encloses an area.</summary>
        public bool TryGetMeasures(out double area, out double length, out Measurement height, out Point2D point)
        {
            ArrayList corners = new ArrayList();
            foreach (PathSegment segment in this.Points)
            {
                corners.Add(segment.Center);
            }
            if (this.IsClosed && corners.Count > 1)
            {
                corners.RemoveAt(corners.Count - 1);
            }
            double straight;
            bool hasArea = Geometry.FitCircle(corners, null, this.IsClosed, out area, out straight, out height, out point);
            length = this.GetLength();
            return hasArea;
        }

        /// <summary>The line as drawn objects of their own, one a piece: a straight stretch
        /// (IndexedRecordWriter) or an arc (CircleEntry), each of the line's dataset.</summary>
        public List<BrushTool> GetRoutes()
        {
            List<BrushTool> routes = new List<BrushTool>();
            foreach (PathPiece piece in this.GetPieces())
            {
                if (piece.IsArc)
                {
                    CircleEntry arc = new CircleEntry();
                    arc.Center = new Point2D(piece.CenterX, piece.CenterY, 0d, false);
                    arc.Radius = piece.Radius;
                    arc.StartAngle = piece.StartAngle;
                    arc.EndAngle = piece.StartAngle + piece.Sweep;
                    arc.Clockwise = piece.Sweep < 0d;
                    arc.Layer = this.Layer;
                    arc.ProjectId = this.DatasetId;
                    routes.Add(arc);
                }
                else
                {
                    IndexedRecordWriter stretch = new IndexedRecordWriter();
                    stretch.Start = piece.Start;
                    stretch.End = piece.End;
                    stretch.ProjectId = this.DatasetId;
                    routes.Add(stretch);
                }
            }
            return routes;
        }

        /// <summary>Once the line has become another record, its own record (where it was
        /// written) is written again without vertices, so the drawing holds the line once.</summary>
        public void WriteId(IPathStream stream)
        {
            if (stream != null && this.Timestamp != 0L)
            {
                this.Points.Clear();
                this.Save(stream);
            }
        }

        protected override void AddPieces(List<PathPiece> pieces)
        {
            for (int i = 0; i + 1 < this.Points.Count; i++)
            {
                PathSegment from = (PathSegment)this.Points[i];
                PathSegment to = (PathSegment)this.Points[i + 1];
                double cx, cy, radius, startAngle, endAngle;
                bool clockwise;
                if (from.Radius != 0d && Geometry.GetArc(from.Center.X, from.Center.Y, to.Center.X, to.Center.Y, from.Radius, out cx, out cy, out radius, out startAngle, out endAngle, out clockwise))
                {
                    Geometry.NormalizeAngles(clockwise, ref startAngle, ref endAngle);
                    pieces.Add(Round(cx, cy, radius, startAngle, endAngle - startAngle, from.Center.Z, to.Center.Z));
                }
                else
                {
                    pieces.Add(Straight(from.Center, to.Center));
                }
            }
        }

        /// <summary>A new vertex at station, between the vertices round it.</summary>
        protected override void InsertVertex(double station, Point2D point)
        {
            double start = 0d;
            List<PathPiece> pieces = this.GetPieces();
            for (int i = 0; i < pieces.Count; i++)
            {
                if (station > start && station < start + pieces[i].Length)
                {
                    PathSegment vertex = new PathSegment();
                    vertex.Center = point;
                    vertex.Radius = pieces[i].IsArc ? ((PathSegment)this.Points[i]).Radius : 0d;
                    this.Points.Insert(i + 1, vertex);
                    return;
                }
                start += pieces[i].Length;
            }
        }

        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            return this.OutlineCrosses(bounds);
        }

        public override BoundingBox GetBounds()
        {
            return this.OutlineBounds();
        }

        public override bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            return this.NearestOnPath(x, y, out nearestX, out nearestY, out elevation, out station, out offset);
        }
    }
}
