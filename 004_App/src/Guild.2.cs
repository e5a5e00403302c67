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
                bool ready;
                if (this.Timestamp == 0L)
                {
                    this.Timestamp = stream.CreateRecord(113, 1, 0u);
                    ready = this.Timestamp > 0L;
                }
                else
                {
                    ready = stream.OpenRecord(this.Timestamp);
                }
                if (ready)
                {
                    stream.WriteDouble(this.Offset);
                    stream.CommitRecord();
                }
            }
        }
    }
}
