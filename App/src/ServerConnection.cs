/*
 * Keeps a blocking TCP client connection to a configured server, used either for a one-shot query
 * that returns a parsed list of entries or for a login that can start a background polling thread.
 * Configure must run before any connecting method, because host, port, user and password are read
 * without null checks. Login connects, sends a request built from the login id, credentials and
 * status text, and on a matching reply starts ReceiveLoop, which polls every 500 ms, passes
 * received bytes to DataReceived, sends the StatusRequested text every 20 ticks and reconnects
 * after 30 polls in a row that delivered nothing. Every path shares Disconnect, which raises the
 * stop flag, shuts the socket down, waits for the receive thread and closes the socket. Diagnostic
 * logging to a file is switched on by a registry value or by AllowByDefault, and each line is
 * stamped with the elapsed time from a SessionTracker.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public sealed class ServerConnection : IDisposable
    {
        /// <summary>
        /// Fallback for IsLoggingEnabled when the registry value does not match; it is read only in
        /// the constructor, so it must be set before an instance is created to affect it.
        /// </summary>
        public static bool AllowByDefault;
        private string host;
        private string port;
        private string user;
        private string password;
        private Socket socket;
        private Thread receiveThread;
        private bool disposed;
        /// <summary>
        /// Set by Connect on success and cleared by Disconnect; it decides whether Shutdown is
        /// called before Close.
        /// </summary>
        private bool connected;
        /// <summary>
        /// True only while ReceiveLoop is running; Disconnect checks it before shutting the socket
        /// down under the thread.
        /// </summary>
        private bool listening;
        /// <summary>
        /// Loop condition of ReceiveLoop. It starts false, so IsRunning reports true even before
        /// any receive thread has run.
        /// </summary>
        private bool stopRequested;
        /// <summary>
        /// Reentrancy guard for Poll; a call made while another is in progress returns true at
        /// once.
        /// </summary>
        private bool polling;
        private int failCount;
        private string loginId;
        /// <summary>
        /// Raised by ReceiveLoop every 20 ticks and cleared by Poll once the status has been
        /// handled.
        /// </summary>
        private bool sendStatus;
        private string statusText;
        private short tickCount;
        private StreamWriter logWriter;
        /// <summary>
        /// Created only when logging is enabled; Log prefixes each line with its elapsed value.
        /// </summary>
        private SessionTracker timer;

        public event DataReceivedCallback DataReceived;

        public event StringProvider StatusRequested;

        public ServerConnection()
        {
            // Logging is decided once per instance here, so later changes to the registry or
            // AllowByDefault do not affect this object.
            this.InitLog();
            this.disposed = false;
            this.connected = false;
            this.listening = false;
            this.receiveThread = null;
            this.stopRequested = false;
            this.polling = false;
            this.failCount = 0;
            this.DataReceived = null;
            this.StatusRequested = null;
            this.loginId = "";
            this.sendStatus = false;
            this.statusText = "";
            this.tickCount = 0;
        }

        /// <summary>
        /// Passes false so the socket, thread and writer are not touched during finalization.
        /// </summary>
        ~ServerConnection()
        {
            this.ReleaseResources(false);
        }

        public void Dispose()
        {
            this.ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Values are stored as given; the port is converted only in Connect, so a non-numeric port
        /// shows up there as a caught, logged exception.
        /// </summary>
        public void Configure(string host, string port, string user, string password)
        {
            this.host = host;
            this.port = port;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// Runs its body once; the disposed flag is set afterwards, and Log writes nothing from
        /// then on because it checks that flag.
        /// </summary>
        protected void ReleaseResources(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.Log(Strings.Get(0x5c09));
                    this.Disconnect();
                }
                if (this.timer != null)
                {
                    this.timer.GetElapsed();
                }
                if (disposing && (this.logWriter != null))
                {
                    this.logWriter.Close();
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// Always tears down the previous socket and any receive thread first. When resolution
        /// yields no address nothing is thrown, and false is returned because Disconnect left
        /// connected cleared.
        /// </summary>
        private bool Connect()
        {
            this.Disconnect();
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.LogStart();
            this.Log(Strings.Get(0x6056));
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Blocking mode makes Connect, Send and Receive wait for completion, which is why the
            // wait cursor is shown.
            this.socket.Blocking = true;
            try
            {
                IPAddress address = this.ResolveAddress(this.host);
                if (address != null)
                {
                    this.socket.Connect(new IPEndPoint(address, Convert.ToInt32(this.port)));
                    this.connected = true;
                    this.Log(Strings.Get(0x6071));
                }
            }
            catch (Exception exception)
            {
                Logger.Write(Strings.Get(0x6092) + exception.Message);
                this.Log(Strings.Get(0x60b7) + exception.Message);
            }
            finally
            {
                Cursor.Current = current;
            }
            return this.connected;
        }

        private IPAddress ResolveAddress(string hostName)
        {
            IPAddress address = null;
            try
            {
                address = IPAddress.Parse(hostName);
            }
            catch
            {
                IPHostEntry hostEntry = Dns.GetHostByName(hostName);
                if (hostEntry.AddressList.Length > 0)
                {
                    hostName = hostEntry.AddressList[0].ToString();
                    address = IPAddress.Parse(hostName);
                }
            }
            return address;
        }

        private void Disconnect()
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.tickCount = 0;
                // Set first so ReceiveLoop leaves its loop at the next check.
                this.stopRequested = true;
                if (this.receiveThread != null)
                {
                    this.Log(Strings.Get(0x60c6));
                    if ((this.listening && (this.socket != null)) && this.connected)
                    {
                        // Shuts the socket down under the running loop so the exchange ends before
                        // the join below waits on the thread.
                        this.socket.Shutdown(SocketShutdown.Both);
                        this.connected = false;
                    }
                    // Waits up to 5000 ms for the receive thread and aborts it if it is still
                    // running; errors from the abort are ignored.
                    if (!this.receiveThread.Join(0x1388))
                    {
                        try
                        {
                            this.Log(Strings.Get(0x60f3));
                            this.receiveThread.Abort();
                        }
                        catch
                        {
                        }
                    }
                    this.receiveThread = null;
                }
                // Runs whether or not a thread existed; a socket already shut down above has
                // connected cleared, so it is only closed here.
                if (this.socket != null)
                {
                    if (this.connected)
                    {
                        this.socket.Shutdown(SocketShutdown.Both);
                    }
                    this.socket.Close();
                    this.socket = null;
                }
                this.Log(Strings.Get(0x6116));
                this.connected = false;
            }
            catch (Exception exception)
            {
                this.Log(Strings.Get(0x613d) + exception.Message);
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Called from the receive thread. It closes the old socket, refreshes the status text and
        /// logs in again with the stored id, passing false so a second receive thread is not
        /// started.
        /// </summary>
        private bool Reconnect()
        {
            this.Log(Strings.Get(0x6166));
            try
            {
                if (this.socket != null)
                {
                    if (this.connected)
                    {
                        this.socket.Shutdown(SocketShutdown.Both);
                    }
                    this.socket.Close();
                    this.socket = null;
                }
            }
            catch (Exception exception)
            {
                this.Log(Strings.Get(0x618d) + exception.Message);
            }
            if (this.StatusRequested != null)
            {
                this.statusText = this.StatusRequested();
            }
            return this.Login(this.loginId, this.statusText, false, 100);
        }

        public bool IsConnected
        {
            get
            {
                return this.connected;
            }
        }

        public bool IsRunning
        {
            get
            {
                return !this.stopRequested;
            }
        }

        private void LogStart()
        {
            this.Log(Strings.Get(0x61bc));
        }

        /// <summary>
        /// Makes up to two attempts, each on a fresh connection, with a different opening request
        /// on the second. It stops at the first response that yields entries and returns false when
        /// both attempts fail or anything throws.
        /// </summary>
        public bool QueryServer(List<PageEntry2> entries)
        {
            bool result = false;
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    if (this.Connect())
                    {
                        string text = "";
                        if (attempt == 0)
                        {
                            text = Strings.Get(0x61ef);
                        }
                        else
                        {
                            text = Strings.Get(0x6210);
                        }
                        text = text + Strings.Get(0x624f);
                        // The credential line is added only when user and password are both
                        // non-empty; both must be non-null, as Configure sets them.
                        if (this.user.Length > 0)
                        {
                            if (this.password.Length > 0)
                            {
                                string credentials = this.ToBase64(this.user + Strings.Get(0x461f) + this.password);
                                text = (text + Strings.Get(0x6282)) + credentials + Strings.Get(0x62ad);
                            }
                        }
                        text = text + Strings.Get(0x62b2);
                        text = text + Strings.Get(0x62ad);
                        // The Base64 credential token is replaced before logging, using the same
                        // computation in MaskCredentials.
                        this.Log(Strings.Get(0x62f3) + this.MaskCredentials(text));
                        byte[] bytes = Encoding.ASCII.GetBytes(text);
                        this.socket.Send(bytes);
                        this.Log(Strings.Get(0x6314));
                        byte[] buffer = new byte[0x200];
                        int idleCount = 0;
                        string response = "";
                        Thread.Sleep(100);
                        // With no data, 50 idle checks about 100 ms apart give up after roughly 5
                        // s. Each received chunk resets the counter, and the first check that
                        // finds nothing after data has arrived ends the read.
                        while (idleCount < 50)
                        {
                            if (this.socket.Available > 0)
                            {
                                int received = this.socket.Receive(buffer);
                                if (received > 0)
                                {
                                    string chunk = Encoding.ASCII.GetString(buffer, 0, received);
                                    // Trimming with a one-element char array strips NUL characters
                                    // from both ends of each chunk.
                                    response = response + chunk.Trim(new char[1]);
                                    this.Log(Strings.Get(0x6335) + chunk);
                                    idleCount = 0;
                                    Thread.Sleep(100);
                                    continue;
                                }
                            }
                            if (response != "")
                            {
                                break;
                            }
                            idleCount++;
                            Thread.Sleep(100);
                        }
                        this.Log(Strings.Get(0x6352));
                        result = this.ParseEntries(response, entries);
                        // Each attempt disconnects whether or not parsing succeeded, so every
                        // attempt starts from a new connection.
                        this.Disconnect();
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Write(Strings.Get(0x6373) + exception.Message);
                this.Log(Strings.Get(0x60b7) + exception.Message);
            }
            finally
            {
                Cursor.Current = current;
            }
            return result;
        }

        /// <summary>
        /// Clears the list, then keeps the text from the start marker (inclusive) up to the first
        /// end marker after it. Splitting on CR and LF separately also produces empty strings
        /// between CRLF pairs, and every piece, including the marker line, is passed to AddEntry.
        /// If either marker is missing the list stays empty and false is returned.
        /// </summary>
        private bool ParseEntries(string response, List<PageEntry2> entries)
        {
            entries.Clear();
            int index = response.IndexOf(Strings.Get(0x63a2));
            if (index >= 0)
            {
                response = response.Substring(index);
                index = response.IndexOf(Strings.Get(0x63c7));
                if (index >= 0)
                {
                    response = response.Substring(0, index);
                    string[] lines = response.Split(new char[] { '\r', '\n' });
                    for (int i = 0; i < lines.Length; i++)
                    {
                        ConnectionState.AddEntry(entries, lines[i]);
                    }
                }
            }
            return (entries.Count > 0);
        }

        public bool Login(string loginId, string statusText, bool startListening, int timeout)
        {
            bool result = false;
            // The id and status are stored so Reconnect can repeat the same login.
            this.loginId = loginId;
            this.statusText = statusText;
            this.Disconnect();
            if (this.Connect())
            {
                string s = this.BuildLoginRequest();
                byte[] bytes = Encoding.ASCII.GetBytes(s);
                try
                {
                    this.Log(Strings.Get(0x63e4));
                    this.Log(this.MaskCredentials(s));
                    this.socket.Send(bytes);
                    Thread.Sleep(100);
                    byte[] buffer = new byte[0x200];
                    // A single receive of up to 512 bytes is taken as the whole reply.
                    if (this.socket.Receive(buffer) > 0)
                    {
                        // The full buffer is decoded, so unused bytes appear as NUL characters
                        // after the reply; the prefix check at index 0 is not affected.
                        s = Encoding.ASCII.GetString(buffer, 0, buffer.Length);
                        this.Log(Strings.Get(0x6423) + s);
                        if (s.IndexOf(Strings.Get(0x6446)) == 0)
                        {
                            this.Log(Strings.Get(0x645b));
                            this.tickCount = 0;
                            if (startListening)
                            {
                                // The receive thread is started only on request; Reconnect passes
                                // false so no second loop is created.
                                this.receiveThread = new Thread(new ThreadStart(this.ReceiveLoop));
                                this.receiveThread.Start();
                            }
                            this.failCount = 0;
                            result = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    this.Log(Strings.Get(0x647a) + exception.Message);
                }
            }
            return result;
        }

        public void Stop()
        {
            this.Disconnect();
        }

        /// <summary>
        /// Runs on its own thread and resets the stop, polling and failure state before looping
        /// until stopRequested is set.
        /// </summary>
        private void ReceiveLoop()
        {
            this.polling = false;
            this.stopRequested = false;
            this.listening = true;
            this.failCount = 0;
            try
            {
                this.Log(Strings.Get(0x64bd));
                while (!this.stopRequested)
                {
                    // Poll also returns false when data arrives but no DataReceived handler is
                    // attached, so that case counts as a failure.
                    if (this.Poll())
                    {
                        this.failCount = 0;
                    }
                    else
                    {
                        this.Log(Strings.Get(0x64ee) + this.failCount.ToString());
                        this.failCount++;
                        // With 500 ms sleeps, 30 failures mean at least about 15 s without
                        // delivered data before a reconnect.
                        if (this.failCount >= 30)
                        {
                            if (this.Reconnect())
                            {
                                this.failCount = 0;
                                // Login inside Reconnect runs Disconnect, which sets
                                // stopRequested, so it is cleared here to keep the loop running.
                                this.stopRequested = false;
                            }
                            else
                            {
                                this.Log(Strings.Get(0x650b));
                                this.stopRequested = true;
                            }
                        }
                    }
                    this.tickCount++;
                    // Ticks 1 to 20 raise the flag on the 20th, and the status goes out on the
                    // next Poll, at the start of iteration 21.
                    if (this.tickCount == 20)
                    {
                        this.sendStatus = true;
                        this.tickCount = 0;
                    }
                    Thread.Sleep(500);
                }
                this.Log(Strings.Get(0x653a));
            }
            catch (Exception exception)
            {
                // Any exception ends the loop with the stop flag set; the finally clears listening
                // in every case.
                this.stopRequested = true;
                this.Log(Strings.Get(0x6569) + exception.Message);
            }
            finally
            {
                this.listening = false;
            }
        }

        /// <summary>
        /// Delivers buffered data and, when flagged, sends the status. It returns true only when
        /// bytes were passed to DataReceived, or when another Poll was already running.
        /// </summary>
        private bool Poll()
        {
            bool result = true;
            if (!this.polling)
            {
                result = false;
                this.polling = true;
                bool nothingAvailable = false;
                try
                {
                    if (this.socket != null)
                    {
                        int available = this.socket.Available;
                        this.Log(Strings.Get(0x658c) + available.ToString());
                        if (available <= 0)
                        {
                            nothingAvailable = true;
                        }
                        if (!nothingAvailable)
                        {
                            this.Log(Strings.Get(0x65ad));
                            // The buffer is sized to the bytes available at this moment, so one
                            // Receive takes everything buffered then.
                            byte[] buffer = new byte[available];
                            int received = this.socket.Receive(buffer);
                            this.Log(Strings.Get(0x65da));
                            if ((received > 0) && (this.DataReceived != null))
                            {
                                // Copies exactly the received bytes so the handler gets an array
                                // of the real length.
                                byte[] data = new byte[received];
                                Array.Copy(buffer, 0, data, 0, received);
                                this.Log(Strings.Get(0x6607));
                                this.DataReceived(data);
                                this.Log(Strings.Get(0x6634) + received.ToString());
                                result = true;
                            }
                        }
                        // The status is handled on every flagged call, whether or not data
                        // arrived; an empty status sends nothing, but the flag is still cleared.
                        if (this.sendStatus)
                        {
                            if (this.StatusRequested != null)
                            {
                                this.statusText = this.StatusRequested();
                            }
                            if (this.statusText.Length > 0)
                            {
                                // The separator is appended to the stored statusText itself before
                                // it is encoded and sent.
                                this.statusText = this.statusText + DisplayMetrics.Separator;
                                this.Log(Strings.Get(0x666f) + this.statusText);
                                byte[] bytes = Encoding.ASCII.GetBytes(this.statusText);
                                this.socket.Send(bytes);
                            }
                            this.sendStatus = false;
                        }
                    }
                }
                catch (Exception exception)
                {
                    this.Log(Strings.Get(0x668c) + exception.Message);
                }
                finally
                {
                    this.polling = false;
                }
            }
            return result;
        }

        /// <summary>
        /// ASCII encoding turns any character outside 0 to 127 into '?' before the Base64
        /// conversion.
        /// </summary>
        private string ToBase64(string text)
        {
            Encoding ascii = Encoding.ASCII;
            byte[] bytes = ascii.GetBytes(text);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Recomputes the same token as the request builders, under the same both-non-empty
        /// condition, and replaces each occurrence with three asterisks.
        /// </summary>
        private string MaskCredentials(string text)
        {
            if (!string.IsNullOrEmpty(this.user) && !string.IsNullOrEmpty(this.password))
            {
                string credentials = this.ToBase64(this.user + Strings.Get(0x461f) + this.password);
                return text.Replace(credentials, "***");
            }
            return text;
        }

        /// <summary>
        /// Builds, in order, the opening line with the login id, the shared header string, the
        /// credential line when both values exist, the closing strings and then the status text
        /// line when it is non-empty.
        /// </summary>
        private string BuildLoginRequest()
        {
            string str = Strings.Get(0x66b7) + this.loginId + Strings.Get(0x66c2);
            str = str + Strings.Get(0x624f);
            if (this.user.Length > 0)
            {
                if (this.password.Length > 0)
                {
                    string credentials = this.ToBase64(this.user + Strings.Get(0x461f) + this.password);
                    str = (str + Strings.Get(0x6282)) + credentials + Strings.Get(0x62ad);
                }
            }
            str = str + Strings.Get(0x62b2);
            str = str + Strings.Get(0x62ad);
            if (this.statusText.Length > 0)
            {
                str = (str + this.statusText) + Strings.Get(0x62ad);
            }
            return str;
        }

        /// <summary>
        /// The file name joins a prefix, the current hour, minute and second without padding
        /// (9:05:07 gives 9, 5, 7) and a suffix. If the writer cannot be created, logging stays
        /// off, but the timer is still started.
        /// </summary>
        private void InitLog()
        {
            if (this.IsLoggingEnabled())
            {
                this.logWriter = null;
                try
                {
                    string[] parts = new string[5];
                    parts[0] = Strings.Get(0x66d9);
                    parts[1] = DateTime.Now.Hour.ToString();
                    parts[2] = DateTime.Now.Minute.ToString();
                    parts[3] = DateTime.Now.Second.ToString();
                    parts[4] = Strings.Get(0x4613);
                    this.logWriter = new StreamWriter(string.Concat(parts), false);
                }
                catch
                {
                    this.logWriter = null;
                }
                this.timer = new SessionTracker();
                this.timer.Start();
            }
        }

        /// <summary>
        /// Replaces each character below space with its numeric code between two marker strings (a
        /// carriage return becomes 13), prefixes the line with the elapsed time and flushes it at
        /// once.
        /// </summary>
        public void Log(string message)
        {
            if (this.logWriter != null)
            {
                if (!this.disposed)
                {
                    string str = "";
                    for (int i = 0; i < message.Length; i++)
                    {
                        if (message[i] < ' ')
                        {
                            int code = message[i];
                            str = str + Strings.Get(0x5c3d) + code.ToString() + Strings.Get(0x5c40);
                        }
                        else
                        {
                            str = str + message[i];
                        }
                    }
                    this.logWriter.WriteLine(this.timer.GetElapsed().ToString() + Strings.Get(0x19f2) + str);
                    this.logWriter.Flush();
                }
            }
        }

        /// <summary>
        /// Reads a value from a key under HKEY_LOCAL_MACHINE. If that key is missing, it opens a
        /// parent key for writing and creates a subkey, and any exception there reaches the
        /// constructor. Only one exact string value turns logging on; anything else falls back to
        /// AllowByDefault.
        /// </summary>
        private bool IsLoggingEnabled()
        {
            bool enabled = false;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Strings.Get(0x5c43), false);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(Strings.Get(0x5c5e), true);
                key = key.CreateSubKey(Strings.Get(0x5c6f));
            }
            string value = (string) key.GetValue(Strings.Get(0x5c78));
            if ((value != null) && (value == Strings.Get(0x39)))
            {
                enabled = true;
            }
            else
            {
                enabled = AllowByDefault;
            }
            key.Close();
            key.Flush();
            return enabled;
        }
    }
}
