using System;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Devices;
using Xunit;

namespace Tests.Renvirio
{
    [Collection("GNSS engine")]
    public class MeasurementEngineTests
    {
        static SimulatedGNSSReceiver Receiver(GNSSSolutionType type)
        {
            var receiver = new SimulatedGNSSReceiver { EpochInterval = 0, Latitude = 46.5, Longitude = 7.25, Height = 600, SolutionType = type };
            GNSSMeasurementEngine.SetDevice(receiver);
            receiver.Connect();
            return receiver;
        }

        [Fact]
        public void AMeasuredPointAveragesOnlyTheEpochsOfTheBestSolution()
        {
            GNSSMeasurementEngine.SetLicenseInfo(ProductType.MincomGNSS, LicenseType.Trial, DateTime.Today.AddDays(30));
            try
            {
                var receiver = Receiver(GNSSSolutionType.DifferentialRTK_Float);
                GNSSMeasurementEngine.StartPointOccupation();
                for (int i = 0; i < 5; i++) receiver.ComputeEpoch();
                receiver.SolutionType = GNSSSolutionType.DifferentialRTK_Fixed;
                for (int i = 0; i < 20; i++) receiver.ComputeEpoch();
                receiver.SolutionType = GNSSSolutionType.Invalid;
                receiver.ComputeEpoch();
                receiver.SolutionType = GNSSSolutionType.DifferentialRTK_Float;
                receiver.ComputeEpoch();

                GNSSMeasurementEngine.StopPointOccupation(7, "P7", out IGNSSPosition pos, out IGNSSObservation obs);
                Assert.Equal(GNSSSolutionType.DifferentialRTK_Fixed, pos.SolutionType);
                Assert.Equal(20, pos.NumberOfEpochs);
                Assert.Equal(46.5, pos.Latitude, 6);
                Assert.Equal(7.25, pos.Longitude, 6);
                Assert.Equal(600, pos.Height, 1);
                Assert.Equal(27, obs.Epochs.Count);
                Assert.Equal(7u, obs.PointNumber);
                Assert.Equal("P7", obs.PointID);

                // Epochs between points are not part of the next one; a point with no valid epoch fails.
                receiver.ComputeEpoch();
                GNSSMeasurementEngine.StartPointOccupation();
                receiver.SolutionType = GNSSSolutionType.Invalid;
                receiver.ComputeEpoch();
                Assert.Throws<InvalidOperationException>(() => GNSSMeasurementEngine.StopPointOccupation(8, "P8", out pos, out obs));
                receiver.Disconnect();
            }
            finally
            {
                GNSSMeasurementEngine.SetLicenseInfo(ProductType.None, LicenseType.None, DateTime.MinValue);
            }
        }

        [Fact]
        public void WithoutALicenceNoPointIsMeasured()
        {
            GNSSMeasurementEngine.SetLicenseInfo(ProductType.MincomGNSS, LicenseType.None, DateTime.MinValue);
            Assert.False(GNSSMeasurementEngine.IsLicensed());
            Assert.ThrowsAny<Exception>(() => GNSSMeasurementEngine.StartPointOccupation());
        }
    }
}
