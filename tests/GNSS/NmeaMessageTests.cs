using System;
using System.Linq;
using ALRINOR.Renvirio.GNSS.NMEA;
using Xunit;

namespace Tests.GNSS
{
    public class NmeaMessageTests
    {
        /// <summary>Completes a sentence body ("GPRMC,...") with "$", "*" and its XOR checksum.</summary>
        internal static string Sentence(string body)
        {
            int sum = 0;
            foreach (char c in body) sum ^= c;
            return "$" + body + "*" + sum.ToString("X2") + "\r\n";
        }

        [Fact]
        public void RmcGivesSignedPositionSpeedTrackAndVariation()
        {
            var rmc = new RMCMessage(Sentence("GPRMC,123519.00,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W"));
            Assert.True(rmc.Valid);
            Assert.Equal(48.1173, rmc.Latitude, 4);
            Assert.Equal(11.5167, rmc.Longitude, 4);
            Assert.Equal(22.4, rmc.SpeedOverGround, 6);
            Assert.Equal(84.4, rmc.TrackTrue, 6);
            Assert.Equal(-3.1, rmc.MagneticVariation, 6);
            Assert.Equal(new TimeSpan(12, 35, 19), rmc.PositionTime.TimeOfDay);
            Assert.Equal(NMEAMessageType.RMC, rmc.MessageType);

            // Any talker is accepted; south, west and an east variation; a void fix.
            rmc = new RMCMessage(Sentence("GNRMC,000001.50,V,3345.000,S,07030.000,W,,,010120,1.5,E"));
            Assert.False(rmc.Valid);
            Assert.Equal(-33.75, rmc.Latitude, 6);
            Assert.Equal(-70.5, rmc.Longitude, 6);
            Assert.Equal(1.5, rmc.MagneticVariation, 6);
            Assert.True(double.IsNaN(rmc.SpeedOverGround));
        }

        [Fact]
        public void EmptyFieldsGiveNaN()
        {
            var rmc = new RMCMessage(Sentence("GPRMC,123519.00,V,,,,,,,230394,,"));
            Assert.True(double.IsNaN(rmc.Latitude));
            Assert.True(double.IsNaN(rmc.Longitude));
            Assert.True(double.IsNaN(rmc.TrackTrue));
            Assert.True(double.IsNaN(rmc.MagneticVariation));

            var vtg = new VTGMessage(Sentence("GPVTG,,T,,M,,N,,K"));
            Assert.True(double.IsNaN(vtg.TrackTrue) && double.IsNaN(vtg.TrackMag) && double.IsNaN(vtg.SpeedOverGround));

            var gll = new GLLMessage(Sentence("GPGLL,,,,,225444.00,"));
            Assert.False(gll.Valid);
            Assert.True(double.IsNaN(gll.Latitude));
        }

        [Fact]
        public void GllCutsTheTimeToHundredths()
        {
            var gll = new GLLMessage(Sentence("GPGLL,4916.45,N,12311.12,W,225444.129,A"));
            Assert.True(gll.Valid);
            Assert.Equal(49.274167, gll.Latitude, 6);
            Assert.Equal(-123.185333, gll.Longitude, 6);
            Assert.Equal(new TimeSpan(0, 22, 54, 44, 120), gll.PositionTime.TimeOfDay);
        }

        [Fact]
        public void GstReadsTheDeviationsInSentenceOrderAndCutsLongTimes()
        {
            var gst = new GSTMessage(Sentence("GPGST,172814.00,0.006,0.023,0.020,273.6,0.031,0.045,0.052"));
            Assert.Equal(0.006, gst.StdDevRangeInputs, 6);
            Assert.Equal(0.023, gst.StdDevSemiMajorAxis, 6);
            Assert.Equal(0.020, gst.StdDevSemiMinorAxis, 6);
            Assert.Equal(273.6, gst.OrientationSemiMajorAxis, 6);
            Assert.Equal(0.031, gst.StdDevLat, 6);
            Assert.Equal(0.045, gst.StdDevLon, 6);
            Assert.Equal(0.052, gst.StdDevHeight, 6);
            Assert.Equal(new TimeSpan(17, 28, 14), gst.PositionTime.TimeOfDay);

            // Three fraction digits are cut to hundredths, as GLL and RMC do.
            Assert.True(gst.IsValid(Sentence("GPGST,172814.129,0.006,0.023,0.020,273.6,0.031,0.045,0.052")));
            Assert.Equal(new TimeSpan(0, 17, 28, 14, 120), gst.PositionTime.TimeOfDay);
        }

        [Fact]
        public void VtgReadsTrueAndMagneticTrackAndSpeed()
        {
            var vtg = new VTGMessage(Sentence("GPVTG,054.7,T,034.4,M,005.5,N,010.2,K"));
            Assert.Equal(54.7, vtg.TrackTrue, 6);
            Assert.Equal(34.4, vtg.TrackMag, 6);
            Assert.Equal(5.5, vtg.SpeedOverGround, 6);
        }

        [Fact]
        public void GsvGroupListsEverySatelliteInView()
        {
            var first = new GSVMessage(Sentence("GLGSV,2,1,06,65,40,083,46,66,17,308,41,67,0.,344,39,68,22,228,45"));
            var second = new GSVMessage(Sentence("GLGSV,2,2,06,69,07,120,,70,55,010,33,,,,,,,,"));
            Assert.Equal(1, first.MessageNumber);
            Assert.Equal(2, second.MessageNumber);
            Assert.Equal(2, first.TotalNumberOfMessages);
            Assert.Equal(6, first.TotalNumberOfSatsInView);
            Assert.Equal("GL", first.TalkerID);

            var sats = first.SatelliteInfo.Concat(second.SatelliteInfo).ToList();
            Assert.Equal(new[] { 65, 66, 67, 68, 69, 70 }, sats.Select(s => s.SatelliteNr));
            Assert.Equal(new[] { 40, 83, 46 }, new[] { sats[0].Elevation, sats[0].Azimuth, sats[0].SNR });
            Assert.Equal(0, sats[2].Elevation);
            Assert.Equal(0, sats[4].SNR);

            Assert.NotNull(first.Message);
            first.TotalNumberOfSatsInView = 7;
            Assert.Null(first.Message);
        }

        [Fact]
        public void ChecksumAndIdentifierDecideValidity()
        {
            string good = Sentence("GPVTG,054.7,T,034.4,M,005.5,N,010.2,K");
            var vtg = new VTGMessage();
            Assert.True(vtg.IsValid(good));
            Assert.True(vtg.IsValid(good.ToLowerInvariant().Replace("$gpvtg", "$GPVTG")));

            string wrong = good.Replace("054.7", "054.8");
            Assert.False(vtg.IsValid(wrong));
            Assert.Throws<ArgumentException>(() => new VTGMessage(wrong));

            string missing = good.Substring(0, good.IndexOf('*'));
            Assert.False(vtg.IsValid(missing));

            Assert.False(new RMCMessage().IsValid(good));
            Assert.False(vtg.IsValid(Sentence("GPSVTG,054.7,T,034.4,M,005.5,N,010.2,K")));
            Assert.False(new GSVMessage().IsValid(Sentence("GPGSV,2")));
        }
    }
}
