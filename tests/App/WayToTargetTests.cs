using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Thread = System.Threading.Thread;
using System.Windows.Forms;
using App;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Xunit;

namespace Tests.App
{
    /// <summary>The way to a target (CheckoutScreen), from the hub's computations page, over the
    /// receiver stand-in at 47.5 N 19 E and the drawing's points around it.</summary>
    public class WayToTargetTests : HubTest
    {
        private const double Latitude = 47.5, Longitude = 19.0;

        public WayToTargetTests()
            : base("A19-")
        {
            string settings = Path.Combine(this.folder, DataImporter.SettingsFileName);
            new ReceiverSetup { Latitude = Latitude, Longitude = Longitude, Height = 120, Spread = 0.01, Interval = 20 }.Save(settings);
        }

        private void SetProjection()
        {
            DataImporter importer = new DataImporter(this.folder);
            importer.Chat.IsProjectionSet = true;
            importer.Chat.CentralMeridian = Longitude;
            importer.Chat.FalseEasting = 500000d;
            importer.Chat.Save(importer.SettingsFile);
        }

        private static void Press(Form screen, int item)
        {
            ToolbarControl toolbar = DialogDriver.Field<ToolbarControl>(screen, "toolbar");
            toolbar.SelectedIndex = item;
            DialogDriver.Call(screen, "Toolbar_ItemEntered");
            toolbar.SelectedIndex = -1;
        }

        /// <summary>Opens the hub's row of the way to a target with points A (30 m east and 40 m
        /// north of the receiver) and B, runs steps on the screen and gives back where the
        /// receiver was placed.</summary>
        private Point2D RunRow(Action<Form> steps)
        {
            Point2D receiver = default(Point2D);
            HubDriver.RunRow(this.folder, 3, 92, hub =>
            {
                Measurement height;
                hub.Importer.Clock.TryConvert(Latitude * Math.PI / 180.0, Longitude * Math.PI / 180.0, 120, out receiver.X, out receiver.Y, out height);
                foreach (string name in new[] { "A", "B" })
                {
                    HubDriver.AddPoint(hub.Importer, name, name == "A" ? new Point2D(receiver.X + 30, receiver.Y + 40, 0, false) : new Point2D(receiver.X - 50, receiver.Y, 0, false));
                }
            }, (hub, screen) => steps(screen));
            return receiver;
        }

        [Fact]
        public void APointPickedFromTheListIsTheTargetAndThePositionIsAccepted()
        {
            this.SetProjection();
            double distance = 0;
            string[] details = null;
            DialogResult result = DialogResult.None;
            Point2D accepted = default(Point2D);
            EntryEventArgs stored = null;
            Point2D receiver = this.RunRow(screen =>
            {
                // The first toolbar item toggles the list of targets; a double tap picks one.
                Press(screen, 1);
                Assert.True(DialogDriver.Field<CatalogSource>(screen, "catalogView").Visible);
                DialogDriver.Field<CatalogSource>(screen, "catalogView").SelectedIndex = 0;
                DialogDriver.Call(screen, "OnCatalogDoubleClick");
                Assert.False(DialogDriver.Field<CatalogSource>(screen, "catalogView").Visible);
                Assert.Equal("A", DialogDriver.Field<CurveSeries>(screen, "curveSeries").Text);
                HubDriver.WaitUntil(() => DialogDriver.Field<bool>(screen, "isValid") && DialogDriver.Field<ColorScheme>(screen, "colorScheme").Text.Length > 0);
                distance = ((IValueEditor)DialogDriver.Field<ColorScheme>(screen, "colorScheme")).Value;
                DialogDriver.Field<Resco.Controls.CommonControls.TabControl>(screen, "tabControl").SelectedIndex = 1;
                details = DialogDriver.Field<DateCellSet>(screen, "detailsList").DataRows.Cast<Row>().Select(r => r.StringData[1]).ToArray();
                // The second page's last item stores the position as a point (the store-point
                // dialog, named here).
                HubDriver.OnDialog(() => Press(screen, 3), dialog =>
                {
                    DialogDriver.Type(dialog, "nameBox", "S9");
                    DialogDriver.Call(dialog, "OnOk");
                });
                stored = DialogDriver.Field<DataImporter>(screen, "presenter").Project.Entries.Cast<object>().OfType<EntryEventArgs>().FirstOrDefault(entry => entry.Name == "S9");
                Press(screen, 0);
                Press(screen, 3);
                result = screen.DialogResult;
                accepted = ((CheckoutScreen)screen).OriginPoint;
            });

            // A fix of the receiver (spread 1 cm) lies well within 10 cm of the antenna's position.
            Assert.InRange(distance - 50.0, -0.1, 0.1);
            Assert.Equal("A", details[0]);
            Assert.Equal(7, details.Length);
            Assert.InRange(stored.Position.X - receiver.X, -0.1, 0.1);
            Assert.InRange(stored.Position.Y - receiver.Y, -0.1, 0.1);
            Assert.Equal(DialogResult.OK, result);
            Assert.InRange(accepted.X - receiver.X, -0.1, 0.1);
            Assert.InRange(accepted.Y - receiver.Y, -0.1, 0.1);
            Assert.Empty(this.messages);
        }

