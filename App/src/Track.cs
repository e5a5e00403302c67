using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A line of a cross-section (record 415): its name and its points, from left to right. The
    /// record is the drawn object's header, the name and the cross-section it belongs to; the
    /// points are records of their own (Marker) that name this line's alignment and this line.
    /// </summary>
    public partial class Track : BrushTool
    {
        public string Name = "";
        public uint SectionId;
        public readonly List<Marker> Points = new List<Marker>();

        public Track(uint ownerId, uint parentId)
        {
            this.OwnerId = ownerId;
            this.SectionId = parentId;
        }

        /// <summary>The id its points are made with: its own.</summary>
        public uint ParentId { get { return this.Id; } }

        public override int GetRecordType()
        {
            return 415;
        }

        public void Load(IPathStream stream, long position, uint ownerId)
        {
            this.startTick = position;
            this.ReadHeader(stream);
            this.OwnerId = ownerId;
            this.Name = stream.ReadString();
            this.SectionId = stream.ReadUInt32();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream, 1))
                {
                    this.WriteHeader(stream);
                    stream.WriteString(this.Name);
                    stream.WriteUInt32(this.SectionId);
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
