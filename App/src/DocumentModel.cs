using System;
using System.Globalization;
using System.Xml.Serialization;

namespace App
{
    /// <summary>
    /// The drawing's profile (DataImporter.Items2, also read as Profile and SessionData): the
    /// units, decimals, axis order and labels everything is shown with, the names used last, and
    /// the formatting of lengths, coordinates, heights, angles and times by those settings.
    /// Lengths are held in metres and angles in radians. It is also the base of StateReader, the
    /// symbol record, whose values it holds in Options, Limits, General, Style and Status. Kept
    /// in the settings file as one chapter.
    /// </summary>
    public partial class DocumentModel : SettingsChapter
    {
        private readonly HeadingOptions headings = new HeadingOptions();
        private readonly LabelOptions translations = new LabelOptions();
        private readonly MetricOptions metrics = new MetricOptions();
        private readonly AxisOptions axes = new AxisOptions();
        private readonly UnitOptions units = new UnitOptions();
        private readonly DisplayOptions display = new DisplayOptions();
        private readonly ValueFormat valueFormat = new ValueFormat();
        private readonly EditorOptions settings = new EditorOptions();
        private readonly NameHistory history = new NameHistory();
        private readonly CustomerValues customerRecord = new CustomerValues();
        private readonly SymbolOptions options = new SymbolOptions();
        private readonly SymbolLimits limits = new SymbolLimits();
        private readonly SymbolGeneral general = new SymbolGeneral();
        private readonly SymbolStyle style = new SymbolStyle();
        private readonly SymbolStatus status = new SymbolStatus();

        /// <summary>Units, their order and the list kinds of the screens.</summary>
        public HeadingOptions Headings { get { return this.headings; } }

        /// <summary>Labels, captions and switches of the lists and reports.</summary>
        public LabelOptions Translations { get { return this.translations; } }

        /// <summary>Decimals, limits and field numbers.</summary>
        public MetricOptions Metrics { get { return this.metrics; } }

        /// <summary>Axis labels and which axis comes first.</summary>
        public AxisOptions Axes { get { return this.axes; } }
        public AxisOptions Projection { get { return this.axes; } }

        /// <summary>The units of exported lengths and angles.</summary>
        public UnitOptions Units { get { return this.units; } }
        public UnitOptions UnitSettings { get { return this.units; } }
        public UnitOptions AngleFormat { get { return this.units; } }
        public UnitOptions AngleSettings { get { return this.units; } }

        public DisplayOptions Display { get { return this.display; } }
        public DisplayOptions Precision { get { return this.display; } }
        public DisplayOptions DisplaySettings { get { return this.display; } }

        /// <summary>The unit and decimals of the value fields of the detail pages.</summary>
        public ValueFormat OrderHeader { get { return this.valueFormat; } }
        public ValueFormat ProductKeys { get { return this.valueFormat; } }

        public EditorOptions Settings { get { return this.settings; } }
        public EditorOptions Inputs { get { return this.settings; } }
        public EditorOptions StatusDisplay { get { return this.settings; } }

        /// <summary>The customer's values shown on the detail page.</summary>
        public CustomerValues CustomerRecord { get { return this.customerRecord; } }

        /// <summary>The names and numbers used last, from which the next ones are made.</summary>
        public NameHistory History { get { return this.history; } }
        public NameHistory Current { get { return this.history; } }
        public NameHistory Defaults { get { return this.history; } }
        public NameHistory Counter { get { return this.history; } }
        public NameHistory LastPoint { get { return this.history; } }

        // The symbol record's values (StateReader).
        public SymbolOptions Options { get { return this.options; } }
        public SymbolLimits Limits { get { return this.limits; } }
        public SymbolGeneral General { get { return this.general; } }
        public SymbolStyle Style { get { return this.style; } }
        public SymbolStatus Status { get { return this.status; } }

        /// <summary>Where the record was read from in the drawing file.</summary>
        [XmlIgnore]
        public long Address { get; set; }

        /// <summary>The drawing record's time stamp.</summary>
        [XmlIgnore]
        public long Timestamp { get; set; }

        // Lengths between the display unit and metres.

        /// <summary>A length in the display unit (Headings.LengthUnit), in metres.</summary>
        public double ToInternalLength(double value)
        {
            return value * Geometry.MetresPer(this.headings.LengthUnit);
        }

        /// <summary>A length in metres, in the display unit.</summary>
        public double ToDisplayLength(double metres)
        {
            return metres / Geometry.MetresPer(this.headings.LengthUnit);
        }

