using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using App.Resources;

namespace App
{
    /// <summary>Tells whether the bytes received so far (data, length) hold a whole answer.</summary>
    public delegate bool ReceiveFilter(byte[] data, int length);

    /// <summary>
    /// A serial link to a device (receiver, modem, instrument) over System.IO.Ports. A reader
    /// thread takes what the device sends: while SendCommand waits, the bytes go to its answer
    /// until ResponseFilter finds it whole (with no filter, until a line OK or ERROR, as modems
    /// answer); at other times they go to DataReceived.
    /// </summary>
    public sealed class PortConnection
    {
        private readonly object sync = new object();
        private SerialPort port;
        // A pseudo-terminal, opened as a plain file (see Open).
        private FileStream terminal;
        private Thread reader;
        private ISynchronizeInvoke owner;
        private MemoryStream answer;
        private int timeout = 1000;

        public PortConnection()
        {
            Encoding = Encoding.ASCII;
        }

        /// <summary>How text is turned into bytes and back.</summary>
        public Encoding Encoding { get; set; }

        /// <summary>Decides when an answer to SendCommand is whole.</summary>
        public event ReceiveFilter ResponseFilter;

        /// <summary>Bytes the device sends while no command waits for an answer.</summary>
        public event DataReceivedHandler DataReceived;

        public bool IsOpen { get { SerialPort p = port; return (p != null && p.IsOpen) || terminal != null; } }

