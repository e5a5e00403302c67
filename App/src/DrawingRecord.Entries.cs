using System;
using System.Collections.Generic;
using App.Resources;

namespace App
{
    // The drawing records CoordinateEditor's construction tools make and the map draws: a full
    // circle (PointEntry, kind 202), an arc (CircleEntry, kind 203) and a name label (NameRecord,
    // kind 204). Each is written by Bind to the open drawing.

    public abstract partial class DrawingRecord
    {
        /// <summary>Writes the record to the open drawing (none: nothing).</summary>
        public void Bind(IPathStream store)
        {
            if (store != null)
            {
                this.Save(store);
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

    /// <summary>A full circle round Center: the ids of the points it was made from are Group
    /// (its centre's, or the first's) and SecondGroup (the point on it).</summary>
    public partial class PointEntry
    {
        public uint Group { get { return this.FirstId; } set { this.FirstId = value; } }
        public uint SecondGroup { get { return this.SecondId; } set { this.SecondId = value; } }

        public override int GetKind()
        {
            return 202;
        }

        protected override void AddPieces(List<PathPiece> pieces)
        {
            if (this.Radius != 0d)
            {
                pieces.Add(Round(this.Center.X, this.Center.Y, this.Radius, 0d, 2d * Math.PI, this.Center.Z, this.Center.Z));
            }
        }
    }

    /// <summary>An arc round Center from StartAngle to EndAngle (radians, counterclockwise from
    /// east), turning clockwise or not; equal angles make the whole circle. StartGroup and
    /// EndGroup are the ids of the points it starts and ends at, Group the one it belongs to;
    /// ProjectId is the drawing it was made for.</summary>
    public partial class CircleEntry
    {
        public uint Layer;
        public Point2D Center;
        public double Radius;
        public double StartAngle;
        public double EndAngle;
        public bool Clockwise;
        public uint StartGroup;
        public uint EndGroup;
        public uint Group;
        public uint ProjectId;

        public override int GetKind()
        {
            return 203;
        }

        /// <summary>The turn from StartAngle to EndAngle in the arc's direction (a whole turn
        /// for equal angles), negative when clockwise.</summary>
        public double Sweep
        {
            get
            {
                double sweep = this.Clockwise ? Geometry.NormalizeAngle(this.StartAngle - this.EndAngle) : Geometry.NormalizeAngle(this.EndAngle - this.StartAngle);
                if (sweep == 0d)
                {
                    sweep = 2d * Math.PI;
                }
                return this.Clockwise ? -sweep : sweep;
            }
        }

        /// <summary>Brings the arc into the system given: it is cut from a line of the drawing, already in the drawing's plan coordinates, so it keeps them.</summary>
        public void Transform(DrawingHeader system)
        {
        }

        protected override void ReadFields(IPathStream stream)
        {
            this.Layer = stream.ReadUInt32();
            this.Center = stream.ReadPoint();
            this.Radius = stream.ReadDouble();
            this.StartAngle = stream.ReadDouble();
            this.EndAngle = stream.ReadDouble();
            this.Clockwise = stream.ReadBoolean();
            this.StartGroup = stream.ReadUInt32();
            this.EndGroup = stream.ReadUInt32();
            this.Group = stream.ReadUInt32();
            this.ProjectId = stream.ReadUInt32();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteUInt32(this.Layer);
            stream.WritePoint(this.Center);
            stream.WriteDouble(this.Radius);
            stream.WriteDouble(this.StartAngle);
            stream.WriteDouble(this.EndAngle);
            stream.WriteBoolean(this.Clockwise);
            stream.WriteUInt32(this.StartGroup);
            stream.WriteUInt32(this.EndGroup);
            stream.WriteUInt32(this.Group);
            stream.WriteUInt32(this.ProjectId);
        }

        protected override void AddPieces(List<PathPiece> pieces)
        {
            if (this.Radius != 0d)
            {
                pieces.Add(Round(this.Center.X, this.Center.Y, this.Radius, this.StartAngle, this.Sweep, this.Center.Z, this.Center.Z));
            }
        }
    }

    /// <summary>A name label: Prefix, Text and Suffix written at Position, at Scale, on a layer,
    /// for the point it belongs to (Group).</summary>
    public partial class NameRecord
    {
        public uint Layer;
        public Point2D Position;
        public double Scale = 1d;
        public string Prefix = "";
        public string Suffix = "";
        public string Text = "";
        public uint Group;

        /// <summary>The label as it is written.</summary>
        public string Label { get { return this.Prefix + this.Text + this.Suffix; } }

        protected override void ReadFields(IPathStream stream)
        {
            this.Layer = stream.ReadUInt32();
            this.Position = stream.ReadPoint();
            this.Scale = stream.ReadDouble();
            this.Prefix = stream.ReadString();
            this.Text = stream.ReadString();
            this.Suffix = stream.ReadString();
            this.Group = stream.ReadUInt32();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteUInt32(this.Layer);
            stream.WritePoint(this.Position);
            stream.WriteDouble(this.Scale);
            stream.WriteString(this.Prefix);
            stream.WriteString(this.Text);
            stream.WriteString(this.Suffix);
            stream.WriteUInt32(this.Group);
        }

        public override int PointCount { get { return 1; } }

        protected override bool Paint(DataImporter session, ItemListView view, UpdateMode mode)
        {
            return view.DrawText(this.Label, this.Position.X, this.Position.Y, this.Position.Z.Value, (short)Math.Max(1, Math.Round(10d * this.Scale)), mode == UpdateMode.Selected, false, mode);
        }

        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            return Geometry.Contains(this.Position, bounds);
        }

        public override BoundingBox GetBounds()
        {
            return Geometry.BoundsOf(this.Position, this.Position);
        }

        public override bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            return NearestAt(this.Position, x, y, out nearestX, out nearestY, out elevation, out station, out offset);
        }
    }
}
