namespace App
{
    /// <summary>
    /// The readings a point of record 302 holds for the pipe report (the readings table of
    /// ChartReportWriter): the hour and the four counts, pressure, temperature, flow and the
    /// unit, kept after the point's other fields; a hidden point stays out of the report.
    /// </summary>
    public partial class FolderNode
    {
        public bool IsHidden;
        public int Hour;
        public int FirstCount;
        public int SecondCount;
        public int ThirdCount;
        public int FourthCount;
        public double Pressure;
        public double Temperature;
        public double FlowRate;
        public int UnitId;

        private void ReadReadings(IPathStream stream)
        {
            this.IsHidden = stream.ReadBoolean();
            this.Hour = stream.ReadInt32();
            this.FirstCount = stream.ReadInt32();
            this.SecondCount = stream.ReadInt32();
            this.ThirdCount = stream.ReadInt32();
            this.FourthCount = stream.ReadInt32();
            this.Pressure = stream.ReadDouble();
            this.Temperature = stream.ReadDouble();
            this.FlowRate = stream.ReadDouble();
            this.UnitId = stream.ReadInt32();
        }

        private void WriteReadings(IPathStream stream)
        {
            stream.WriteBoolean(this.IsHidden);
            stream.WriteInt32(this.Hour);
            stream.WriteInt32(this.FirstCount);
            stream.WriteInt32(this.SecondCount);
            stream.WriteInt32(this.ThirdCount);
            stream.WriteInt32(this.FourthCount);
            stream.WriteDouble(this.Pressure);
            stream.WriteDouble(this.Temperature);
            stream.WriteDouble(this.FlowRate);
            stream.WriteInt32(this.UnitId);
        }
    }
}