        /// <summary>
        /// Opens portName with its line settings (0 keeps the port's own baud rate and data bits;
        /// parity as System.IO.Ports.Parity's number; stop bits 1 or 2). address, service and pin
        /// name a Bluetooth device, which a serial port does not use. timeout is how long a command
        /// waits for its answer, in milliseconds (0: one second); owner, a control, receives
        /// DataReceived on its thread. False when the port cannot be opened.
        /// </summary>
        public bool Open(string portName, int baudRate, int dataBits, int parity, int stopBits, string address, string service, string pin, Handshake handshake, int timeout, object owner)
        {
            Close();
            SerialPort p = new SerialPort();
            try
            {
                p.PortName = portName;
                if (baudRate > 0)
                {
                    p.BaudRate = baudRate;
                }
                if (dataBits > 0)
                {
                    p.DataBits = dataBits;
                }
                p.Parity = (Parity)parity;
                p.StopBits = stopBits == 2 ? StopBits.Two : StopBits.One;
                p.Handshake = handshake;
                p.ReadTimeout = 100;
                p.WriteTimeout = timeout > 0 ? timeout : 1000;
                p.Open();
                this.port = p;
            }
            catch (IOException)
            {
                // Mono sets the modem lines when it opens a port, which a pseudo-terminal (a
                // link such as socat makes) does not have; its line settings are made by then,
                // so the terminal is read and written as a file.
                try
                {
                    this.terminal = new FileStream(portName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            this.timeout = timeout > 0 ? timeout : 1000;
            this.owner = owner as ISynchronizeInvoke;
            this.reader = new Thread(ReadLoop);
            this.reader.IsBackground = true;
            this.reader.Start(this.port != null ? (object)this.port : this.terminal);
            return true;
        }

        /// <summary>
        /// Sends command and waits for its answer (text received up to the end that ResponseFilter
        /// finds, or without a filter up to the OK word, which is left out). True when a whole answer came
        /// (with no filter: when it ended in OK); false on the ERROR word, a time-out or a closed port.
        /// </summary>
        public bool SendCommand(string command, out string response)
        {
            response = "";
            MemoryStream collected = new MemoryStream();
            lock (this.sync)
            {
                this.answer = collected;
            }
            bool whole = false;
            bool ok = false;
            try
            {
                if (!Write(command))
                {
                    return false;
                }
                DateTime end = DateTime.Now.AddMilliseconds(this.timeout);
                lock (this.sync)
                {
                    while (true)
                    {
                        response = Encoding.GetString(collected.GetBuffer(), 0, (int)collected.Length);
                        whole = IsWhole(collected, response, out ok);
                        if (whole || DateTime.Now >= end || !IsOpen)
                        {
                            break;
                        }
                        Monitor.Wait(this.sync, 50);
                    }
                }
            }
            finally
            {
                lock (this.sync)
                {
                    this.answer = null;
                }
            }
            if (whole && ResponseFilter == null)
            {
                string trimmed = response.TrimEnd();
                response = ok ? trimmed.Substring(0, trimmed.Length - Strings.Get(100410).Length) : trimmed;
            }
            return whole && ok;
        }

        private bool IsWhole(MemoryStream collected, string text, out bool ok)
        {
            ReceiveFilter filter = ResponseFilter;
            if (filter != null)
            {
                ok = collected.Length > 0 && filter(collected.ToArray(), (int)collected.Length);
                return ok;
            }
            string trimmed = text.TrimEnd();
            string okWord = Strings.Get(100410), errorWord = Strings.Get(100411);
            ok = trimmed == okWord || trimmed.EndsWith("\n" + okWord);
            return ok || trimmed == errorWord || trimmed.EndsWith("\n" + errorWord);
        }

        /// <summary>Sends text; false when the port is closed or the write fails.</summary>
        public bool Write(string text)
        {
            return Send(Encoding.GetBytes(text));
        }

        /// <summary>Sends bytes; false when the port is closed or the write fails.</summary>
        public bool Send(byte[] data)
        {
            SerialPort p = port;
            FileStream file = terminal;
            try
            {
                if (p != null && p.IsOpen)
                {
                    p.Write(data, 0, data.Length);
                    return true;
                }
                if (file != null)
                {
                    file.Write(data, 0, data.Length);
                    file.Flush();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The text of the first length bytes of data.</summary>
        public string GetText(byte[] data, int length)
        {
            return Encoding.GetString(data, 0, length);
        }

        private void ReadLoop(object state)
        {
            SerialPort p = state as SerialPort;
            Stream file = state as Stream;
            byte[] buffer = new byte[1024];
            while (p != null ? p.IsOpen : file == terminal)
            {
                int count;
                try
                {
                    count = p != null ? p.Read(buffer, 0, buffer.Length) : file.Read(buffer, 0, buffer.Length);
                    if (p == null && (count <= 0 || file != terminal))
                    {
                        break;
                    }
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    break;
                }
                if (count <= 0)
                {
                    continue;
                }
                lock (this.sync)
                {
                    if (this.answer != null)
                    {
                        this.answer.Write(buffer, 0, count);
                        Monitor.PulseAll(this.sync);
                        continue;
                    }
                }
                RaiseDataReceived(buffer, count);
            }
        }

        private void RaiseDataReceived(byte[] buffer, int count)
        {
            DataReceivedHandler handler = DataReceived;
            if (handler == null)
            {
                return;
            }
            byte[] data = new byte[count];
            Array.Copy(buffer, data, count);
            if (this.owner != null && this.owner.InvokeRequired)
            {
                try
                {
                    this.owner.BeginInvoke(handler, new object[] { data, count });
                }
                catch (InvalidOperationException)
                {
                    // The owner's window is gone (its screen has closed): nobody is left to hear the data.
                }
            }
            else
            {
                handler(data, count);
            }
        }

        /// <summary>Closes the port; a later Open opens it again.</summary>
        public void Close()
        {
            // A terminal's reader waits in its read until a byte comes or the other end closes;
            // it then sees the terminal closed and ends without passing the byte on.
            FileStream file = terminal;
            terminal = null;
            if (file != null)
            {
                file.Dispose();
                reader = null;
            }
            SerialPort p = port;
            if (p != null)
            {
                try
                {
                    p.Close();
                }
                catch (Exception)
                {
                }
            }
            Thread t = reader;
            if (t != null && t != Thread.CurrentThread)
            {
                t.Join(1000);
            }
            reader = null;
        }

        /// <summary>Closes the port and lets it go (disposing: its resources too).</summary>
        public void Release(bool disposing)
        {
            Close();
            if (port != null && disposing)
            {
                port.Dispose();
            }
            port = null;
        }
    }
}
