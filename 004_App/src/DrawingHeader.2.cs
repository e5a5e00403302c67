using System;

namespace App
{
    /// <summary>
    /// The header as a record of the drawing (107): the time of the last save, the time offset,
    /// the view's command, scroll velocity and plot units. A save stamps the time when the
    /// header updates itself (AutoUpdate) or holds none yet (LastSaveAt 0).
    /// </summary>
    public sealed partial class DrawingHeader
    {
        public long Timestamp { get; set; }

        public void Load(IPathStream stream, long position, ushort version)
        {
            this.Timestamp = position;
            this.LastSaveAt = stream.ReadInt64();
            this.TimeOffset = stream.ReadDouble();
            this.Command = (CommandKind)stream.ReadInt16();
            this.Motion.Velocity = stream.ReadDouble();
            this.Plot.Unit = (PlotUnit)stream.ReadInt16();
            this.Orientation.Unit = (PlotUnit)stream.ReadInt16();
        }

        public void Save(IPathStream stream)
        {
            if (this.AutoUpdate || this.LastSaveAt == 0L)
            {
                this.LastSaveAt = DateTime.UtcNow.Ticks;
            }
            lock (stream.SyncRoot)
            {
                bool ready;
                if (this.Timestamp == 0L)
                {
                    this.Timestamp = stream.CreateRecord(107, 1, 0u);
                    ready = this.Timestamp > 0L;
                }
                else
                {
                    ready = stream.OpenRecord(this.Timestamp);
                }
                if (ready)
                {
                    stream.WriteInt64(this.LastSaveAt);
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
