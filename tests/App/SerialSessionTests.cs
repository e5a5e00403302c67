using System;
using System.IO;
using System.IO.Ports;
using global::App;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The receiver sessions over a socat pseudo-terminal pair, with a peer that answers each
    /// command line. The commands are hidden strings, so they go out as their tokens.
    /// </summary>
    public class SerialSessionTests : FolderTest
    {
        private readonly string startFolder = Environment.CurrentDirectory;

        public SerialSessionTests()
            : base("Receiver")
        {
        }

        public override void Dispose()
        {
            Environment.CurrentDirectory = startFolder;
            base.Dispose();
        }

        private static ConnectionSettings2 Settings(string port, ConnectionState3 state)
        {
            ConnectionSettings2 settings = new ConnectionSettings2();
            settings.Port.PortName = port;
            settings.Port.BaudRate = 38400;
            settings.Port.Timeout = 500;
            settings.Index = 4;
            settings.Connection.State = state;
            return settings;
        }

        [Fact]
        public void SerialSessionSendsSetupSamplesAndStopInOrder()
        {
            using (SerialPeer receiver = new SerialPeer(folder, "receiver"))
            using (SerialPeer output = new SerialPeer(folder, "output"))
            {
                // The output port's name is a hidden string: its token names a link in the
                // working folder, so the program opens it as a relative path.
                Environment.CurrentDirectory = folder;
                CreateLink(output.ProgramEnd, Path.Combine(folder, Strings.Get(26398)));
                receiver.Answer = line => line.StartsWith(Strings.Get(35066)) ? "A,B,C," + Strings.Get(23473) : Strings.Get(100410);

                SerialSession session = new SerialSession(Settings(receiver.ProgramEnd, ConnectionState3.Second));
                session.Open(false, false);
                Assert.True(session.IsOpen);
                session.Poll();
                session.WriteSample(EnabledSetting.Enabled, "P1", 1.5, 2.25, 3, "n");
                session.WriteSample(EnabledSetting.Disabled, "P2", 10, 20, 30, "");
                session.Shutdown();

                string label = Strings.Get(5437) + "4";
                Assert.Equal(new[]
                {
                    Strings.Get(35066) + label + Strings.Get(32705),
                    Strings.Get(34854) + label + Strings.Get(34918),
                    Strings.Get(34890) + label + Strings.Get(34935),
                    Strings.Get(34981) + label + Strings.Get(35022),
                    Strings.Get(34981) + label + Strings.Get(35033),
                }, receiver.WaitFor(5));
                Assert.Equal(new[] { label + ",1,1,P1,1.500,2.250,3.000,n", label + ",2,0,P2,10.000,20.000,30.000," }, output.WaitFor(2));
                // The fourth field of the configuration answer is the "off" mark.
                Assert.False(session.IsReady());
                Assert.False(session.IsOpen);
            }
        }

        [Fact]
        public void NoStateSendsNoSetupAndAClosedPortRefusesToOpen()
        {
            using (SerialPeer receiver = new SerialPeer(folder, "receiver"))
            {
                receiver.Answer = line => "1,2,3,4";
                SerialSession session = new SerialSession(Settings(receiver.ProgramEnd, ConnectionState3.None));
                byte index = 0;
                Assert.False(SessionBase.TryGetIndex(ref index));
                session.Open(false, false);
                Assert.True(SessionBase.TryGetIndex(ref index));
                Assert.Equal(4, index);
                session.Poll();
                session.WriteSample(EnabledSetting.Enabled, "P1", 0, 0, 0, "");
                session.Shutdown();
                Assert.Single(receiver.WaitFor(1));
                Assert.True(session.IsEnabled());
            }
            SerialSession missing = new SerialSession(Settings(Path.Combine(folder, "none"), ConnectionState3.First));
            var box = Logger.Box;
            string shown = null;
            Logger.Box = (text, caption, buttons, icon) => { shown = text; return System.Windows.Forms.DialogResult.OK; };
            try
            {
                missing.Open(false, true);
                Assert.Null(shown);
                missing.Open(false, false);
            }
            finally
            {
                Logger.Box = box;
            }
            Assert.False(missing.IsOpen);
            Assert.Equal(Strings.Get(100301) + Path.Combine(folder, "none"), shown);
        }

        [Fact]
        public void ModemCommandEndsAtOkAndUnansweredCommandTimesOut()
        {
            using (SerialPeer modem = new SerialPeer(folder, "modem"))
            {
                modem.Answer = line => line == "AT+CGSN" ? "\r\n356938035643809\r\n\r\n" + Strings.Get(100410) : line == "AT+X" ? Strings.Get(100411) : null;
                PortConnection port = new PortConnection();
                Assert.True(port.Open(modem.ProgramEnd, 19200, 8, 0, 1, "", "", "", Handshake.None, 300, null));
                string response;
                Assert.True(port.SendCommand("AT+CGSN\r\n", out response));
                Assert.Equal("356938035643809", response.Trim());
                Assert.False(port.SendCommand("AT+X\r\n", out response));
                Assert.False(port.SendCommand("AT+Y\r\n", out response));
                port.Release(true);
                Assert.False(port.Write("AT\r\n"));
            }
        }

        private static void CreateLink(string target, string link)
        {
            using (System.Diagnostics.Process ln = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ln", "-s \"" + target + "\" \"" + link + "\"") { UseShellExecute = false }))
            {
                ln.WaitForExit();
            }
        }
    }
}
