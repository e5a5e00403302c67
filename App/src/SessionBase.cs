using System;
using System.Globalization;
using System.Text;

namespace App
{
    /// <summary>
    /// A receiver session (an AppContext2 without a receiver of its own) over the serial line of its ConnectionSettings2: Open opens the line,
    /// Poll reads the receiver's configuration once it answers, SendCommand and TryReadResponse
    /// send a command and take its answer line (fields split at commas). While a session is
    /// open, TryGetIndex gives its receiver's number, which the commands carry.
    /// </summary>
    public class SessionBase : AppContext2
    {
        private static SessionBase current;

        protected bool connected;
        protected bool labelPending;
        protected byte labelIndex;

        private readonly ConnectionSettings2 settings;
        private PortConnection link;
        private bool enabled = true;

        public SessionBase(ConnectionSettings2 settings)
        {
            this.settings = settings;
        }

        public ConnectionSettings2 ConnectionSettings { get { return this.settings; } }

        public override bool IsOpen { get { return this.link != null && this.link.IsOpen; } }

        /// <summary>
        /// Opens the serial line of the settings; unless quiet, the user is told when it does not
        /// open. The session answers at once, so there is nothing to wait for.
        /// </summary>
        public override void Open(bool wait, bool quiet)
        {
            Shutdown();
            PortConnection port = new PortConnection();
            port.ResponseFilter += EndsWithLine;
            ConnectionSettings.PortSettings line = this.settings.Port;
            if (!port.Open(line.PortName, line.BaudRate, line.DataBits, line.Parity, line.StopBits, "", "", "", line.Handshake, line.Timeout, NavigationForm.Instance))
            {
                port.Release(false);
                if (!quiet)
                {
                    Logger.ShowError(Strings.Get(100301) + line.PortName);
                }
                return;
            }
            this.link = port;
            current = this;
        }

        /// <summary>Reads the receiver's configuration once the line is open; connected tells
        /// whether that was done.</summary>
        public override void Poll()
        {
            if (!IsOpen)
            {
                this.connected = false;
                return;
            }
            if (!this.connected)
            {
                ReadConfiguration();
                this.connected = true;
            }
        }

        /// <summary>Closes the line; the session can be opened again.</summary>
        public override void Shutdown()
        {
            if (this.link != null)
            {
                this.link.Close();
                this.link.Release(true);
                this.link = null;
            }
            this.connected = false;
            if (current == this)
            {
                current = null;
            }
        }

        /// <summary>The receiver's name in its commands.</summary>
        protected virtual string Label { get { return ""; } }

        public virtual bool Enabled { get { return this.enabled; } set { this.enabled = value; } }

        /// <summary>Whether the receiver can be used without a fix.</summary>
        public virtual bool AlwaysAvailable { get { return false; } }

        /// <summary>Sends a measured point to the receiver; a plain session sends none.</summary>
        public virtual void WriteSample(EnabledSetting status, string pointId, double east, double north, double height, string note)
        {
        }

        /// <summary>Reads what the receiver is set to; the plain session has nothing to read.</summary>
        protected virtual void ReadConfiguration()
        {
        }

        public virtual bool IsEnabled() { return IsOpen; }
        public override bool IsReady() { return IsOpen; }
        public virtual bool IsAvailable() { return IsOpen; }

        /// <summary>The number of the receiver of the open session; false while none is open.</summary>
        public static bool TryGetIndex(ref byte index)
        {
            SessionBase session = current;
            if (session == null || !session.IsOpen)
            {
                return false;
            }
            index = session.settings.Index;
            return true;
        }

        /// <summary>Sends command and waits for the receiver's answer line; true when it came.</summary>
        protected bool SendCommand(string command)
        {
            string answer;
            return this.link != null && this.link.SendCommand(command, out answer);
        }

        /// <summary>Sends command; true when an answer line came, given as its length and its
        /// comma-separated fields.</summary>
        protected bool TryReadResponse(string command, out int length, out string[] fields)
        {
            string answer;
            length = 0;
            fields = new string[0];
            if (this.link == null || !this.link.SendCommand(command, out answer))
            {
                return false;
            }
            string line = answer.Trim();
            length = line.Length;
            fields = line.Split(',');
            return true;
        }

        /// <summary>
        /// One sample as the receiver takes it: the label, the sample's number, its status, the
        /// point, east, north and height in metres (3 places) and the note, split by commas.
        /// </summary>
        protected string FormatSample(EnabledSetting status, int number, string pointId, double east, double north, double height, string note)
        {
            StringBuilder text = new StringBuilder(Label);
            text.Append(',').Append(number.ToString(CultureInfo.InvariantCulture));
            text.Append(',').Append(((int)status).ToString(CultureInfo.InvariantCulture));
            text.Append(',').Append(pointId);
            text.Append(',').Append(east.ToString("F3", CultureInfo.InvariantCulture));
            text.Append(',').Append(north.ToString("F3", CultureInfo.InvariantCulture));
            text.Append(',').Append(height.ToString("F3", CultureInfo.InvariantCulture));
            text.Append(',').Append(note);
            return text.ToString();
        }

        private bool EndsWithLine(byte[] data, int length)
        {
            return this.link != null && this.link.GetText(data, length).IndexOf('\n') >= 0;
        }
    }

    /// <summary>A session whose receiver's configuration is read as soon as it opens.</summary>
    public class ConfiguredSessionBase : SessionBase
    {
        public ConfiguredSessionBase(ConnectionSettings2 settings)
            : base(settings)
        {
        }

        public override void Open(bool wait, bool quiet)
        {
            base.Open(wait, quiet);
            Poll();
        }
    }
}
