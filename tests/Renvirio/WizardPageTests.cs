using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.Wizards;
using ALRINOR.Renvirio.Wizards.Bluetooth;
using ALRINOR.Renvirio.Wizards.Internet;
using ALRINOR.Renvirio.Wizards.NewProfile;
using Xunit;

namespace Tests.Renvirio
{
    [Collection("GNSS engine")]
    public class WizardPageTests
    {
        static IRealtimeProfile Profile(RealtimeProfileType type, BluetoothConnection connection)
        {
            IRealtimeProfile profile = GNSSMeasurementEngine.ProfileManager.CreateProfile();
            profile.Type = type;
            profile.Device = new RealtimeDevice { DeviceConnection = connection };
            return profile;
        }

        static ListBox Devices(Form page) => (ListBox)page.Controls.Find("lbxBTDevices", true)[0];

        /// <summary>
        /// Runs the call while a timer closes the message boxes it opens on this thread.
        /// </summary>
        static T ClosingMessageBoxes<T>(Func<T> call)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.GetType().FullName.Contains("MessageBox") && !form.InvokeRequired)
                            form.Close();
                };
                timer.Start();
                return call();
            }
        }

        [Fact]
        public void ThePageListsThePairedModemsAndGoesOnOnlyWithOneChosen()
        {
            BluetoothStack.Clear();
            var phone = new BluetoothDevice("0010c6a1b2c3", "Phone");
            var modem = new BluetoothDevice("00a0960f1e2d", "Modem");
            var radio = new BluetoothDevice("0002723344ff", "Radio");
            var farAway = new BluetoothDevice("0002729900aa", "Unpaired");
            BluetoothStack.InRange(phone, null, BluetoothServices.DialupNetworking);
            BluetoothStack.InRange(modem, "0000", BluetoothServices.DialupNetworking, BluetoothServices.SerialPort);
            BluetoothStack.InRange(radio, null, BluetoothServices.SerialPort);
            BluetoothStack.InRange(farAway, null, BluetoothServices.DialupNetworking);
            Assert.True(phone.PairDevice(""));
            Assert.True(modem.PairDevice("0000"));
            Assert.True(radio.PairDevice(""));
            try
            {
                var connection = new BluetoothConnection();
                using (var page = new BTDevicesWizardPage())
                {
                    page.SetObjects(new object[] { Profile(RealtimeProfileType.DialUp_GSM, connection) });
                    Assert.Equal(new[] { "Phone", "Modem" }, Devices(page).Items.Cast<string>());
                    Assert.True(page.DeviceFound);

                    Assert.False(ClosingMessageBoxes(() => page.Deactivate(PageNavigationType.Next)));
                    Assert.Null(connection.Device);

                    Devices(page).SelectedIndex = 1;
                    Assert.True(page.Deactivate(PageNavigationType.Next));
                    Assert.Same(modem, connection.Device);
                    var result = (BTResultWizardPage)((Wizard)page.Wizard).Pages.Single();
                    Assert.True(result.ConnectionSuccess);
                }

                // No radio is kept as a serial port device yet: the list is empty, Next passes and
                // the wizard ends on the failure page.
                using (var page = new BTDevicesWizardPage())
                {
                    page.SetObjects(new object[] { Profile(RealtimeProfileType.RtcmRadio, new BluetoothConnection()) });
                    Assert.Empty(Devices(page).Items);
                    Assert.False(page.DeviceFound);
                    Assert.True(page.Deactivate(PageNavigationType.Next));
                    Assert.False(((BTResultWizardPage)((Wizard)page.Wizard).Pages.Single()).ConnectionSuccess);
                }
            }
            finally
            {
                BluetoothStack.Clear();
            }
        }

        [Fact]
        public void ARemovedModemIsNeitherChosenNorTakenAsPaired()
        {
            BluetoothStack.Clear();
            var phone = new BluetoothDevice("0010c6a1b2c5", "Phone");
            BluetoothStack.InRange(phone, null, BluetoothServices.DialupNetworking);
            Assert.True(phone.PairDevice(""));
            try
            {
                var connection = new BluetoothConnection();
                using (var page = new BTDevicesWizardPage())
                {
                    page.SetObjects(new object[] { Profile(RealtimeProfileType.DialUp_GSM, connection) });
                    Devices(page).SelectedIndex = 0;
                    typeof(BTDevicesWizardPage).GetMethod("btnRemove_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
                    Assert.Empty(Devices(page).Items);

                    Assert.True(page.Deactivate(PageNavigationType.Next));
                    Assert.Null(connection.Device);
                    Assert.False(((BTResultWizardPage)((Wizard)page.Wizard).Pages.Single()).ConnectionSuccess);
                }
            }
            finally
            {
                BluetoothStack.Clear();
            }
        }

        [Fact]
        public void TheInternetPageSetsTheChosenSourceAndLeadsOnToTheConnectionType()
        {
            var device = new RealtimeDevice { SourceConnection = new InternetConnectionAPN() };
            IRealtimeProfile profile = GNSSMeasurementEngine.ProfileManager.CreateProfile();
            profile.Device = device;
            using (var page = new InternetConnectionSelectWizardPage())
            {
                page.SetObjects(new object[] { profile });
                RadioButton active = (RadioButton)page.Controls.Find("rbtActiveConn", true)[0];
                active.Checked = true;
                Assert.IsType<InternetConnectionActive>(device.SourceConnection);
                ((RadioButton)page.Controls.Find("rbtNewConn", true)[0]).Checked = true;
                Assert.IsType<InternetConnectionAPN>(device.SourceConnection);

                Assert.True(page.HasWizard());
                Assert.IsType<ConnectionTypeWizardPage>(((Wizard)page.Wizard).Pages.Single());
            }
        }

        [Fact]
        public void TheInternetPageGivesADeviceWithoutASourceTheNewConnection()
        {
            var device = new RealtimeDevice();
            IRealtimeProfile profile = GNSSMeasurementEngine.ProfileManager.CreateProfile();
            profile.Device = device;
            using (var page = new InternetConnectionSelectWizardPage())
            {
                page.SetObjects(new object[] { profile });
                Assert.IsType<InternetConnectionAPN>(device.SourceConnection);
                Assert.IsType<ConnectionTypeWizardPage>(((Wizard)page.Wizard).Pages.Single());
            }
        }
    }
}
