using System;
using System.IO;
using ALRINOR.Renvirio.GNSS.Realtime;
using Xunit;

namespace Tests.Renvirio
{
    public class DialUpStationManagerTests
    {
        [Fact]
        public void StationsSavedThenLoadedComeBackWhole()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dialup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var manager = new DialUpStationManager(dir);
            var north = new DialUpStation { Name = "North", PhoneNumber = "+41 44 000 00 01", Protocol = DialUpProtocol.P9600V32N8S1, ModificationDate = new DateTime(2020, 5, 1, 8, 30, 0) };
            var south = new DialUpStation { Name = "South", PhoneNumber = "0800 123" };
            manager.AddStation(north);
            manager.AddStation(south);
            manager.AddStation(north);
            Assert.True(manager.IsDirty());
            manager.Save();
            Assert.False(manager.IsDirty());

            var loaded = new DialUpStationManager(dir);
            loaded.Load();
            Assert.Equal(2, loaded.Count);
            Assert.False(loaded.IsDirty());
            var again = loaded.QueryStation(north.ID);
            Assert.Equal("North", again.Name);
            Assert.Equal("+41 44 000 00 01", again.PhoneNumber);
            Assert.Equal(DialUpProtocol.P9600V32N8S1, again.Protocol);
            Assert.Equal(north.ModificationDate, again.ModificationDate);
            Assert.False(loaded.IsStationNameUnique("South"));
            Assert.True(loaded.IsStationNameUnique("East"));
            Assert.Null(loaded.QueryStation(Guid.NewGuid()));

            loaded.RemoveStation(south.ID);
            loaded.Save();
            var third = new DialUpStationManager(dir);
            third.Load();
            Assert.Equal(1, third.Count);
            Assert.Equal(north.ID, third[0].ID);
            Directory.Delete(dir, true);
        }
    }
}
