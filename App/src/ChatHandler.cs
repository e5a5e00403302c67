using System.Xml.Serialization;

namespace App
{
    /// <summary>
    /// The program's options (DataImporter.Chat): device and account data, server connection,
    /// receiver port, drawing and dialog switches, atmospheric corrections and the grid scale,
    /// with the length conversions that depend on them. Kept in the settings file as one chapter.
    /// </summary>
    public sealed partial class ChatHandler : SettingsChapter
    {
        private readonly DataImporter owner;

        public ChatHandler(DataImporter owner)
        {
            this.owner = owner;
            this.DeviceId = System.Environment.MachineName;
            this.Platform = System.Environment.OSVersion.Platform.ToString();
            this.Separator = " ";
            this.ServerPort = 21;
            this.Timeout = 30;
            this.BaudRate = 9600;
            this.Interval = 1;
            this.PositionSymbolSize = 8;
            this.LineWidth = 1f;
            this.SmallFontSize = 8;
            this.LargeFontSize = 12;
            this.ScaleFactor = 1d;
            this.Temperature = 15d;
            this.Pressure = 1013.25d;
            this.Humidity = 60d;
            this.ConfirmSave = true;
            this.ShowEntryDialog = true;
            this.ShowPosition = true;
            this.PrimaryChoice = 1;
            this.Flags = Access.Allowed;
            this.AccessFlags = Access.Write;
        }

        // The device the program runs on and the account it works for.
        public string DeviceId { get; set; }
        public string Model { get; set; }
        public string Platform { get; set; }

        /// <summary>Whether the device has the Leadtools imaging toolkit, which then reads the
        /// map's raster images (DisplayMetrics.UseLeadtools); else the system's imaging does.</summary>
        public bool UseLeadtools { get; set; }
        public bool HasGps { get; set; }
        public bool IsEmulator { get; set; }
        public string GpsPort { get; set; }
        public string UserName { get; set; }
        public string AccountId { get; set; }
        public string Password { get; set; }

        // The data server.
        public string ServerName { get; set; }
        public int ServerPort { get; set; }
        public string ResourceName { get; set; }
        public bool IsSecure { get; set; }
        public bool IsLocal { get; set; }
        public int Timeout { get; set; }
        public bool SyncEnabled { get; set; }
        public bool AutoSync { get; set; }
        public bool IsEnabled { get; set; }

        // The receiver connection and the position shown on the map.
        public ReceiverModel Receiver { get; set; }
        [XmlIgnore]
        public ReceiverModel cbd50de609bc8b86ee95bf13c449761f6 { get { return this.Receiver; } set { this.Receiver = value; } }
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public string Protocol { get; set; }
        public int Interval { get; set; }
        public bool ShowPosition { get; set; }
        public bool CenterOnPosition { get; set; }
        public int PositionSymbolSize { get; set; }
        public TraceMode Trace { get; set; }
        public TransmitMode Mode { get; set; }
        public bool PlaybackEnabled { get; set; }

        // Counts, amounts and limits of the detail pages.
        public short Count { get; set; }
        public float FirstAmount { get; set; }
        public float SecondAmount { get; set; }
        public short RangeCount { get; set; }
        public float RangeAmount { get; set; }
        public float FirstLimit { get; set; }
        public float SecondLimit { get; set; }
        public Access Flags { get; set; }
        public Access AccessFlags { get; set; }
        public bool ShowDetails { get; set; }
        public int PrimaryChoice { get; set; }
        public string SecondaryValue { get; set; }

        // Drawing and dialog switches.
        public bool ClearBeforeDraw { get; set; }
        public bool ShowGrid { get; set; }
        public float LineWidth { get; set; }
        public int SmallFontSize { get; set; }
        public int LargeFontSize { get; set; }
        public bool Topmost { get; set; }
        public bool ConfirmSave { get; set; }
        public bool ShowEntryDialog { get; set; }
        public string Separator { get; set; }
        public bool IsProjectionSet { get; set; }
        public bool cb3c08c4f919b3a25bc94695c43eeb769 { get; set; }

        // Tolerances and corrections of the station computations.
        public double HorizontalTolerance { get; set; }
        public double VerticalTolerance { get; set; }
        public double StationMeasurement { get; set; }
        public double ReferenceMeasurement { get; set; }
        public double Temperature { get; set; }
        public double Pressure { get; set; }
        public double Humidity { get; set; }
        public double Atmosphere { get; set; }
        [XmlIgnore]
        public double Atmospheric { get { return this.Atmosphere; } set { this.Atmosphere = value; } }
        public double Refraction { get; set; }
        [XmlIgnore]
        public double RefractionCorrection { get { return this.Refraction; } set { this.Refraction = value; } }
        public double ScaleFactor { get; set; }
        [XmlIgnore]
        public double ScaleCorrection { get { return this.ScaleFactor; } set { this.ScaleFactor = value; } }

        /// <summary>Set while the grid scale is applied to lengths shown (Start, Suspend).</summary>
        [XmlIgnore]
        public bool IsActive { get; set; }

        /// <summary>The drawing record's time stamp when the options are kept in a drawing.</summary>
        [XmlIgnore]
        public long Timestamp { get; set; }

        public void Start()
        {
            this.IsActive = true;
        }

        public void Suspend()
        {
            this.IsActive = false;
        }

        /// <summary>Writes the options into the settings file named by store.</summary>
        public void Serialize(string store)
        {
            this.Save(store);
        }

        /// <summary>True when the grid scale differs from one, so lengths on the grid and on
        /// the ground differ.</summary>
        public bool UsesScale
        {
            get { return this.ScaleFactor != 1d; }
        }

        /// <summary>A ground length as it is on the grid: times the scale factor.</summary>
        public double ToScaled(double length)
        {
            return length * this.ScaleFactor;
        }

        /// <summary>The length shown while the scale is active (IsActive).</summary>
        public double Convert(double length)
        {
            return this.ToScaled(length);
        }

        /// <summary>A length typed in the display unit, in the internal unit (metres).</summary>
        public double ToInternal(double value)
        {
            return this.owner.Items2.ToInternalLength(value);
        }

        public double ConvertLength(double value)
        {
            return this.ToInternal(value);
        }

        public double ParseValue(double value)
        {
            return this.ToInternal(value);
        }

        /// <summary>A length rounded to the decimals lengths are shown with.</summary>
        public double RoundL(double length)
        {
            return System.Math.Round(length, this.owner.Items2.Metrics.LengthDecimals);
        }
    }
}
