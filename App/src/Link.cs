namespace App
{
    /// <summary>
    /// A link from one alignment to another (record 419), kept with the alignment it starts
    /// from (OwnerId). The record is the drawn object's header and the id of the target.
    /// </summary>
    public partial class Link : BrushTool
    {
        public uint TargetId;

        /// <summary>The target alignment, when it is at hand.</summary>
        public PendingAction Target;

        public Link(uint ownerId)
        {
            this.OwnerId = ownerId;
        }

        public override int GetRecordType()
        {
            return 419;
        }

        public void Load(IPathStream stream, long position, uint ownerId)
        {
            this.startTick = position;
            this.ReadHeader(stream);
            this.OwnerId = ownerId;
            this.TargetId = stream.ReadUInt32();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream, 1))
                {
                    this.WriteHeader(stream);
                    stream.WriteUInt32(this.TargetId);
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
