namespace App
{
    /// <summary>The observation as the stake-out screen fills it: the other names of its station,
    /// reading, prism and instrument fields, and the decimals and distance unit of the
    /// instrument it was read with (kept with the record while the drawing is open).</summary>
    public partial class PageRecord
    {
        public short Precision;
        public short Unit;

        public string ChannelName { get { return this.StationName; } set { this.StationName = value; } }
        public string ChannelCode { get { return this.Note; } set { this.Note = value ?? ""; } }
        public double BaseMeasure { get { return this.AirTemperature; } set { this.AirTemperature = value; } }
        public double Left { get { return this.HorizontalAngle; } set { this.HorizontalAngle = value; } }
        public double PointerY { get { return this.ZenithAngle; } set { this.ZenithAngle = value; } }
        public Measurement LastMeasure { get { return this.SlopeDistance; } set { this.SlopeDistance = value; } }
        public double Constant { get { return this.ReflectorConstant; } set { this.ReflectorConstant = value; } }
        public uint Channel { get { return this.PointId; } set { this.PointId = value; } }
        public int Mode { get { return this.ReflectorType; } set { this.ReflectorType = (short)value; } }
        internal JobKind Format { get { return (JobKind)this.AnchorCode; } set { this.AnchorCode = (int)value; } }
    }
}
