namespace App
{
    /// <summary>
    /// A line of the drawing through its vertices (record 301): its name, note and layer,
    /// whether it is closed and finished, and its vertices (PathSegment: a point, flags and the
    /// radius of an arc to the next), kept inline in the record. Timestamp is the record's
    /// position in the file (0: not written yet). On the map it is a drawn object.
    /// </summary>
    public partial class ListRecord : BrushTool
    {
        public string Name = "";
        public string Note = "";
        public uint Layer;
        public uint DatasetId;
        public bool IsClosed;
        public bool Completed;
        public readonly RecordList Points = new RecordList();

        public RecordList Segments { get { return this.Points; } }

        public int Add(PathSegment segment)
        {
            return this.Points.Add(segment);
        }

        public void Enqueue(PathSegment segment)
        {
            this.Points.Add(segment);
        }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.Id = stream.ReadUInt32();
            this.Name = stream.ReadString();
            this.Note = stream.ReadString();
            this.Layer = stream.ReadUInt32();
            this.DatasetId = stream.ReadUInt32();
            this.IsClosed = stream.ReadBoolean();
            this.Completed = stream.ReadBoolean();
            this.Points.Clear();
            int count = stream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // An inline vertex has no record of its own and the short layout (version 0).
                PathSegment segment = new PathSegment();
                segment.Read(stream, 0L, 0);
                this.Points.Add(segment);
            }
        }

        /// <summary>Writes the line with its vertices: a new record (and a new id) while
        /// Timestamp is 0, else the one at Timestamp again.</summary>
        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (!this.BeginWrite(stream, 1))
                {
                    return;
                }
                stream.WriteUInt32(this.Id);
                stream.WriteString(this.Name);
                stream.WriteString(this.Note);
                stream.WriteUInt32(this.Layer);
                stream.WriteUInt32(this.DatasetId);
                stream.WriteBoolean(this.IsClosed);
                stream.WriteBoolean(this.Completed);
                stream.WriteInt32(this.Points.Count);
                foreach (PathSegment segment in this.Points)
                {
                    segment.Write(stream, false);
                }
                stream.CommitRecord();
            }
        }

        public void Write(IPathStream stream)
        {
            this.Save(stream);
        }
    }
}
