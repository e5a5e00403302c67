using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Tests.App
{
    /// <summary>
    /// A pseudo-terminal pair made by socat (Ends[0] for the program, Ends[1] for the peer) and a
    /// small device on the peer's end: it keeps every line it receives and answers each with
    /// Answer(line), when that gives one.
    /// </summary>
    internal sealed class SerialPeer : IDisposable
    {
        private readonly Process socat;
        private readonly FileStream port;
        private readonly Thread reader;
        private readonly StringBuilder pending = new StringBuilder();
        private volatile bool stopping;

        public readonly List<string> Lines = new List<string>();
        public Func<string, string> Answer = line => null;
        public readonly string ProgramEnd;
        /// <summary>Every byte received, whether it ends in a line or not.</summary>
        public readonly MemoryStream Received = new MemoryStream();

        public SerialPeer(string folder, string name)
        {
            ProgramEnd = Path.Combine(folder, name + "-a");
            string peerEnd = Path.Combine(folder, name + "-b");
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + ProgramEnd + " pty,raw,echo=0,link=" + peerEnd) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            for (int i = 0; i < 400 && !(File.Exists(ProgramEnd) && File.Exists(peerEnd)); i++)
            {
                Thread.Sleep(50);
            }
            // Mono cannot open a pseudo-terminal as a SerialPort (it has no modem lines): the peer
            // reads and writes it as a file.
            port = new FileStream(peerEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            reader = new Thread(Read) { IsBackground = true };
            reader.Start();
        }

        /// <summary>The lines received so far, waiting up to twenty seconds until there are count.</summary>
        public string[] WaitFor(int count)
        {
            for (int i = 0; i < 400; i++)
            {
                lock (Lines)
                {
                    if (Lines.Count >= count)
                    {
                        break;
                    }
                }
                Thread.Sleep(50);
            }
            lock (Lines)
            {
                return Lines.ToArray();
            }
        }

        private void Read()
        {
            byte[] buffer = new byte[256];
            while (!stopping)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (Exception)
                {
                    return;
                }
                if (count <= 0)
                {
                    return;
                }
                lock (Received)
                {
                    Received.Write(buffer, 0, count);
                }
                pending.Append(Encoding.ASCII.GetString(buffer, 0, count));
                int end;
                while ((end = pending.ToString().IndexOf("\r\n", StringComparison.Ordinal)) >= 0)
                {
                    string line = pending.ToString(0, end);
                    pending.Remove(0, end + 2);
                    lock (Lines)
                    {
                        Lines.Add(line);
                    }
                    string reply = Answer(line);
                    if (reply != null)
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(reply + "\r\n");
                        port.Write(bytes, 0, bytes.Length);
                        port.Flush();
                    }
                }
            }
        }

        /// <summary>Sends data unasked, as a device that reports on its own does.</summary>
        public void Send(byte[] data)
        {
            port.Write(data, 0, data.Length);
            port.Flush();
        }

        /// <summary>The bytes received so far, waiting up to twenty seconds until there are count.</summary>
        public byte[] WaitForBytes(int count)
        {
            for (int i = 0; i < 400 && Received.Length < count; i++)
            {
                Thread.Sleep(50);
            }
            lock (Received)
            {
                return Received.ToArray();
            }
        }

        public void Dispose()
        {
            stopping = true;
            if (!socat.HasExited)
            {
                socat.Kill();
            }
            socat.WaitForExit(2000);
            reader.Join(1000);
            port.Dispose();
            socat.Dispose();
        }
    }
}
