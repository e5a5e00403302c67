using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.Forms;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Controls;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS.Realtime;
using Xunit;

namespace Tests.Renvirio
{
    /// <summary>
    /// The Resource table's images are all one blank placeholder, so while a test runs each image it
    /// gives is tagged with its key; the test then reads which image a control shows.
    /// </summary>
    [Collection("GNSS engine")]
    public class StatusControlTests : IDisposable
    {
        class TaggedImages : ResourceManager
        {
            readonly Dictionary<string, Bitmap> images = new Dictionary<string, Bitmap>();

            public TaggedImages() : base("ALRINOR.Renvirio.GNSS.Resource", typeof(Resource).Assembly) { }

            public override object GetObject(string name, CultureInfo culture)
            {
                lock (images)
                {
                    if (!images.TryGetValue(name, out Bitmap image))
                        images[name] = image = new Bitmap(4, 4) { Tag = name };
                    return image;
                }
            }
        }

        static readonly FieldInfo manager = typeof(Resource).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
        readonly object original = manager.GetValue(null);

        public StatusControlTests() { manager.SetValue(null, new TaggedImages()); }

        public void Dispose() { manager.SetValue(null, original); }

        static string Shown(Control control) => (string)((PictureBox)control.Controls[0]).Image?.Tag;

        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        static SimulatedGNSSReceiver EngineReceiver()
        {
            var receiver = new SimulatedGNSSReceiver { EpochInterval = 0 };
            GNSSMeasurementEngine.SetDevice(receiver);
            return receiver;
        }

        [Fact]
        public void SolutionTypeShowsTheSolutionOfAConnectedReceiver()
        {
            var receiver = new SimulatedGNSSReceiver { EpochInterval = 0 };
            using (var control = new SolutionTypeControl())
            {
                control.Device = receiver;
                Assert.Null(Shown(control));
                receiver.Connect();
                Assert.Equal("NavigatedSolution", Shown(control));
                receiver.SolutionType = GNSSSolutionType.DifferentialRTK_Float;
                Assert.Equal("CodeSolution", Shown(control));
                receiver.SolutionType = GNSSSolutionType.DifferentialRTK_Fixed;
                Assert.Equal("PhaseSolution", Shown(control));
                receiver.SolutionType = GNSSSolutionType.SBAS;
                Assert.Equal("PhaseSolution", Shown(control));
                receiver.Disconnect();
                Assert.Null(Shown(control));
            }
        }

        [Fact]
        public void SatellitesUsedAreCountedPerSystemWhileConnected()
        {
            var receiver = EngineReceiver();
            receiver.SetTrackedSatellites(GNSSSystem.GPS, 8);
            receiver.SetTrackedSatellites(GNSSSystem.GLONASS, 5);
            using (var control = new NumUsedSatellitesStatusControl())
            {
                Assert.Equal("NumSatellites", Shown(control));
                Assert.Equal(0, Field<int>(control, "m_nNrGPSSatellites"));
                receiver.Connect();
                Assert.Equal(8, Field<int>(control, "m_nNrGPSSatellites"));
                Assert.Equal(5, Field<int>(control, "m_nNrGLONASSSatellites"));
                receiver.SetTrackedSatellites(GNSSSystem.GPS, 11);
                Assert.Equal(11, Field<int>(control, "m_nNrGPSSatellites"));
                receiver.Disconnect();
                Assert.Equal(0, Field<int>(control, "m_nNrGPSSatellites"));
                Assert.Equal(0, Field<int>(control, "m_nNrGLONASSSatellites"));

                receiver.SupportedSatelliteSystems = GNSSSystemFlag.GPS;
                control.Device = receiver;
                Assert.Equal("NumSatellitesGPS", Shown(control));
            }
        }

        [Fact]
        public void RealtimeSourceShowsTheKindOfTheCurrentProfile()
        {
            EngineReceiver();
            RealtimeProfileManager profiles = GNSSMeasurementEngine.ProfileManager;
            IRealtimeProfile before = profiles.CurrentProfile;
            IRealtimeProfile Profile(IRealtimeDevice device)
            {
                IRealtimeProfile profile = profiles.CreateProfile();
                profile.Device = device;
                return profile;
            }
            try
            {
                using (var control = new RealtimeSourceControl())
                {
                    profiles.CurrentProfile = Profile(new SBASDevice());
                    Assert.Equal("SBAS", Shown(control));
                    profiles.CurrentProfile = Profile(new RealtimeDevice { SourceConnection = new InternetConnectionActive() });
                    Assert.Equal("Internet", Shown(control));
                    profiles.CurrentProfile = Profile(new RealtimeDevice { SourceConnection = new RadioConnection { DeviceType = RadioDeviceType.Beacon } });
                    Assert.Equal("Beacon", Shown(control));
                    profiles.CurrentProfile = null;
                    Assert.Null(Shown(control));
                }
            }
            finally
            {
                profiles.CurrentProfile = before;
            }
        }

        [Fact]
        public void BatteryShowsTheChargeInFifthsAfterEachPoll()
        {
            string dir = Path.Combine(Path.GetTempPath(), "power-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "AC"));
            File.WriteAllText(Path.Combine(dir, "AC", "type"), "Mains\n");
            Directory.CreateDirectory(Path.Combine(dir, "BAT0"));
            File.WriteAllText(Path.Combine(dir, "BAT0", "type"), "Battery\n");
            string path = NativeMethods.PowerSupplyPath;
            NativeMethods.PowerSupplyPath = dir;
            try
            {
                using (var control = new BatteryStatusControl())
                {
                    MethodInfo poll = typeof(BatteryStatusControl).GetMethod("m_timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                    string After(int percent)
                    {
                        File.WriteAllText(Path.Combine(dir, "BAT0", "capacity"), percent + "\n");
                        poll.Invoke(control, new object[] { null, EventArgs.Empty });
                        return Shown(control);
                    }
                    Assert.Equal("BatteryState4", Shown(control));
                    Assert.Equal("BatteryState0", After(19));
                    Assert.Equal("BatteryState1", After(20));
                    Assert.Equal("BatteryState2", After(59));
                    Assert.Equal("BatteryState3", After(60));
                    Assert.Equal("BatteryState4", After(80));
                }
            }
            finally
            {
                NativeMethods.PowerSupplyPath = path;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheStatusBarHandsANewDeviceToEachControl()
        {
            using (var bar = new GNSSStatusBar(IntPtr.Zero))
            {
                var receiver = new SimulatedGNSSReceiver { EpochInterval = 0 };
                bar.OnDeviceChanged(receiver);
                int bound = 0;
                foreach (Control control in bar.Controls)
                    if (control is ISurveyStatusbarControl)
                    {
                        Assert.Same(receiver, ((ISurveyStatusbarControl)control).Device);
                        bound++;
                    }
                Assert.Equal(3, bound);
            }
        }
    }
}
