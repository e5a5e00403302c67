using System.Collections;
using System.Drawing;
using System.IO;
using App.Resources;

namespace App
{
    /// <summary>How a drawn object's colour is kept: as a colour (under three names), or as a
    /// pattern number.</summary>
    public enum DisplayMode2 : byte
    {
        Solid = 0,
        Color = Solid,
        Tinted = Solid,
        Pattern = 1
    }

    /// <summary>How a snapped or marked position stands out.</summary>
    public enum Emphasis : short
    {
        Default,
        Strong,
        OnTrack,
        Invalid
    }

    /// <summary>
    /// A drawn object of the drawing: a line, a point, an element of an alignment. Each is kept
    /// as one record that starts with this header:
    /// <code>u32 Id, u32 OwnerId, i32 stepCount, u8 display mode, u8 depth, string name,
    /// f32 line width, i32 colour (ARGB) or pattern</code>
    /// The line width slot is also read as flags or payload by some kinds of object. Timestamp is
    /// the record's position in the file: 0 until the object is written, so the next write makes
    /// a record, and a later one writes that record again. The geometry questions the map asks go
    /// by two sets of names; where a kind answers under one, the other set forwards to it.
    /// </summary>
    public abstract partial class BrushTool
    {
        public uint Id;
        public uint OwnerId;
        protected internal long startTick;
        protected int stepCount;
        protected byte depth;
        protected string caption = "";
        protected float lineWidth;
        protected short tintStyle = -1;

        protected float flags { get { return this.lineWidth; } set { this.lineWidth = value; } }
        protected float payload { get { return this.lineWidth; } set { this.lineWidth = value; } }

        public long Timestamp { get { return this.startTick; } set { this.startTick = value; } }

        /// <summary>The record's position in the file, under the name a kind that keeps a time as
        /// its Timestamp (FolderNode) has it by.</summary>
        public long RecordId { get { return this.startTick; } set { this.startTick = value; } }

        /// <summary>The object's id under the name the repair keeps the highest of.</summary>
        public uint Version { get { return this.Id; } }

        public float LineWidth { get { return this.lineWidth; } set { this.lineWidth = value; } }

        /// <summary>The colour drawn with, an index into ItemListView.Colors; -1 draws with the view's own.</summary>
        public short Style { get { return this.tintStyle; } set { this.tintStyle = value; } }

        public abstract int GetRecordType();

        public virtual void ReadHeader(IPathStream stream)
        {
            this.Id = stream.ReadUInt32();
            this.OwnerId = stream.ReadUInt32();
            this.stepCount = stream.ReadInt32();
            DisplayMode2 mode = (DisplayMode2)stream.ReadByte();
            this.depth = stream.ReadByte();
            this.caption = stream.ReadString();
            this.lineWidth = stream.ReadFloat();
            int value = stream.ReadInt32();
            this.tintStyle = mode == DisplayMode2.Solid ? ItemListView.CreateStyle(Color.FromArgb(value), true) : (short)-1;
        }

        public virtual void WriteHeader(IPathStream stream)
        {
            stream.WriteUInt32(this.Id);
            stream.WriteUInt32(this.OwnerId);
            stream.WriteInt32(this.stepCount);
            stream.WriteByte((byte)(this.tintStyle >= 0 ? DisplayMode2.Solid : DisplayMode2.Pattern));
            stream.WriteByte(this.depth);
            stream.WriteString(this.caption);
            stream.WriteSingle(this.lineWidth);
            stream.WriteInt32(this.tintStyle >= 0 ? (int)ItemListView.Colors[this.tintStyle] : 0);
        }

        /// <summary>Gets an id from the stream when the object has none, then makes its record
        /// (type from GetRecordType) or opens it again; false when neither works.</summary>
        protected bool BeginWrite(IPathStream stream, ushort version)
        {
            if (this.Id == 0u)
            {
                this.Id = stream.NextId();
            }
            return stream.CreateOrOpenRecord(ref this.startTick, (short)this.GetRecordType(), version, this.OwnerId);
        }

