namespace App
{
    /// <summary>The source as a record of the drawing (109).</summary>
    public sealed partial class FirstStage
    {
        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.FileName = stream.ReadString();
            this.Name = stream.ReadString();
            this.Description = stream.ReadString();
            this.Minimum = stream.ReadDouble();
            this.Maximum = stream.ReadDouble();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                long position = this.Timestamp;
                bool ready = stream.CreateOrOpenRecord(ref position, 109, 1, 0u);
                this.Timestamp = position;
                if (ready)
                {
                    stream.WriteString(this.FileName);
                    stream.WriteString(this.Name);
                    stream.WriteString(this.Description);
                    stream.WriteDouble(this.Minimum);
                    stream.WriteDouble(this.Maximum);
                    stream.CommitRecord();
                }
            }
        }
    }
}
