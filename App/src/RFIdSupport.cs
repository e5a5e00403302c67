/*
 * Serial-port measurement connections. ConnectionBase wraps a PortConnection, binds its response
 * filter and data callback in the constructor, and raises its events only while the connection is
 * active. Connect shows a progress dialog whose worker calls the subclass's StartSession, which
 * opens the port and sets isActive on success. Incoming data passes MatchesResponse, and
 * OnDataReceived turns it into a pair of Measurement values raised through ValuesReceived.
 * TextProtocolConnection buffers text records and combines a magnitude and an angle into two
 * components, while BinaryProtocolConnection sends a start frame and reads two floats at fixed
 * offsets.
 */
using System;
using App.Resources;

namespace App {
    public abstract class ConnectionBase {
        /// <summary>
        /// Set by subclasses in StartSession once the port has opened, and cleared on shutdown. It
        /// gates MessageReceived and Ready.
        /// </summary>
        protected bool isActive;
        /// <summary>
        /// Holds the last PortConnection.Open result and is reset whenever the port is closed.
        /// </summary>
        protected bool isOpened;
        protected ConnectionSettings settings;
        protected PortConnection transport;
        /// <summary>
        /// Text that marks a complete response, set to DisplayMetrics.NewLine by the constructor.
        /// An empty value makes MatchesResponse accept every chunk.
        /// </summary>
        protected string responseMarker;

        public ConnectionBase(ConnectionSettings b)
        {
            settings = b;
            isActive = false;
            isOpened = false;
            transport = new PortConnection();
            // Both transport callbacks are bound to overridable members, so subclasses change
            // filtering and parsing by overriding MatchesResponse and OnDataReceived.
            transport.ResponseFilter +=
                new ReceiveFilter(MatchesResponse);
            transport.DataReceived +=
                new DataReceivedHandler(OnDataReceived);
            ValuesReceived = null;
            responseMarker = DisplayMetrics.NewLine;
        }

        public event ReceiverCallback MessageReceived;

        public virtual event ValuesReceivedHandler ValuesReceived;

        public event System.EventHandler Ready;

        /// <summary>
        /// Shutdown runs before ReleaseResources. isActive is cleared first, so Ready is not
        /// raised from the finalizer thread.
        /// </summary>
        ~ConnectionBase() {
            isActive = false;
            Shutdown();
            ReleaseResources(
                false);
        }

        public ConnectionSettings Settings
        {
            get
            {
                return settings;
            }
        }

        public void Connect(bool b)
        {
            // The current cursor is saved and a wait cursor shown. The saved cursor is put back
            // only after ProgressDialog.Run returns.
            System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string d;
            string e;
            ItemStorage.GetNamePair(settings.ItemIndex, out d,
                                    out e);
            string f =
                Strings.Get(26350)
                + (settings.GetName()
                   + Strings.Get(2118));
            // The dialog text is the settings title, then on a new line the name pair for
            // settings.ItemIndex joined by a localized separator, plus the device address on its
            // own line when it is not empty.
            string g = settings.Title
                       + DisplayMetrics.NewLine + d
                       +
                       Strings.Get(5462) + e;
            if (settings.Port.DeviceAddress.Length
                > 0)
            {
                g = g + DisplayMetrics.NewLine
                    +
                    settings.Port.DeviceAddress;
            }
            bool u = ProgressDialog.Run(f, g,
                                        new
                                            WorkerCallback(OnProgressStart), null);
            System.Windows.Forms.Cursor.Current = c;
        }

        /// <summary>
        /// Worker callback for the progress dialog. Its arguments are ignored and it only starts
        /// the session.
        /// </summary>
        private void OnProgressStart(ProgressDialog b, object c)
        {
            StartSession();
        }

        protected void OpenPort()
        {
            // isOpened holds whether Open succeeded, and the StartSession overrides check it
            // before marking the connection active.
            isOpened = transport.Open(
                settings.Port.PortName,
                settings.Port.BaudRate,
                settings.Port.DataBits,
                settings.Port.Parity,
                settings.Port.StopBits,
                settings.Port.DeviceAddress,
                settings.Port.ReadTimeout,
                settings.Port.WriteTimeout, System.IO.Ports.Handshake.None, 0,
                NavigationForm.Instance);
        }