        [Fact]
        public void APositionTheDrawingCannotPlaceIsNotAccepted()
        {
            DialogResult result = DialogResult.None;
            this.RunRow(screen =>
            {
                HubDriver.WaitUntil(() => EpochCount(screen) > 0);
                Press(screen, 3);
                result = screen.DialogResult;
            });
            Assert.NotEqual(DialogResult.OK, result);
            Assert.Equal(new[] { "[191.11]" }, this.messages);
        }

        private static int EpochCount(Form screen)
        {
            return DialogDriver.Field<DataSource>(screen, "navigator").EpochCount;
        }

        [Fact]
        public void TheWayToATargetLinksTheCasterTheOptionsNameToTheReceiverWhichGivesTheCorrectionsAge()
        {
            // The caster client's log switch is read under the machine's settings key, which the
            // device always has; it is made here when missing.
            string parent = Strings.Get(0x5c5e);
            bool madeKey;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(parent))
                madeKey = key == null;
            if (madeKey)
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(parent).Close();
            // A caster on 127.0.0.1: it answers the login with the reply token, then sends a
            // correction frame every 200 ms.
            System.Net.Sockets.TcpListener caster = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            caster.Start();
            string request = "";
            Thread peer = new Thread(delegate ()
            {
                try
                {
                    using (System.Net.Sockets.Socket client = caster.AcceptSocket())
                    {
                        byte[] buffer = new byte[2048];
                        request = System.Text.Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                        client.Send(System.Text.Encoding.ASCII.GetBytes(Strings.Get(0x6446) + "\r\n"));
                        while (true)
                        {
                            Thread.Sleep(200);
                            client.Send(new byte[] { 0xD3, 0x00, 0x01, 0x3E });
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException)
                {
                }
            });
            peer.IsBackground = true;
            peer.Start();
            DataImporter options = new DataImporter(this.folder);
            options.Chat.ServerName = "127.0.0.1";
            options.Chat.ServerPort = ((System.Net.IPEndPoint)caster.LocalEndpoint).Port;
            options.Chat.ResourceName = "MOUNT1";
            options.Chat.UserName = "surveyor";
            options.Chat.Password = "secret";
            options.Chat.Save(options.SettingsFile);
            try
            {
                List<double> ages = new List<double>();
                HubDriver.RunRow(this.folder, 3, 92, (hub, screen) =>
                {
                    hub.Receiver.EpochReady += (receiver, epoch) => { lock (ages) ages.Add(epoch.CorrectionAge); };
                    HubDriver.WaitUntil(() => { lock (ages) return ages.Count(age => age < 1) > 3; });
                });
                Assert.StartsWith(Strings.Get(0x66b7) + "MOUNT1", request);
                Assert.True(double.IsNaN(ages[0]) || ages[0] < 1);
            }
            finally
            {
                caster.Stop();
                if (madeKey)
                    Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(parent);
            }
        }
    }
}
