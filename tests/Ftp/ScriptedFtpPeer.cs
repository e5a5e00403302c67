using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Ftp
{
    /// <summary>
    /// Test helper: a scripted FTP peer on 127.0.0.1. It sends the banner, then one scripted reply
    /// for each command that arrives, whatever the command says (the client's command words are
    /// string-table tokens). "{pasv}" in a reply becomes the address of its data listener. After a
    /// reply holding "{send}" it sends Payload over the data connection, after "{receive}" it
    /// stores what arrives in Received; either way it then sends "226 Transfer complete.". A reply
    /// holding "{late}" is sent 1.5 s after its command.
    /// </summary>
    sealed class ScriptedFtpPeer : IDisposable
    {
        readonly TcpListener control = new TcpListener(IPAddress.Loopback, 0);
        readonly TcpListener data = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Commands = new List<string>();
        public string Payload = "";
        public string Received;

        public ScriptedFtpPeer(string banner, params string[] replies)
        {
            this.control.Start();
            this.data.Start();
            new Thread(() => Serve(banner, replies)) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)this.control.LocalEndpoint).Port;

        void Serve(string banner, string[] replies)
        {
            try
            {
                using (Socket client = this.control.AcceptSocket())
                {
                    client.Send(Encoding.ASCII.GetBytes(banner));
                    var buffer = new byte[4096];
                    foreach (string reply in replies)
                    {
                        int count = client.Receive(buffer);
                        if (count == 0)
                            return;
                        lock (this.Commands)
                            this.Commands.Add(Encoding.ASCII.GetString(buffer, 0, count));
                        int port = ((IPEndPoint)this.data.LocalEndpoint).Port;
                        string text = reply.Replace("{pasv}", "127,0,0,1," + (port >> 8) + "," + (port & 255));
                        if (reply.Contains("{late}"))
                            Thread.Sleep(1500);
                        client.Send(Encoding.ASCII.GetBytes(text.Replace("{send}", "").Replace("{receive}", "").Replace("{late}", "")));
                        if (reply.Contains("{send}") || reply.Contains("{receive}"))
                        {
                            using (Socket transfer = this.data.AcceptSocket())
                            {
                                if (reply.Contains("{send}"))
                                    transfer.Send(Encoding.ASCII.GetBytes(this.Payload));
                                else
                                    this.Received = new StreamReader(new NetworkStream(transfer)).ReadToEnd();
                            }
                            client.Send(Encoding.ASCII.GetBytes("226 Transfer complete.\r\n"));
                        }
                    }
                    client.Receive(buffer);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            this.control.Stop();
            this.data.Stop();
        }
    }
}
