using System;
using System.IO;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.Connections.Ras;
using ALRINOR.Renvirio.GNSS.Realtime;
using Xunit;

namespace Tests.Renvirio
{
    [Collection("GNSS engine")]
    public class InternetLinkTests
    {
        [Fact]
        public void AGprsLinkOverAPhoneReportsThePhoneThenFailsWithoutARasModem()
        {
            BluetoothStack.Clear();
            var phone = new BluetoothDevice("0010c6a1b2c3", "Phone");
            BluetoothStack.InRange(phone, "1234", BluetoothServices.DialupNetworking);
            Assert.True(phone.PairDevice("1234"));

            var apn = new InternetConnectionAPN { AccessPointName = "internet", DeviceType = RealtimeDeviceType.GSM };
            bool? phoneUp = null, linkUp = null;
            apn.OnRealtimeDeviceConnected += ok => phoneUp = ok;
            apn.OnConnectionEstablished += ok => linkUp = ok;
            var device = new RealtimeDevice { SourceConnection = apn, DeviceConnection = new BluetoothConnection { Device = phone } };
            Assert.Throws<IOException>(() => device.Connect());
            Assert.True(phoneUp);
            Assert.False(linkUp);
            Assert.False(device.IsConnected());
            Assert.Equal("+CGDCONT=1,\"IP\",\"internet\"", RasClient.GetDialModifier());

            // An unpaired phone does not answer, and nothing is dialled.
            phone.RemovePairedDevice();
            RasClient.DeleteDialModifier();
            apn.OnRealtimeDeviceConnected += ok => phoneUp = ok;
            apn.ActivateConnectionViaBluetooth(new BluetoothConnection { Device = phone });
            Assert.False(phoneUp);
            Assert.Equal("", RasClient.GetDialModifier());
            BluetoothStack.Clear();
        }

        [Fact]
        public void ADialUpCallOverAPhoneSetsItsProtocolsDialModifier()
        {
            BluetoothStack.Clear();
            var phone = new BluetoothDevice("0010c6a1b2c4", "Phone");
            BluetoothStack.InRange(phone, "1234", BluetoothServices.DialupNetworking);
            Assert.True(phone.PairDevice("1234"));
            RasClient.SetDialModifier("+CBST=71,0,1");

            var call = new InternetConnectionDialUp { AccessPoint = new DialUpStation { Name = "T", PhoneNumber = "0800 123", Protocol = DialUpProtocol.P9600V110T } };
            bool? linkUp = null;
            call.OnConnectionEstablished += ok => linkUp = ok;
            call.ActivateConnectionViaBluetooth(new BluetoothConnection { Device = phone });
            Assert.False(linkUp);
            Assert.Equal("+CBST=0,0,1", RasClient.GetDialModifier());
            RasClient.DeleteDialModifier();
            BluetoothStack.Clear();
        }
    }
}
