namespace App
{
    /// <summary>
    /// The station setup (DataImporter.Channel): where the instrument stands and how it is
    /// oriented, its height and the prism's offset and constant, the three points of the
    /// reference plane, and the station's names and notes. The drawing keeps it as one record.
    /// </summary>
    public sealed partial class FrameDecoder
    {
        private Point2D origin;

        /// <summary>The station point.</summary>
        public Point2D Origin { get { return this.origin; } set { this.origin = value; } }
        public Point2D Choices { get { return this.origin; } set { this.origin = value; } }
        public Point2D Position { get { return this.origin; } set { this.origin = value; } }

        /// <summary>The reference plane's three points.</summary>
        public Point2D LowerLeftZ { get; set; }
        public Point2D UpperRight { get; set; }
        public Point2D UpperRightZ { get; set; }

        /// <summary>The instrument's height above the station point.</summary>
        public float InstrumentHeight { get; set; }
        public float StationHeight { get { return this.InstrumentHeight; } set { this.InstrumentHeight = value; } }
        public float BaseHeight { get { return this.InstrumentHeight; } set { this.InstrumentHeight = value; } }

        /// <summary>The orientation of the horizontal circle, in radians.</summary>
        public double Orientation { get; set; }
        public double Azimuth { get { return this.Orientation; } set { this.Orientation = value; } }
        public double Rotation { get { return this.Orientation; } set { this.Orientation = value; } }

        /// <summary>The prism's offset and additive constant.</summary>
        public double Offset { get; set; }
        public double Constant { get; set; }

        public string StationName { get; set; }
        public string Name { get { return this.StationName; } set { this.StationName = value; } }
        public string Code { get; set; }
        public string Label { get; set; }
        public string Notes { get; set; }
        public string Remark { get; set; }
        public string Operator { get; set; }
        public string Weather { get; set; }

        /// <summary>The unit of the station's reference; Empty while there is none.</summary>
        public RangeUnit Unit { get; set; }
        public RangeUnit Range { get { return this.Unit; } set { this.Unit = value; } }

        /// <summary>Set once the station has been set up.</summary>
        public bool IsActive { get; set; }

        /// <summary>The drawing record's time stamp.</summary>
        public long Timestamp { get; set; }

        public FrameDecoder()
        {
            this.Unit = RangeUnit.Empty;
            this.StationName = "";
            this.Code = "";
            this.Label = "";
            this.Notes = "";
            this.Remark = "";
            this.Operator = "";
            this.Weather = "";
        }
    }
}