        public virtual void StartSession()
        {
        }

        public virtual void Shutdown()
        {
            if (null != transport)
            {
                transport.Close();
                isOpened = false;
            }
        }

        /// <summary>
        /// Closes, releases and nulls the transport. The null checks then make later Shutdown or
        /// ReleaseResources calls do nothing.
        /// </summary>
        public virtual void ReleaseResources(bool b)
        {
            if (null != transport)
            {
                transport.Close();
                transport.Release(b);
                transport = null;
                isOpened = false;
            }
        }

        /// <summary>
        /// Raised only while isActive is true and a handler is attached.
        /// </summary>
        public void RaiseMessageReceived(string b)
        {
            if (isActive)
            {
                if (null != MessageReceived)
                {
                    MessageReceived(b);
                }
            }
        }

        public void RaiseReady()
        {
            if (isActive)
            {
                if (null != Ready)
                {
                    Ready(null, null);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
        }

        public virtual void OnIdle()
        {
        }

        /// <summary>
        /// Runs only when ValuesReceived has subscribers. The received bytes are turned into text
        /// and passed to TryParseValues, and the event fires only when parsing returns true.
        /// </summary>
        public virtual void OnDataReceived(byte[] b, int c)
        {
            if (null != ValuesReceived)
            {
                string d = transport.GetText(b, c);
                Measurement e, f;
                if (TryParseValues(d, out e, out f))
                {
                    ValuesReceived(e, f);
                }
            }
        }

        /// <summary>
        /// Default parser: both outputs get no value and the result is false, so the base class
        /// raises nothing. Subclasses call it to initialise their out parameters.
        /// </summary>
        protected virtual bool TryParseValues(string b, out Measurement c,
                                              out Measurement d)
        {
            c = d = default(Measurement);
            c.HasValue = false;
            c.Value = 0;
            d.HasValue = false;
            d.Value = 0;
            return false;
        }

        public virtual bool MatchesResponse(byte[] b, int c)
        {
            if (responseMarker.Length > 0)
            {
                // Decodes the first c bytes with the transport's encoding and accepts the chunk
                // when the marker appears anywhere in it.
                string d = transport.Encoding.GetString(b, 0, c);
                int e = d.IndexOf(responseMarker);
                if (e >= 0)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Chunks accumulate in buffer until a marker is seen, and then up to two fixed 16-character
    /// records are read from its start.
    /// </summary>
    public sealed class TextProtocolConnection : ConnectionBase {
        /// <summary>
        /// Text gathered since the last completed response. It is reset when a session starts and
        /// after each marker.
        /// </summary>
        private string buffer;

        public TextProtocolConnection(ConnectionSettings b) : base(b)
        {
            buffer = "";
        }

        public override void StartSession()
        {
            OpenPort();
            if (isOpened)
            {
                isActive = true;
                buffer = "";
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();
            isActive = false;
        }

        public override void ReleaseResources(bool b)
        {
            base.ReleaseResources(b);
        }

        protected override bool TryParseValues(string b, out Measurement c,
                                               out Measurement d)
        {
            // Called first so both outputs start with HasValue false and Value 0.
            bool h = base.TryParseValues(b, out c, out d);
            buffer = buffer + b;
            // Only a marker after index 0 completes a response. A marker at index 0 leaves the
            // text buffered, and the method returns false.
            if (buffer.IndexOf(responseMarker) > 0)
            {
                bool e = false;
                double f = 0;
                // First record: 16 characters with two fixed leading character codes and a space
                // at index 15. Its first 15 characters give the angle f, and the record is removed
                // so the next check sees what follows.
                if (buffer.Length >= 16)
                {
                    if (buffer[0] == 0x32)
                    {
                        if (buffer[1] == 0x32)
                        {
                            if (buffer[15] == ' ')
                            {
                                e = true;
                                f =
                                    GeodeticMath.ParseShortCoordinate(
                                        buffer.Substring(0, 15));
                                if (buffer.Length > 16)
                                {
                                    buffer = buffer.Substring(16);
                                }
                                else
                                {
                                    buffer = "";
                                }
                            }
                        }
                    }
                }
                // The second record has the same layout with different leading codes and gives the
                // magnitude g through GeodeticMath.ParseCoordinate.
                if (buffer.Length >= 16)
                {
                    if (buffer[0] == 0x33)
                    {
                        if (buffer[1] == 0x31)
                        {
                            if (buffer[15] == ' ')
                            {
                                double g =
                                    GeodeticMath.ParseCoordinate(
                                        buffer.Substring(0, 15));
                                // With an angle, both components are set: g = 10 and f = 0 give c
                                // = 10 and d = 0, while f = π/2 gives c ≈ 0 and d = 10. Without an
                                // angle, only c carries g.
                                if (e)
                                {
                                    c.HasValue = true;
                                    c.Value = g*System.Math.Cos(f);
                                    d.HasValue = true;
                                    d.Value = g*System.Math.Sin(f);
                                }
                                else
                                {
                                    c.HasValue = true;
                                    c.Value = g;
                                }
                            }
                        }
                    }
                }
                // The buffer is cleared and true returned even when neither record matched, so
                // ValuesReceived can fire with both HasValue flags false. Any text after the
                // marker is dropped.
                buffer = "";
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Sends a start frame when the session starts. Frames of at least 27 bytes with the expected
    /// type byte yield two measurements.
    /// </summary>
    public sealed class BinaryProtocolConnection : ConnectionBase {
        public const int TypeIndex = 3;
        /// <summary>
        /// Offsets of the two 4-byte floats. The angle ends at byte 27, which is why shorter frames
        /// are skipped.
        /// </summary>
        public const int MagnitudeOffset = 19;
        public const int AngleOffset = 23;
        public const int StartByte = 192;
        public const int SecondStartByte = 80;
        public const int ThirdStartByte = 2;
        public const int FourthStartByte = 64;
        public const int SixthStartByte = 46;
        public const int ExpectedType = 1;

        public BinaryProtocolConnection(ConnectionSettings b) : base(b)
        {
        }

        /// <summary>
        /// Overrides the base event with its own handler list, and OnDataReceived below checks that
        /// list.
        /// </summary>
        public override event ValuesReceivedHandler ValuesReceived;

        public override void StartSession()
        {
            OpenPort();
            if (isOpened)
            {
                isActive = true;
                // The start frame is sent only after the port opened and isActive was set. The
                // localized message comes afterwards, so RaiseMessageReceived sees isActive true.
                SendStartCommand();
                RaiseMessageReceived(
                    Strings.Get(26375));
            }
        }

        private void SendStartCommand()
        {
            // The first six bytes of the 255-byte frame equal StartByte, SecondStartByte,
            // ThirdStartByte, FourthStartByte, zero and SixthStartByte. The rest stay zero, and
            // the whole array is sent.
            byte[] b = new byte[0xff];
            b[0] = 0xc0;
            b[1] = 0x50;
            b[2] = 2;
            b[3] = 0x40;
            b[4] = 0;
            b[5] = 0x2e;
            bool u = transport.Send(b);
        }

        public override void Shutdown()
        {
            // RaiseReady must run before isActive is cleared, because otherwise Ready would be
            // suppressed.
            base.Shutdown();
            RaiseReady();
            isActive = false;
        }

        public override void ReleaseResources(bool b)
        {
            base.ReleaseResources(b);
        }

        public override void OnDataReceived(byte[] b, int c)
        {
            base.OnDataReceived(b, c);
            if (null != ValuesReceived)
            {
                // c >= 27 covers the float at offset 23, and b[3] must equal ExpectedType.
                if (c >= 27 && b[3] == 1)
                {
                    // A frame with zero magnitude is ignored. BitConverter reads the floats in the
                    // machine's byte order.
                    if (System.BitConverter.ToSingle(b, 0x13) != 0)
                    {
                        Measurement d =
                            new Measurement(((double) System.BitConverter.ToSingle(b, 0x13)),
                                            true);
                        // The second value is the magnitude times the sine of the angle: a
                        // magnitude of 5 and an angle converted to π/6 radians give 2.5.
                        double e = Geometry.AngleToRadians(
                            ((double) System.BitConverter.ToSingle(b, 0x17)));
                        Measurement f =
                            new Measurement(d.Value*
                                            System.Math.Sin(e),
                                            true);
                        // The first argument carries the magnitude itself, not a cosine component.
                        ValuesReceived(d, f);
                    }
                }
            }
        }
    }
}
