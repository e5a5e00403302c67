namespace App
{
    /// <summary>
    /// The header as a record of the drawing (107): the time offset, the view's command, scroll
    /// velocity and plot units. LastSaveAt is where the header was last written, the record's
    /// position (what the other records call Timestamp): 0 has the next save make the record.
    /// </summary>
    public sealed partial class DrawingHeader
    {
        public long Timestamp { get { return this.LastSaveAt; } set { this.LastSaveAt = value; } }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.LastSaveAt = position;
            this.TimeOffset = stream.ReadDouble();
            this.Command = (CommandKind)stream.ReadInt16();
            this.Motion.Velocity = stream.ReadDouble();
            this.Plot.Unit = (PlotUnit)stream.ReadInt16();
            this.Orientation.Unit = (PlotUnit)stream.ReadInt16();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                long position = this.LastSaveAt;
                bool ready = stream.CreateOrOpenRecord(ref position, 107, 1, 0u);
                this.LastSaveAt = position;
                if (ready)
                {
                    stream.WriteDouble(this.TimeOffset);
                    stream.WriteInt16((short)this.Command);
                    stream.WriteDouble(this.Motion.Velocity);
                    stream.WriteInt16((short)this.Plot.Unit);
                    stream.WriteInt16((short)this.Orientation.Unit);
                    stream.CommitRecord();
                }
            }
        }
    }
}
