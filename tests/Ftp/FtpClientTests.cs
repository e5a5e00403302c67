using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using global::Ftp;
using Xunit;

namespace Tests.Ftp
{
    public class FtpClientTests
    {
        // Settings for the loopback server: host, port (a free one unless set) and the Python that has pyftpdlib.
        static readonly string Host = Environment.GetEnvironmentVariable("FTP_TEST_HOST") ?? "127.0.0.1";
        static readonly string Python = Environment.GetEnvironmentVariable("FTP_TEST_PYTHON") ?? (File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3");

        static int FreePort()
        {
            string setting = Environment.GetEnvironmentVariable("FTP_TEST_PORT");
            if (setting != null)
                return int.Parse(setting);
            var listener = new TcpListener(IPAddress.Parse(Host), 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static FtpClient LoggedIn(ScriptedFtpPeer peer, List<string> replies)
        {
            var client = new FtpClient("127.0.0.1", peer.Port);
            client.ReplyReceived += (sender, reply) => replies.Add(reply.Code + " " + reply.Message.TrimEnd());
            return client;
        }

        [Fact]
        public void LoopbackServerGreetsAndTheTokenCommandsEndTheLogin()
        {
            string root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            int port = FreePort();
            var server = Process.Start(new ProcessStartInfo(Python, $"-m pyftpdlib -i {Host} -p {port} -d {root}") { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                for (int i = 0; i < 300; i++)
                {
                    try { new TcpClient(Host, port).Close(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                var replies = new List<string>();
                var commands = new List<string>();
                var client = new FtpClient(Host, port);
                client.ReplyReceived += (sender, reply) => replies.Add(reply.Code + " " + reply.Message.TrimEnd());
                client.CommandSent += (sender, command) => commands.Add(command);
                // The user command goes out as "[1]user" with the token "[365]" for its line end, so the
                // server never sees a whole line, no reply comes and the client gives up.
                Assert.False(client.Login("user", "secret"));
                Assert.False(client.IsConnected);
                Assert.Single(replies);
                Assert.StartsWith("220 pyftpdlib", replies[0]);
                Assert.Equal(new[] { Strings.Get(1) + "user" }, commands);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void LoginTakesTheFirstLineOfEachReplyAndListsTheLsLayout()
        {
            using (var peer = new ScriptedFtpPeer("220-Welcome\r\n220-to the test\r\n220 ready\r\n",
                "331 Password required\r\n", "{late}230 Logged in\r\n", "215 " + Strings.Get(32) + " system\r\n",
                "227 Entering Passive Mode ({pasv})\r\n", "150 Here it comes{send}\r\n"))
            {
                // The login's reply comes after the client's first look at 750 ms; it is waited for.
                // The client strips a hidden separator before splitting lines on '\r'; lines here end in '\r' alone.
                peer.Payload = "drwxr-xr-x   1 owner    group           0 Jan 10  2023 photos\r"
                             + "-rw-r--r--   1 owner    group        1024 Mar 05 14:30 notes.txt\r"
                             + "-rw-r--r--   1 owner    group        2048 Dec 24  2022 plan.dxf\r";
                var replies = new List<string>();
                var client = LoggedIn(peer, replies);
                bool connected = false;
                client.Connected += sender => connected = true;
                Assert.True(client.Login("surveyor", "pw"));
                Assert.True(connected);
                Assert.Equal(ListingFormat.Dos, client.DirectoryFormat);
                Assert.Equal(new[] { "220 Welcome", "331 Password required", "230 Logged in", "215 " + Strings.Get(32) + " system" }, replies);
                Assert.Equal(Strings.Get(1) + "surveyor" + Strings.Get(365), peer.Commands[0]);

                FtpListing all = client.ParseListing(ListingFilter.All, "");
                Assert.Equal(3, all.Count);
                Assert.Equal("photos", all[0].Name);
                Assert.Equal(ItemKind.Directory, all[0].Kind);
                Assert.Equal(new DateTime(2023, 1, 10), all[0].Date);
                Assert.Equal("notes.txt", all[1].Name);
                Assert.Equal(1024, all[1].Size);
                Assert.Equal(new DateTime(DateTime.Now.Year, 3, 5, 14, 30, 0), all[1].Date);
                Assert.Equal(ItemKind.File, all[2].Kind);
            }
        }

        [Fact]
        public void DownloadAndUploadGoThroughPassiveDataConnections()
        {
            using (var peer = new ScriptedFtpPeer("220 ready\r\n", "230 Logged in\r\n", "215 other\r\n",
                "227 Entering Passive Mode ({pasv})\r\n", "150 Sending{send}\r\n",
                "227 Entering Passive Mode ({pasv})\r\n", "150 Ready to receive{receive}\r\n"))
            {
                peer.Payload = "P1,1000.000,2000.000,101.250\n";
                string folder = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    var client = LoggedIn(peer, new List<string>());
                    Assert.True(client.Login("surveyor", "pw"));
                    Assert.Equal(ListingFormat.Auto, client.DirectoryFormat);
                    string local = Path.Combine(folder, "points.csv");
                    Assert.True(client.Download("/data/points.csv", local, true));
                    Assert.Equal(peer.Payload, File.ReadAllText(local));
                    File.WriteAllText(local, "P2,1.0,2.0,3.0\n");
                    Assert.True(client.Upload(local, "/upload/points.csv"));
                    Assert.Equal("P2,1.0,2.0,3.0\n", peer.Received);
                    // Only the file-name part of the remote path is sent.
                    Assert.Equal(Strings.Get(157) + "points.csv" + Strings.Get(365), peer.Commands[peer.Commands.Count - 1]);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void ErrorRepliesEndTheLoginOrSurfaceAsExceptions()
        {
            using (var refused = new ScriptedFtpPeer("421 Too many users\r\n"))
            {
                var client = LoggedIn(refused, new List<string>());
                Assert.False(client.Login("surveyor", "pw"));
                Assert.Empty(refused.Commands);
            }
            using (var wrongPassword = new ScriptedFtpPeer("220 ready\r\n", "331 Password required\r\n", "530 Login incorrect\r\n"))
            {
                var client = LoggedIn(wrongPassword, new List<string>());
                Assert.False(client.Login("surveyor", "bad"));
                Assert.False(client.IsConnected);
                Assert.Equal(2, wrongPassword.Commands.Count);
            }
            using (var peer = new ScriptedFtpPeer("220 ready\r\n", "230 Logged in\r\n", "215 other\r\n",
                "550 No such directory\r\n", "550 No such directory\r\n", "227 Entering Passive Mode (127,0,0)\r\n"))
            {
                var client = LoggedIn(peer, new List<string>());
                Assert.True(client.Login("surveyor", "pw"));
                var error = Assert.Throws<FtpException>(() => client.ChangeDirectory("missing"));
                Assert.Equal("No such directory", error.Message.TrimEnd());
                client.ThrowExceptions = false;
                Assert.False(client.ChangeDirectory("missing"));
                // A passive reply without six numbers cannot give a data address.
                Assert.Throws<FtpException>(() => client.ReadListingText(true));
            }
        }
    }
}
