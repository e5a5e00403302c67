using System;
using System.Collections;
using App.Resources;

namespace App
{
    /// <summary>
    /// A straight stretch from Start to End, as a drawn object of its own (record 600: the header,
    /// the low and high value, the two vertex offsets and a spare word) and as the shape the
    /// alignment elements snap and hit-test through.
    /// </summary>
    public partial class IndexedRecordWriter : BrushTool
    {
        public Point2D Start;
        public Point2D End;
        protected double minValue;
        protected double maxValue;
        protected uint firstOffset;
        protected uint secondOffset;

        public override int GetRecordType()
        {
            return 600;
        }

        /// <summary>Reads the header of the object's record.</summary>
        public virtual void ReadFields(IPathStream stream)
        {
            this.ReadHeader(stream);
        }

        public virtual void ReadExtended(IPathStream stream, long position)
        {
            this.startTick = position;
            this.ReadFields(stream);
            this.minValue = stream.ReadValue();
            this.maxValue = stream.ReadValue();
            this.firstOffset = stream.ReadUInt32();
            this.secondOffset = stream.ReadUInt32();
            stream.ReadUInt32();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream, 1))
                {
                    this.WriteHeader(stream);
                    stream.WriteDouble(this.minValue);
                    stream.WriteDouble(this.maxValue);
                    stream.WriteUInt32(this.firstOffset);
                    stream.WriteUInt32(this.secondOffset);
                    stream.WriteUInt32(0u);
                    stream.CommitRecord();
                }
            }
        }

        /// <summary>
        /// Snaps (x, y) to the foot of its perpendicular on the stretch (on the whole line when
        /// extend is set) when that foot is nearer than distance; the snap takes the height on the
        /// grade between the two ends, and distance becomes the new, smaller one.
        /// </summary>
        public override bool FindSnap(ArrayList results, BrushTool other, bool extend, Emphasis emphasis, double x, double y, Measurement elevation, bool useElevation, Point2D reference, ref double snapX, ref double snapY, ref Measurement snapElevation, ref Emphasis snapEmphasis, ref double distance)
        {
            double footX, footY, station, offset;
            Measurement footZ;
            if (!Geometry.ProjectToLine(this.Start.X, this.Start.Y, this.Start.Z, this.End.X, this.End.Y, this.End.Z, x, y, out footX, out footY, out footZ, out station, out offset))
            {
                return false;
            }
            double length = Geometry.CenterDistance(this.Start, this.End);
            if (!extend && (station < 0d || station > length))
            {
                return false;
            }
            double away = Math.Abs(offset);
            if (away >= distance)
            {
                return false;
            }
            snapX = footX;
            snapY = footY;
            snapElevation = useElevation ? footZ : elevation;
            snapEmphasis = emphasis;
            distance = away;
            return true;
        }

        /// <summary>True when some part of the stretch lies inside bounds.</summary>
        public override bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            // Clips the stretch against the box (Liang-Barsky): it hits when a part is left.
            double dx = this.End.X - this.Start.X;
            double dy = this.End.Y - this.Start.Y;
            double enter = 0d;
            double leave = 1d;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { this.Start.X - bounds.MinX, bounds.MaxX - this.Start.X, this.Start.Y - bounds.MinY, bounds.MaxY - this.Start.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0d)
                {
                    if (q[i] < 0d)
                    {
                        return false;
                    }
                }
                else
                {
                    double t = q[i] / p[i];
                    if (p[i] < 0d)
                    {
                        enter = Math.Max(enter, t);
                    }
                    else
                    {
                        leave = Math.Min(leave, t);
                    }
                }
            }
            return enter <= leave;
        }

        public override BoundingBox GetBounds()
        {
            return Geometry.BoundsOf(this.Start, this.End);
        }
    }
}
