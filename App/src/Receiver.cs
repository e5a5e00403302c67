using GnssReceiver;

namespace App
{
    /// <summary>
    /// The GNSS receiver the program measures with, as the program sees it (the hub's Receiver,
    /// a session's Instrument): its connection, the epochs it reports and the settings the
    /// screens read. The device behind it is the stand-in of stubs/GnssReceiver, which computes
    /// its epochs from DeviceSettings (position, spread, interval).
    /// </summary>
    public sealed class Receiver : global::System.IDisposable
    {
        private readonly SimulatedReceiver device;
        private readonly TriggerSettings config = new TriggerSettings();
        private readonly MeasureSettings settings = new MeasureSettings();
        private readonly StationSettings station = new StationSettings();
        private ServerConnection corrections;

        public Receiver(ReceiverSettings deviceSettings)
        {
            this.device = new SimulatedReceiver(deviceSettings);
            this.Face = 1;
            this.Precision = 3;
        }

        /// <summary>Where the device's antenna stands and how often it reports.</summary>
        public ReceiverSettings DeviceSettings { get { return this.device.Settings; } }

        public bool IsConnected { get { return this.device.IsConnected; } }

        /// <summary>The receiver itself, under the name the reading page checks its link by.</summary>
        public Receiver Filter { get { return this; } }

        /// <summary>Raised on the device's thread for each epoch while connected.</summary>
        public event EpochHandler EpochReady
        {
            add { this.device.EpochReady += value; }
            remove { this.device.EpochReady -= value; }
        }

        public void Connect()
        {
            this.device.Connect();
        }

        public void Disconnect()
        {
            this.device.Disconnect();
            this.StopCorrections();
        }

        public void Dispose()
        {
            this.device.Dispose();
            this.StopCorrections();
        }

        /// <summary>Takes what the caster link receives as the receiver's corrections, until
        /// another link is given or the receiver is disconnected, which ends the link.</summary>
        public void TakeCorrections(ServerConnection link)
        {
            this.StopCorrections();
            this.corrections = link;
            link.DataReceived += this.device.TakeCorrections;
        }

        private void StopCorrections()
        {
            ServerConnection link = this.corrections;
            this.corrections = null;
            if (link != null)
            {
                link.Dispose();
            }
        }

        /// <summary>How a measurement is taken and corrected.</summary>
        public TriggerSettings Config { get { return this.config; } }
        public TriggerSettings System { get { return this.config; } }

        /// <summary>What a measurement is taken for.</summary>
        public MeasureSettings Settings { get { return this.settings; } }

        /// <summary>Where the receiver is set up and where measured points are logged.</summary>
        public StationSettings Station { get { return this.station; } }

        /// <summary>The face (1 or 2) measurements are taken in.</summary>
        public int Face { get; set; }

        /// <summary>The decimals readings are kept with.</summary>
        public int Precision { get; set; }

        public sealed class TriggerSettings
        {
            private TriggerMode triggerMode;

            /// <summary>The receiver page's options (settings screen) the trigger is chosen on.</summary>
            public ExportColumns Options { get; set; }

            /// <summary>Automatic: a measurement averages the epochs at hand; Manual (also where the
            /// receiver page chooses the manual receiver): it runs until the user stops it.</summary>
            public TriggerMode TriggerMode
            {
                get { return this.Options != null && this.Options.DVP == ReceiverModel.Manual ? TriggerMode.Manual : this.triggerMode; }
                set { this.triggerMode = value; }
            }

            /// <summary>The azimuth tolerance a measurement is reduced with.</summary>
            public double Correction { get; set; }
            public double AzimuthTolerance { get { return this.Correction; } set { this.Correction = value; } }
        }

        public sealed class MeasureSettings
        {
            /// <summary>The reference value a measurement's correction starts from.</summary>
            public double BaseMeasure { get; set; }

            /// <summary>The measuring mode the records keep.</summary>
            public int Mode { get; set; }
        }

        public sealed class StationSettings
        {
            public StationSettings()
            {
                this.Temperature = 15d;
                this.InstrumentId = "";
                this.LogTarget = "";
            }

            public double Temperature { get; set; }
            public string InstrumentId { get; set; }

            /// <summary>Whether measured points are written to the file LogTarget.</summary>
            public LogMode LogMode { get; set; }
            public string LogTarget { get; set; }

            /// <summary>The set-up position (degrees, metres), which observations are taken from;
            /// a session sets it from the first epoch when it is not set.</summary>
            public bool IsSet { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public double Height { get; set; }
        }
    }

    /// <summary>
    /// The receiver's device settings kept in the settings file (chapter ReceiverSetup): where
    /// the stand-in receiver's antenna stands (degrees, metres), its spread (metres, one sigma),
    /// its interval (milliseconds) and the satellites it uses.
    /// </summary>
    public sealed class ReceiverSetup : SettingsChapter
    {
        public ReceiverSetup()
        {
            this.Spread = 0.02;
            this.Interval = 1000;
            this.Satellites = 12;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Height { get; set; }
        public double Spread { get; set; }
        public int Interval { get; set; }
        public int Satellites { get; set; }

        public ReceiverSettings ToDevice()
        {
            ReceiverSettings device = new ReceiverSettings();
            device.Latitude = this.Latitude;
            device.Longitude = this.Longitude;
            device.Height = this.Height;
            device.Spread = this.Spread;
            device.Interval = this.Interval;
            device.Satellites = this.Satellites;
            return device;
        }
    }
}
