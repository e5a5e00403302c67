namespace App
{
    /// <summary>The station as a record of the drawing (110).</summary>
    public sealed partial class FrameDecoder
    {
        public void Deserialize(IPathStream stream, long address, ushort version)
        {
            this.Timestamp = address;
            this.Origin = stream.ReadPoint();
            this.LowerLeftZ = stream.ReadPoint();
            this.UpperRight = stream.ReadPoint();
            this.UpperRightZ = stream.ReadPoint();
            this.InstrumentHeight = stream.ReadSingle();
            this.Orientation = stream.ReadDouble();
            this.Offset = stream.ReadDouble();
            this.Constant = stream.ReadDouble();
            this.StationName = stream.ReadString();
            this.Code = stream.ReadString();
            this.Label = stream.ReadString();
            this.Notes = stream.ReadString();
            this.Remark = stream.ReadString();
            this.Operator = stream.ReadString();
            this.Weather = stream.ReadString();
            this.IsActive = stream.ReadBoolean();
        }

        public void Save(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                long position = this.Timestamp;
                bool ready = stream.CreateOrOpenRecord(ref position, 110, 1, 0u);
                this.Timestamp = position;
                if (ready)
                {
                    stream.WritePoint(this.Origin);
                    stream.WritePoint(this.LowerLeftZ);
                    stream.WritePoint(this.UpperRight);
                    stream.WritePoint(this.UpperRightZ);
                    stream.WriteSingle(this.InstrumentHeight);
                    stream.WriteDouble(this.Orientation);
                    stream.WriteDouble(this.Offset);
                    stream.WriteDouble(this.Constant);
                    stream.WriteString(this.StationName);
                    stream.WriteString(this.Code);
                    stream.WriteString(this.Label);
                    stream.WriteString(this.Notes);
                    stream.WriteString(this.Remark);
                    stream.WriteString(this.Operator);
                    stream.WriteString(this.Weather);
                    stream.WriteBoolean(this.IsActive);
                    stream.CommitRecord();
                }
            }
        }
    }
}
