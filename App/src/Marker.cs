namespace App
{
    /// <summary>
    /// A point of a cross-section line (record 416): its offset from the alignment (X2), its
    /// height (Y2) and its code. The record is the drawn object's header, then X2, Y2, the code
    /// and the line it belongs to.
    /// </summary>
    public partial class Marker : BrushTool
    {
        public float X2;
        public float Y2;
        public string Label2 = "";
        public uint ParentId;

        public Marker(uint ownerId, uint parentId)
        {
            this.OwnerId = ownerId;
            this.ParentId = parentId;
        }

        public override int GetRecordType()
        {
            return 416;
        }

        public void Load(IPathStream stream, long position, uint ownerId)
        {
            this.startTick = position;
            this.ReadHeader(stream);
            this.OwnerId = ownerId;
            this.X2 = stream.ReadSingle();
            this.Y2 = stream.ReadSingle();
            this.Label2 = stream.ReadString();
            this.ParentId = stream.ReadUInt32();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream, 1))
                {
                    this.WriteHeader(stream);
                    stream.WriteSingle(this.X2);
                    stream.WriteSingle(this.Y2);
                    stream.WriteString(this.Label2);
                    stream.WriteUInt32(this.ParentId);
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