        // Formatting. The forms without withUnit write the unit's symbol.

        public string FormatLength(double metres)
        {
            return this.FormatLength(metres, true);
        }

        public string FormatLength(double metres, bool withUnit)
        {
            return Geometry.FormatLength(metres, this.headings.LengthUnit, this.metrics.LengthDecimals, withUnit);
        }

        public string FormatDistance(double metres)
        {
            return this.FormatDistance(metres, true);
        }

        public string FormatDistance(double metres, bool withUnit)
        {
            return Geometry.FormatDistance(metres, this.headings.DistanceUnit, this.metrics.DistanceDecimals, withUnit);
        }

        public string FormatCoordinate(double metres)
        {
            return Geometry.FormatLength(metres, this.headings.LengthUnit, this.metrics.CoordinateDecimals, true);
        }

        /// <summary>A geographic coordinate in radians: a longitude, or a latitude (longitude
        /// false).</summary>
        public string FormatCoordinate(double radians, bool longitude)
        {
            return this.FormatAngle(radians, !longitude);
        }

        public string FormatHeight(double metres)
        {
            return this.FormatHeight(metres, true);
        }

        public string FormatHeight(double metres, bool withUnit)
        {
            return Geometry.FormatLength(metres, this.headings.LengthUnit, this.metrics.HeightDecimals, withUnit);
        }

        public string FormatElevation(double metres)
        {
            return this.FormatHeight(metres, true);
        }

        public string FormatOffset(double metres)
        {
            return this.FormatLength(metres, true);
        }

