using System;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.GNSS;
using Xunit;

namespace Tests.Renvirio
{
    [Collection("GNSS engine")]
    public class MeasurementEngineTests
    {
        [Fact]
        public void WithoutALicenceNoPointIsMeasured()
        {
            GNSSMeasurementEngine.SetLicenseInfo(ProductType.MincomGNSS, LicenseType.None, DateTime.MinValue);
            Assert.False(GNSSMeasurementEngine.IsLicensed());
            Assert.ThrowsAny<Exception>(() => GNSSMeasurementEngine.StartPointOccupation());
        }
    }
}
