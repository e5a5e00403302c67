namespace App
{
    /// <summary>
    /// A stake-out parameter set: how the local grid is tied to WGS 84. Its kind (Mode) is a
    /// defined coordinate system (Pattern), one control point (Envelope) or control points fitted
    /// in the defined projection or without one (Channel), or one of two two-point series
    /// (FirstVoice, SecondVoice); its height method (Header) may name a height model file (Path,
    /// read by Player). LoadParameters reads it from a parameter file, ReadPacket from a drawing
    /// record, and ExportReport writes its report.
    /// </summary>
    public sealed partial class ReportExporter
    {
        /// <summary>The control points a packet held before its version 6, and all it holds.</summary>
        private const int BaseIndex = 10;
        private const int EndIndex = 20;

        internal CommandKind Mode;
        internal SurveyMethod Header;
        internal string Path = "";
        internal double Volume;
        internal BoundsInfo Tempo;
        internal readonly ProjectionDefinition Pattern = new ProjectionDefinition();
        internal readonly SinglePointFit Envelope = new SinglePointFit();
        internal readonly ControlPointSet Channel = new ControlPointSet(EndIndex);
        internal readonly ControlPointSet FirstVoice = new ControlPointSet(EndIndex);
        internal readonly ControlPointSet SecondVoice = new ControlPointSet(EndIndex);
        internal FileSource Player;
        private readonly string[] labels = ResourceStrings.GetStrings(194);
        private double lastGain;
        private bool loopEnabled = true;
        private int loadCount;

        /// <summary>How often a parameter file was read, failures counted once more.</summary>
        internal int LoadCount { get { return this.loadCount; } }

        /// <summary>An element or attribute name of the parameter file: the hidden string's
        /// token, encoded as XML names must be (as ItemStorage's).</summary>
        private static string XmlName(int id)
        {
            return System.Xml.XmlConvert.EncodeLocalName(Strings.GetString(id));
        }

        private void IncrementLoadCount()
        {
            this.loadCount++;
        }

        /// <summary>
        /// A control point: its WGS 84 position (Position: latitude, longitude in radians, height;
        /// X the longitude, Y the latitude, Z the height) and its place in the local grid (Target:
        /// easting, northing and a height that may be unset), their names, and whether it takes
        /// part in the plan fit (Active) and in the height fit (Visible). The packet, the file and
        /// the report name these their own ways (Bounds, Style and Center; Name and Description;
        /// IsVisible and IsLocked, IsEastNegative and IsNorthNegative).
        /// </summary>
        internal sealed class Observation
        {
            public BoundsInfo Position;
            public Point2D Target;
            public string PointName = "";
            public string TargetName = "";
            public bool Active;
            public bool Visible;
            public bool IsClosed;
            public double StartOffset;
            public double EndOffset;

            public BoundsInfo Bounds { get { return this.Position; } set { this.Position = value; } }
            public Point2D Style { get { return this.Target; } set { this.Target = value; } }
            public Point2D Center { get { return this.Target; } }
            public string Name { get { return this.PointName; } set { this.PointName = value; } }
            public string Description { get { return this.TargetName; } set { this.TargetName = value; } }
            public bool IsVisible { get { return this.Active; } set { this.Active = value; } }
            public bool IsLocked { get { return this.Visible; } set { this.Visible = value; } }
            public bool IsEastNegative { get { return this.Active; } }
            public bool IsNorthNegative { get { return this.Visible; } }

            public void Clear()
            {
                this.Position = default(BoundsInfo);
                this.Target = default(Point2D);
                this.PointName = "";
                this.TargetName = "";
                this.Active = false;
                this.Visible = false;
                this.IsClosed = false;
                this.StartOffset = 0d;
                this.EndOffset = 0d;
            }
        }
    }
}
