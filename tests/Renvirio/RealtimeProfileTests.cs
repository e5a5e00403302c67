using System;
using System.IO;
using ALRINOR.Renvirio.GNSS.Realtime;
using Xunit;

namespace Tests.Renvirio
{
    public class RealtimeProfileTests
    {
        [Fact]
        public void ProfilesSavedThenLoadedKeepTheirDevicesAndTheCurrentChoice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            var manager = new RealtimeProfileManager(dir);

            var ntrip = manager.CreateProfile();
            ntrip.Name = "Caster";
            ntrip.Active = true;
            var source = new InternetConnectionActive { UserID = "surveyor", MountpointID = "VRS_3", Server = new RealtimeDataServer() };
            source.RealtimeCorrectionSettings.DataFormat = RTKDataFormat.CMR;
            source.RealtimeCorrectionSettings.ReferenceAntennaName = "ANT1";
            ntrip.Device = new RealtimeDevice { SourceConnection = source };
            ntrip.Save();
            manager.InsertProfile(0, ntrip);

            var sbas = manager.CreateProfile();
            sbas.Name = "SBAS";
            sbas.Locked = true;
            sbas.Device = new SBASDevice();
            sbas.Save();
            manager.InsertProfile(0, sbas);

            var dialUp = manager.CreateProfile();
            dialUp.Name = "Phone";
            dialUp.Device = new RealtimeDevice { SourceConnection = new DialUpConnection { ReferenceStation = new DialUpStation { Name = "North" } } };
            dialUp.Save();
            manager.InsertProfile(2, dialUp);
            manager.CurrentProfile = ntrip;

            var loaded = new RealtimeProfileManager(dir);
            loaded.LoadProfiles();
            Assert.Equal(3, loaded.Count);
            Assert.Equal(ntrip.ID, loaded.CurrentProfile.ID);

            var current = loaded.CurrentProfile;
            Assert.Equal("Caster", current.Name);
            Assert.True(current.Active);
            Assert.Equal(RealtimeProfileType.NTRIPCLIENT, current.Type);
            var loadedSource = Assert.IsType<InternetConnectionActive>(current.Device.SourceConnection);
            Assert.Equal("VRS_3", loadedSource.MountpointID);
            Assert.Equal(source.Server.ID, loadedSource.Server.ID);
            Assert.Equal(ALRINOR.Renvirio.Devices.InternetConnectionType.ConcurrentNetwork, loadedSource.ConnectionType);
            Assert.Equal(RTKDataFormat.CMR, loadedSource.RealtimeCorrectionSettings.DataFormat);
            Assert.Equal("ANT1", loadedSource.RealtimeCorrectionSettings.ReferenceAntennaName);

            loaded.RearrangeProfileList(new System.Collections.Generic.List<Guid> { dialUp.ID, sbas.ID });
            Assert.Equal(new[] { "Phone", "SBAS", "Caster" }, new[] { loaded[0].Name, loaded[1].Name, loaded[2].Name });
            Assert.Equal(RealtimeProfileType.SBAS, loaded[1].Type);
            Assert.True(loaded[1].Locked);
            Assert.Equal(RealtimeProfileType.DialUp, loaded[0].Type);
            Assert.Equal("North", ((DialUpConnection)loaded[0].Device.SourceConnection).ReferenceStation.Name);
            Directory.Delete(dir, true);
        }
    }
}
