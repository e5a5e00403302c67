namespace App
{
    /// <summary>Which pair of setup and stop commands a receiver session sends (SerialSession).</summary>
    public enum ConnectionState3
    {
        None,
        First,
        Second,
        Third
    }

    /// <summary>
    /// A receiver connection as the connection wizard (AudioOptionsForm) sets it up: its name, its
    /// kind (a catalogue code of ItemStorage, listed under Group), the kind of session (Mode: the
    /// options page's choice, 2 the alternate, configured one), the serial line, the alert values,
    /// the accepted range and the output the session sends. It is kept in the settings file as one
    /// chapter.
    /// </summary>
    public sealed class ConnectionSettings2 : SettingsChapter
    {
        public string Name = "";
        public int Kind;
        public DirectionKind Group = DirectionKind.Gamma;
        public int Mode;
        /// <summary>The receiver's number, which its commands carry (SessionBase.TryGetIndex).</summary>
        public byte Index;
        public readonly ConnectionSettings.PortSettings Port = new ConnectionSettings.PortSettings();
        public readonly AlertSettings Alerts = new AlertSettings();
        public readonly RangeSettings Range = new RangeSettings();
        public readonly OutputSettings Connection = new OutputSettings();

        /// <summary>Whether the alerts are on, and their four values.</summary>
        public sealed class AlertSettings
        {
            public bool Enabled;
            public int FirstValue;
            public int SecondValue;
            public int ThirdValue;
            public int FourthValue;
        }

        /// <summary>Whether a value must lie in the range, and its ends.</summary>
        public sealed class RangeSettings
        {
            public bool Enabled;
            public double Lower;
            public double Upper;
        }

        /// <summary>The output the session starts, whether samples are confirmed, and the angle
        /// offset the receiver reports with.</summary>
        public sealed class OutputSettings
        {
            public ConnectionState3 State;
            public bool Confirm;
            public double Offset;
        }
    }
}
