namespace App
{
    /// <summary>
    /// The observation as the measuring screen fills it, under the names it uses: the measured
    /// point's plan position (X, Y, Coordinates) and height (Elevation), the station's origin
    /// (Choices), the job (JobId), the point measured (SourceChannel) and the station set-up
    /// (StationSetup) are the record's; the target, the instrument, its face and the air
    /// temperature are not kept in the record.
    /// </summary>
    public partial class PageRecord
    {
        public uint TargetChannel;
        public string InstrumentId = "";
        public short Face;
        public double AirTemperature;

        public double X { get { return this.Position.X; } set { this.Position.X = value; } }
        public double Y { get { return this.Position.Y; } set { this.Position.Y = value; } }
        public Measurement Elevation { get { return this.Height; } set { this.Height = value; } }
        public Point2D Coordinates { get { return this.Position; } set { this.Position = value; } }
        public Point2D Choices { get { return this.Origin; } set { this.Origin = value; } }
        public uint JobId { get { return this.DatasetId; } set { this.DatasetId = value; } }
        public uint SourceChannel { get { return this.PointId; } set { this.PointId = value; } }
        public short StationSetup { get { return this.KindCode; } set { this.KindCode = value; } }
    }
}
