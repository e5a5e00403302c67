using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App;
using Microsoft.Win32;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// ServerConnection against a caster peer on 127.0.0.1 that the test starts. The protocol's
    /// words are hidden strings, so the peer answers with the string table's tokens: the reply a
    /// login must begin with is Strings.Get(0x6446).
    /// </summary>
    public class ServerConnectionTests : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<Socket> accepted = new List<Socket>();
        private readonly bool createdSettingsKey;
        private string request = "";

        public ServerConnectionTests()
        {
            // The log switch is read from the machine's settings key; on the device its parent
            // key is always there, so it is made here when missing.
            string parent = Strings.Get(0x5c5e);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(parent))
                createdSettingsKey = key == null;
            if (createdSettingsKey)
                Registry.LocalMachine.CreateSubKey(parent).Close();
            listener.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            foreach (Socket socket in accepted)
                socket.Close();
            if (createdSettingsKey)
                Registry.LocalMachine.DeleteSubKeyTree(Strings.Get(0x5c5e));
        }

        private string Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port.ToString(); } }

        /// <summary>Accepts one client, takes its request, answers reply and then sends each of
        /// the later packets.</summary>
        private Thread Serve(string reply, params byte[][] packets)
        {
            Thread peer = new Thread(delegate ()
            {
                Socket client = listener.AcceptSocket();
                accepted.Add(client);
                byte[] buffer = new byte[2048];
                int length = client.Receive(buffer);
                request = Encoding.ASCII.GetString(buffer, 0, length);
                client.Send(Encoding.ASCII.GetBytes(reply));
                foreach (byte[] packet in packets)
                {
                    Thread.Sleep(700);
                    client.Send(packet);
                }
            });
            peer.IsBackground = true;
            peer.Start();
            return peer;
        }

        [Fact]
        public void LogsInAndPassesOnWhatTheCasterSends()
        {
            byte[] first = { 0xD3, 0x00, 0x13, 0x3E, 0xD0 }, second = { 0xD3, 0x00, 0x02, 0x44, 0x10, 0x7F };
            Thread peer = Serve(Strings.Get(0x6446) + "\r\n", first, second);
            List<byte> received = new List<byte>();
            using (ServerConnection connection = new ServerConnection())
            {
                connection.Configure("127.0.0.1", Port, "surveyor", "secret");
                connection.DataReceived += delegate (byte[] data) { lock (received) received.AddRange(data); };

                Assert.True(connection.Login("MOUNT1", "", true, 100));
                Assert.True(connection.IsConnected);
                for (int wait = 0; wait < 100 && received.Count < first.Length + second.Length; wait++)
                    Thread.Sleep(100);
                connection.Stop();
            }
            peer.Join(1000);
            Assert.Equal(new List<byte>(first) { 0xD3, 0x00, 0x02, 0x44, 0x10, 0x7F }, received);
            Assert.Contains("MOUNT1", request);
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("surveyor" + Strings.Get(0x461f) + "secret")), request);
        }

        [Fact]
        public void ARefusedLoginAndAnUnreachableCasterAreReportedAsFailed()
        {
            Thread peer = Serve("[401]\r\n");
            using (ServerConnection connection = new ServerConnection())
            {
                connection.Configure("127.0.0.1", Port, "surveyor", "wrong");
                Assert.False(connection.Login("MOUNT1", "", true, 100));
                Assert.False(connection.IsRunning);
                peer.Join(1000);

                listener.Stop();
                Assert.False(connection.Login("MOUNT1", "", true, 100));
                Assert.False(connection.IsConnected);
            }
        }
    }
}
