namespace App
{
    /// <summary>A reading of the range/angle instrument: the horizontal distance and the height
    /// difference its record gives (a value is unset when the record lacked it).</summary>
    public delegate void ValuesReceivedHandler(Measurement first, Measurement second);

    /// <summary>
    /// The range/angle instrument's link (ConnectionBase), kept as a chapter of the settings file:
    /// its device (a catalogue code of ItemStorage), its title, whether it speaks the binary
    /// protocol, and the line it is on.
    /// </summary>
    public sealed class ConnectionSettings : SettingsChapter
    {
        private readonly PortSettings port = new PortSettings();

        public ConnectionSettings()
        {
            this.Title = "";
        }

        public int ItemIndex { get; set; }
        public string Title { get; set; }

        /// <summary>The instrument sends binary records (BinaryProtocolConnection) rather than
        /// text ones (TextProtocolConnection).</summary>
        public bool Binary { get; set; }

        public PortSettings Port { get { return this.port; } }

        /// <summary>The name the link shows while it connects: its port's.</summary>
        public string GetName()
        {
            return this.port.PortName;
        }

        /// <summary>
        /// The line as PortConnection.Open takes it: the port, its baud rate, data bits, parity
        /// (Parity's number) and stop bits (0 keeps the port's own), and for a Bluetooth device
        /// its address; ReadTimeout and WriteTimeout go where Open takes the device's service and
        /// PIN, which a serial line leaves empty; the handshake, and how long a command waits for
        /// its answer (ms). A receiver connection (ConnectionSettings2) keeps its line as one too.
        /// </summary>
        public sealed class PortSettings
        {
            public PortSettings()
            {
                this.PortName = "";
                this.BaudRate = 9600;
                this.DataBits = 8;
                this.StopBits = 1;
                this.DeviceAddress = "";
                this.ReadTimeout = "";
                this.WriteTimeout = "";
                this.Handshake = System.IO.Ports.Handshake.None;
                this.Timeout = 1000;
            }

            public string PortName { get; set; }
            public int BaudRate { get; set; }
            public int DataBits { get; set; }
            public int Parity { get; set; }
            public int StopBits { get; set; }
            public string DeviceAddress { get; set; }
            public string ReadTimeout { get; set; }
            public string WriteTimeout { get; set; }
            public System.IO.Ports.Handshake Handshake { get; set; }
            public int Timeout { get; set; }
        }
    }
}
