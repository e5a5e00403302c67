using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A cross-section of an alignment (record 414): the station it stands at, whether that
    /// station lies on the alignment, the point there and its offset, its label and its lines.
    /// The record is the drawn object's header, then those fields; the lines are records of their
    /// own (Track).
    /// </summary>
    public partial class ImageHandle : BrushTool
    {
        public double Station;
        public bool OnAlignment;
        public double Offset;
        public Point2D2 Point;
        public string Label = "";
        /// <summary>The id its lines are made with: its own.</summary>
        public uint ParentId { get { return this.Id; } }
        public readonly List<Track> Lines = new List<Track>();

        public ImageHandle(uint ownerId)
        {
            this.OwnerId = ownerId;
        }

        public override int GetRecordType()
        {
            return 414;
        }

        public void Load(IPathStream stream, long position, uint ownerId)
        {
            this.startTick = position;
            this.ReadHeader(stream);
            this.OwnerId = ownerId;
            this.Station = stream.ReadDouble();
            this.OnAlignment = stream.ReadBoolean();
            this.Offset = stream.ReadDouble();
            this.Point = stream.ReadPoint();
            this.Label = stream.ReadString();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream, 1))
                {
                    this.WriteHeader(stream);
                    stream.WriteDouble(this.Station);
                    stream.WriteBoolean(this.OnAlignment);
                    stream.WriteDouble(this.Offset);
                    stream.WritePoint(this.Point);
                    stream.WriteString(this.Label);
                    stream.CommitRecord();
                }
            }
        }

        public void Write(IPathStream stream)
        {
            this.Save(stream);
        }
    }
}
