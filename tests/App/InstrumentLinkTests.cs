using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using global::App;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The range/angle instrument's link over a socat pseudo-terminal pair, with a peer that sends
    /// the records the instrument sends.
    /// </summary>
    public class InstrumentLinkTests : FolderTest
    {
        private readonly SerialPeer peer;
        private readonly List<Measurement[]> readings = new List<Measurement[]>();
        private NavigationForm hub;

        public InstrumentLinkTests()
            : base("Instrument")
        {
            peer = new SerialPeer(folder, "instrument");
        }

        public override void Dispose()
        {
            peer.Dispose();
            hub?.Dispose();
            base.Dispose();
        }

        private ConnectionBase Connect(ConnectionBase link)
        {
            // The program opens the link under its hub, which then gets the link's data on its
            // thread: this test's own hub, on this thread, so that no hub an earlier test left
            // (on another thread) is the one handed the data.
            hub = new NavigationForm(new DataImporter(folder));
            Assert.NotEqual(IntPtr.Zero, hub.Handle);
            link.ValuesReceived += delegate(Measurement first, Measurement second)
            {
                lock (readings)
                {
                    readings.Add(new[] { first, second });
                }
            };
            link.Connect(true);
            Assert.True(link.IsActive);
            return link;
        }

        private ConnectionSettings Line()
        {
            ConnectionSettings settings = new ConnectionSettings();
            settings.Port.PortName = peer.ProgramEnd;
            return settings;
        }

        private Measurement[] WaitForReading(int count)
        {
            for (int i = 0; i < 600; i++)
            {
                lock (readings)
                {
                    if (readings.Count >= count)
                    {
                        return readings[count - 1];
                    }
                }
                // The link hands its data to the hub's thread: this one.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
            throw new TimeoutException("no reading " + count);
        }

        [Fact]
        public void TextRecordsGiveTheHorizontalDistanceAndHeightDifference()
        {
            ConnectionBase link = Connect(new TextProtocolConnection(Line()));
            try
            {
                // An inclination of 30 degrees and a slope distance of 10 m, the two arriving apart.
                peer.Send(Encoding.ASCII.GetBytes("22.103+03000000 "));
                Thread.Sleep(100);
                peer.Send(Encoding.ASCII.GetBytes("31..00+00010000 \r\n"));
                Measurement[] reading = WaitForReading(1);
                Assert.True(reading[0].HasValue && reading[1].HasValue);
                Assert.Equal(8.66025, reading[0].Value, 5);
                Assert.Equal(5.0, reading[1].Value, 5);

                // A distance alone gives the first value only.
                peer.Send(Encoding.ASCII.GetBytes("31..00+00012345 \r\n"));
                reading = WaitForReading(2);
                Assert.Equal(12.345, reading[0].Value, 6);
                Assert.False(reading[1].HasValue);
            }
            finally
            {
                link.Shutdown();
                link.ReleaseResources(true);
            }
            Assert.False(link.IsActive);
        }

        [Fact]
        public void BinaryLinkSendsItsStartCommandAndReadsMagnitudeAndAngle()
        {
            ConnectionSettings settings = Line();
            settings.Binary = true;
            ConnectionBase link = Connect(new BinaryProtocolConnection(settings));
            try
            {
                byte[] start = peer.WaitForBytes(255);
                Assert.Equal(255, start.Length);
                Assert.Equal(new byte[] { 0xC0, 0x50, 0x02, 0x40, 0x00, 0x2E, 0x00 }, new ArraySegment<byte>(start, 0, 7));

                // Each chunk read is one record, so the peer sends them apart.
                peer.Send(Record(0f, 10f));
                Thread.Sleep(1000);
                peer.Send(Record(5f, 30f));
                Measurement[] reading = WaitForReading(1);
                Assert.Equal(5.0, reading[0].Value, 5);
                Assert.Equal(2.5, reading[1].Value, 5);
                Thread.Sleep(200);
                lock (readings)
                {
                    // The record with no magnitude gave nothing.
                    Assert.Single(readings);
                }
            }
            finally
            {
                link.Shutdown();
                link.ReleaseResources(true);
            }
        }

        [Theory]
        [InlineData("22.102+10000000", 90.0)]
        [InlineData("22.104-01230306", -12.50850)]
        [InlineData("22.105+16000000", 90.0)]
        public void AngleWordsTakeTheirUnit(string word, double degrees)
        {
            Assert.Equal(degrees * Math.PI / 180.0, GeodeticMath.ParseShortCoordinate(word), 7);
        }

        [Theory]
        [InlineData("31..01+00010000", 3.048)]
        [InlineData("31..06+00012345", 1.2345)]
        [InlineData("31..08-00012345", -0.12345)]
        public void DistanceWordsTakeTheirUnit(string word, double metres)
        {
            Assert.Equal(metres, GeodeticMath.ParseCoordinate(word), 7);
        }

        // A measurement record: its type (1) at 3, the magnitude at 19 and the angle (degrees) at 23.
        private static byte[] Record(float magnitude, float angle)
        {
            byte[] record = new byte[32];
            record[BinaryProtocolConnection.TypeIndex] = BinaryProtocolConnection.ExpectedType;
            BitConverter.GetBytes(magnitude).CopyTo(record, BinaryProtocolConnection.MagnitudeOffset);
            BitConverter.GetBytes(angle).CopyTo(record, BinaryProtocolConnection.AngleOffset);
            return record;
        }
    }
}