        public string FormatOffset(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatStation(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatValue(double metres)
        {
            return this.FormatLength(metres, true);
        }

        public string FormatScaled(double metres)
        {
            return this.FormatLength(metres, true);
        }

        public string FormatReading(double metres)
        {
            return this.FormatLength(metres, true);
        }

        public string FormatGalDistance(double metres)
        {
            return this.FormatDistance(metres, true);
        }

        public string FormatAmount(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatMeasure(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatPendingMeasure(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatCalibration(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        /// <summary>A direction in radians, counted from the axis and in the sense the profile
        /// sets (Headings.AngleOrigin), in its angle unit.</summary>
        public string FormatAngle(double radians)
        {
            return Geometry.FormatAngle(radians, this.headings.AngleUnit, this.headings.AngleFormat, this.headings.AngleOrigin, this.metrics.AngleDecimals, false, true);
        }

        /// <summary>A latitude (latitude set) or longitude in radians, signed, in the unit of
        /// exported angles.</summary>
        public string FormatAngle(double radians, bool latitude)
        {
            return Geometry.FormatAngle(radians, this.units.AngleUnit, latitude ? EditMode.Vertical : EditMode.Horizontal, this.display.AngleDecimals, true, true);
        }

        public string FormatHorizontalAngle(double radians, bool withUnit)
        {
            return Geometry.FormatAngle(radians, this.headings.AngleUnit, EditMode.Horizontal, this.metrics.AngleDecimals, false, withUnit);
        }

        public string FormatVerticalAngle(double radians, bool withUnit)
        {
            return Geometry.FormatAngle(radians, this.headings.AngleUnit, EditMode.Vertical, this.metrics.AngleDecimals, false, withUnit);
        }

        /// <summary>An inclination in radians, signed, so a fall shows with a minus sign.</summary>
        public string FormatInclination(double radians)
        {
            return Geometry.FormatAngle(radians, this.headings.AngleUnit, EditMode.Vertical, this.metrics.AngleDecimals, true, true);
        }

        /// <summary>A duration in seconds as hours, minutes and seconds (h:mm:ss).</summary>
        public string FormatTime(double seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Round(seconds));
            return ((int)time.TotalHours).ToString(CultureInfo.InvariantCulture) + ":" + time.Minutes.ToString("00", CultureInfo.InvariantCulture) + ":" + time.Seconds.ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>The GNSS stake-out screen's offset (metres) under this name: a length.</summary>
        public string FormatDuration(double metres, bool withUnit)
        {
            return this.FormatLength(metres, withUnit);
        }

        public string FormatTime(DateTime time)
        {
            return DisplayMetrics.FormatTime(time);
        }

        public string FormatDate(DateTime time)
        {
            return DisplayMetrics.FormatDate(time);
        }

        /// <summary>Units, their order and the list kinds of the screens. Length units are
        /// Geometry's indexes (0 metre, 1 foot, ...), angle units 0 degrees, 1 gon, 2 radians,
        /// slope units 0 percent, 1 angle, 2 per mille.</summary>
        public sealed partial class HeadingOptions
        {
            public int LengthUnit { get; set; }
            public int Unit { get { return this.LengthUnit; } }
            public int DistanceUnit { get; set; }
            public int AngleUnit { get; set; }
            public EditMode AngleFormat { get; set; }
            public int AngleOrigin { get; set; }
            public int SlopeUnit { get; set; }
            // The display format of coordinate fields (ValueField.Format).
            public OptionLimit CoordinateFormat { get; set; }
            [XmlIgnore]
            public int metric_unit_Index { get { return this.AngleUnit; } set { this.AngleUnit = value; } }
            [XmlIgnore]
            public int metric_decorticule_Index { get { return this.SlopeUnit; } set { this.SlopeUnit = value; } }
            public ExponentKind DisplayUnits { get; set; }
            public ExponentKind ProjectionUnits { get; set; }
            public FlagState Datum { get; set; }

            // The list kind of each screen's item list.
            public OptionLimit Format { get; set; }
            public OptionLimit Default { get; set; }
            public OptionLimit Current { get; set; }
            public OptionLimit PageList { get; set; }
            public OptionLimit Title { get; set; }
            public OptionLimit Style { get; set; }
            public OptionLimit Font { get; set; }
            public OptionLimit Values { get; set; }
            public OptionLimit Entries { get; set; }
            public OptionLimit DisplayCoordSysId { get; set; }

            public HeadingOptions()
            {
                this.AngleFormat = EditMode.Azimuth;
                this.AngleOrigin = 1;
                this.DisplayUnits = ExponentKind.Meters;
                this.ProjectionUnits = ExponentKind.Meters;
            }
        }

        /// <summary>Labels, captions and switches of the lists and reports.</summary>
        public sealed class LabelOptions
        {
            public string EastingLabel { get; set; }
            public string NorthingLabel { get; set; }
            public string HeightLabel { get; set; }
            public string ElevationLabel { get; set; }
            public string XLabel { get; set; }
            public string YLabel { get; set; }
            public string XText { get; set; }
            public string YText { get; set; }
            public string RotationLabel { get; set; }
            public string FirstAxisLabel { get; set; }
            public string SecondAxisLabel { get; set; }
            public string VoltageLabel { get; set; }
            public string CurrentLabel { get; set; }
            public string CoordSystemName { get; set; }
            public string TZ_location { get; set; }
            public string TZ_meridian { get; set; }
            public string CodeColumn { get; set; }
            public string FeatureColumn { get; set; }
            public string ElevationColumn { get; set; }
            public string CompressedFileFormat { get; set; }
            public string ZippedFileFormat { get; set; }
            public string ArchiveCaption { get; set; }
            public string ReportTitle { get; set; }
            public string ReportSubtitle { get; set; }
            public string ReportHeader { get; set; }
            public string Language { get; set; }

            /// <summary>The hours local time is ahead of the drawing's times.</summary>
            public double Offset { get; set; }
            public bool EastingFirst { get; set; }
            public bool XFirst { get; set; }
            public bool SwapAxes { get; set; }
            public bool VoltageFirst { get; set; }
            public bool IsUTMCoordinates { get; set; }
            public bool UseCompression { get; set; }
            public bool FirstRowHeader { get; set; }

            // How each screen's item list places its values.
            public PlotUnit Default { get; set; }
            public PlotUnit DefaultUnit { get; set; }
            public PlotUnit Current { get; set; }
            public PlotUnit Active { get; set; }
            public PlotUnit Unit { get; set; }
            public PlotUnit Values { get; set; }
            public PlotUnit PointCaption { get; set; }
            public PlotUnit PageList { get; set; }
            public PlotUnit ListTitle { get; set; }
            public PlotUnit ListCaptions { get; set; }

            public LabelOptions()
            {
                this.EastingLabel = "";
                this.NorthingLabel = "";
                this.HeightLabel = "";
                this.ElevationLabel = "";
                this.XLabel = "";
                this.YLabel = "";
                this.XText = "";
                this.YText = "";
                this.RotationLabel = "";
                this.FirstAxisLabel = "";
                this.SecondAxisLabel = "";
                this.VoltageLabel = "";
                this.CurrentLabel = "";
                this.CoordSystemName = "";
                this.TZ_location = "";
                this.TZ_meridian = "";
                this.CodeColumn = "";
                this.FeatureColumn = "";
                this.ElevationColumn = "";
                this.CompressedFileFormat = "";
                this.ZippedFileFormat = "";
                this.ArchiveCaption = "";
                this.ReportTitle = "";
                this.ReportSubtitle = "";
                this.ReportHeader = "";
                this.Language = "";
                this.EastingFirst = true;
                this.XFirst = true;
            }
        }

        /// <summary>Decimals, limits and field numbers.</summary>
        public sealed class MetricOptions
        {
            public int LengthDecimals { get; set; }
            public int DistanceDecimals { get; set; }
            public int CoordinateDecimals { get; set; }
            public int HeightDecimals { get; set; }
            public int ElevationDecimals { get; set; }
            public int AreaDecimals { get; set; }
            public int SlopeDecimals { get; set; }
            public int AngleDecimals { get; set; }
            public int Decimals { get; set; }
            public int DecimalPlaces { get; set; }
            public int Precision { get; set; }
            public int AngleFormat { get; set; }
            public int SlopeFormat { get; set; }
            public int Distance { get; set; }
            public int StandardLimit { get; set; }
            public int ExtendedLimit { get; set; }
            public int MaterialFieldID { get; set; }
            public int GPSCoordinatesFieldID { get; set; }
            public int DerivArchiveFieldID { get; set; }

            // The grid transformation's coefficients of the exported header.
            public double K0 { get; set; }
            public double X0 { get; set; }
            public double Y0 { get; set; }
            public double K1 { get; set; }
            public double X1 { get; set; }
            public double Y1 { get; set; }
            public double K2 { get; set; }

            public MetricOptions()
            {
                this.LengthDecimals = 3;
                this.DistanceDecimals = 3;
                this.CoordinateDecimals = 3;
                this.HeightDecimals = 3;
                this.ElevationDecimals = 3;
                this.AreaDecimals = 2;
                this.SlopeDecimals = 2;
                this.AngleDecimals = 4;
                this.Decimals = 3;
                this.DecimalPlaces = 3;
                this.Precision = 3;
                this.AngleFormat = 4;
                this.SlopeFormat = 2;
                this.StandardLimit = 64;
                this.ExtendedLimit = 255;
                this.K0 = 1d;
            }
        }

        /// <summary>Axis labels and which axis comes first.</summary>
        public sealed class AxisOptions
        {
            public string EastLabel { get; set; }
            public string NorthLabel { get; set; }
            public string ElevationLabel { get; set; }
            public bool NorthFirst { get; set; }
            public bool EastFirst { get { return !this.NorthFirst; } }
            public string EastingLabel { get { return this.EastLabel; } }
            public string NorthingLabel { get { return this.NorthLabel; } }
            public bool IsSwapped { get { return this.NorthFirst; } }

            public AxisOptions()
            {
                this.EastLabel = "";
                this.NorthLabel = "";
                this.ElevationLabel = "";
            }
        }

        /// <summary>The units of exported lengths and angles (Geometry's indexes).</summary>
        public sealed partial class UnitOptions
        {
            public int LinearUnit { get; set; }
            public int AngleUnit { get; set; }
            public EditMode AngleFormat { get; set; }
            public int LengthUnit { get { return this.LinearUnit; } }
            public int Unit { get { return this.AngleUnit; } }
            public EditMode Style { get { return this.AngleFormat; } }
            // The decimals of the map page's value field.
            public int Precision { get; set; }
            // The units the line panel's fields show lengths in.
            public int Primary { get { return this.LinearUnit; } }
            public int Secondary { get { return this.LinearUnit; } }

            public UnitOptions()
            {
                this.AngleFormat = EditMode.Azimuth;
            }
        }

        /// <summary>The decimals of geographic angles and the placing of the plot.</summary>
        public sealed partial class DisplayOptions
        {
            public int AngleDecimals { get; set; }
            public PlotUnit Scheme { get; set; }
            public int Decimals { get { return this.AngleDecimals; } }
            public int DecimalPlaces { get { return this.AngleDecimals; } }
            public int Digits { get { return this.AngleDecimals; } }
            // The decimals of the lengths the plot dialogs edit.
            public int LengthDecimals { get; set; }
            public int Length { get { return this.LengthDecimals; } }
            /// <summary>The style (colour index) new entries of the drawing take
            /// (DisplayMetrics.DefaultStyle while the program runs).</summary>
            public int DefaultStyle { get; set; }

            public DisplayOptions()
            {
                this.AngleDecimals = 8;
                this.LengthDecimals = 3;
            }
        }

        /// <summary>The length unit (Geometry's index) and decimals of value fields.</summary>
        public sealed partial class ValueFormat
        {
            public int Unit { get; set; }
            public int Decimals { get; set; }
            public int Default { get { return this.Unit; } }
            public int Standard { get { return this.Decimals; } }

            public ValueFormat()
            {
                this.Decimals = 3;
            }
        }

        /// <summary>Editor and list switches of the screens.</summary>
        public sealed partial class EditorOptions
        {
            public ExponentKind Exponent { get; set; }
            public OptionLimit Limit { get; set; }
            public bool UseHistoryList { get; set; }
            public bool ListMode { get; set; }
            public int MaxLength { get; set; }
            public int ExtendedFormat { get; set; }
            // The casing the point editor's name boxes show, and the layer new points went to last.
            public System.Windows.Forms.CharacterCasing DisplayMode { get; set; }
            public string LastLayerCode { get; set; }

            public EditorOptions()
            {
                this.MaxLength = 64;
            }
        }

        /// <summary>The customer's three values and how they are shown.</summary>
        public sealed class CustomerValues
        {
            public string FirstValue { get; set; }
            public string SecondValue { get; set; }
            public string ThirdValue { get; set; }
            public bool OptionEnabled { get; set; }
            public PlotUnit PlotUnit { get; set; }

            public CustomerValues()
            {
                this.FirstValue = "";
                this.SecondValue = "";
                this.ThirdValue = "";
            }
        }

        /// <summary>The names and numbers used last.</summary>
        public sealed class NameHistory
        {
            public string LastName { get; set; }
            public string LastEntryName { get; set; }
            /// <summary>The last point's name under the names the point stores and the map's
            /// tools (whose layers are points) give it (LastName).</summary>
            [XmlIgnore]
            public string PointName { get { return this.LastName; } set { this.LastName = value; } }
            [XmlIgnore]
            public string LastLayerName { get { return this.LastName; } set { this.LastName = value; } }
            public string PointComment { get; set; }
            public int LastNumber { get; set; }

            /// <summary>The name format new points are set up with.</summary>
            public string Format { get; set; }

            public NameHistory()
            {
                this.LastName = "";
                this.LastEntryName = "";
                this.PointComment = "";
                this.Format = "";
            }
        }

        /// <summary>How a symbol is measured and edited.</summary>
        public sealed class SymbolOptions
        {
            public OptionLimit Header { get; set; }
            public ExponentKind Exponent { get; set; }
            public ExponentKind SecondaryExponent { get; set; }
            public EditMode EditMode { get; set; }
            public FlagState FlagState { get; set; }
            public RouteMarker Marker { get; set; }
            public RouteFlags RouteFlags { get; set; }
            public bool ListVisible { get; set; }

            /// <summary>Numbers written to exchange files use the invariant notation.</summary>
            public NumberFormatInfo NumberFormat { get { return CultureInfo.InvariantCulture.NumberFormat; } }
        }

        /// <summary>The symbol's limits.</summary>
        public sealed class SymbolLimits
        {
            public short Limit1 { get; set; }
            public short Limit2 { get; set; }
            public short Limit3 { get; set; }
            public short Limit4 { get; set; }
            public short Limit5 { get; set; }
            public short Limit6 { get; set; }
            public short Limit7 { get; set; }
            public short Limit8 { get; set; }
            public short CombineMode { get; set; }
        }

        /// <summary>The symbol's code, name and plot unit.</summary>
        public sealed class SymbolGeneral
        {
            public bool Enabled { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public PlotUnit PlotUnit { get; set; }
        }

        /// <summary>How the symbol is drawn.</summary>
        public sealed class SymbolStyle
        {
            private readonly string[] patterns = new string[1];

            public string[] Patterns { get { return this.patterns; } }
            public string FillPattern { get; set; }
            public string BorderPattern { get; set; }
            public string CapStyle { get; set; }
            public bool IsFilled { get; set; }
            public bool HasBorder { get; set; }
            public string SymbolName { get; set; }
            public bool IsVisible { get; set; }
            public string BottomHollow { get; set; }
            public bool IsDashed { get; set; }
            public string DashHollow { get; set; }
            public string Offset { get; set; }
            public string HeadSymbol { get; set; }
            public string TailSymbol { get; set; }
        }

        /// <summary>The symbol's status text and switches.</summary>
        public sealed class SymbolStatus
        {
            public string Text { get; set; }
            public bool Flag1 { get; set; }
            public bool Flag2 { get; set; }
            public bool Flag3 { get; set; }
            public bool Flag4 { get; set; }
            public bool Flag5 { get; set; }
            public bool Flag6 { get; set; }
            public bool Flag7 { get; set; }
        }
    }
}