        // The geometry questions. The first of each pair is what callers ask; it forwards to the
        // second, which kinds answering under that name override.

        public virtual bool FindSnap(ArrayList results, BrushTool other, bool extend, Emphasis emphasis, double x, double y, Measurement elevation, bool useElevation, Point2D reference, ref double snapX, ref double snapY, ref Measurement snapElevation, ref Emphasis snapEmphasis, ref double distance)
        {
            return this.TryIntersect(results, other, extend, emphasis, x, y, elevation, useElevation, reference, ref snapX, ref snapY, ref snapElevation, ref snapEmphasis, ref distance);
        }

        public virtual bool TryIntersect(ArrayList results, BrushTool other, bool extend, Emphasis emphasis, double x, double y, Measurement elevation, bool useElevation, Point2D reference, ref double snapX, ref double snapY, ref Measurement snapElevation, ref Emphasis snapEmphasis, ref double distance)
        {
            return false;
        }

        public virtual int IntersectSegment(Point2D start, Point2D end, bool extend, ref ArrayList results)
        {
            return this.CollectCrossings(start, end, extend, ref results);
        }

        public virtual int CollectCrossings(Point2D from, Point2D to, bool inclusive, ref ArrayList crossings)
        {
            return 0;
        }

        public virtual int IntersectCircle(Point2D center, double radius, ref ArrayList results)
        {
            return this.CollectCrossingsAtX(center, radius, ref results);
        }

        public virtual int CollectCrossingsAtX(Point2D origin, double x, ref ArrayList crossings)
        {
            return 0;
        }

        public virtual int IntersectArc(Point2D center, double radius, double startAngle, double sweepAngle, bool extend, ref ArrayList results)
        {
            return this.CollectCrossingsInBox(center, radius, startAngle, sweepAngle, extend, ref results);
        }

        public virtual int CollectCrossingsInBox(Point2D origin, double width, double height, double tolerance, bool inclusive, ref ArrayList crossings)
        {
            return 0;
        }

        public virtual bool HitTest(BinaryTextSetting setting, BoundingBox bounds)
        {
            return this.TryConnect(setting, bounds);
        }

        public virtual bool TryConnect(BinaryTextSetting setting, BoundingBox bounds)
        {
            return false;
        }

        public virtual void Export(StreamWriter writer, DataImporter importer, string layer, bool selectedOnly)
        {
            this.WriteDebugInfo(writer, importer, layer, selectedOnly);
        }

        public virtual void WriteDebugInfo(StreamWriter writer, DataImporter importer, string prefix, bool verbose)
        {
        }

        public virtual bool Draw(ItemListView view, UpdateMode mode, short color, short style, short width, float zoom)
        {
            return this.TryDraw(view, mode, color, style, width, zoom);
        }

        public virtual bool TryDraw(ItemListView view, UpdateMode mode, short left, short top, short halfWidth, float scale)
        {
            return false;
        }

        public virtual BoundingBox GetBounds()
        {
            return default(BoundingBox);
        }

        /// <summary>The point of the object nearest to (x, y), with its station and offset along
        /// it; false for a kind that has no such point.</summary>
        public virtual bool FindNearest(double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            nearestX = 0d;
            nearestY = 0d;
            elevation = default(Measurement);
            station = 0d;
            offset = 0d;
            return false;
        }

        /// <summary>FindNearest of an object that stands at one point: that point, at station 0,
        /// its distance from (x, y) the offset.</summary>
        protected static bool NearestAt(Point2D point, double x, double y, out double nearestX, out double nearestY, out Measurement elevation, out double station, out double offset)
        {
            nearestX = point.X;
            nearestY = point.Y;
            elevation = point.Z;
            station = 0d;
            offset = Geometry.CenterDistance(x, y, nearestX, nearestY);
            return true;
        }
    }
}
