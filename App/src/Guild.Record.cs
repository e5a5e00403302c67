namespace App
{
    /// <summary>The geoid settings as a record of the drawing (113).</summary>
    public sealed partial class Guild
    {
        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.Offset = (float)stream.ReadDouble();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                long position = this.Timestamp;
                bool ready = stream.CreateOrOpenRecord(ref position, 113, 1, 0u);
                this.Timestamp = position;
                if (ready)
                {
                    stream.WriteDouble(this.Offset);
                    stream.CommitRecord();
                }
            }
        }
    }
}
