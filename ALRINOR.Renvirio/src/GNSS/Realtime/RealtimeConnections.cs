using System;
using System.Xml.Serialization;
using ALRINOR.Renvirio.Connections.Bluetooth;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// The source a realtime device takes its corrections from.
	/// </summary>
	internal interface IRealtimeSourceConnection
	{
	}

	/// <summary>
	/// The link between the handheld and a realtime device (modem or radio).
	/// </summary>
	internal interface IRealtimeDeviceConnection
	{
		RealtimeDeviceConnectionType Type { get; }
	}

	/// <summary>
	/// What the receiver is told about the corrections of a source.
	/// </summary>
	internal interface IRealtimeCorrectionSettings
	{
		RTKDataFormat DataFormat { get; set; }

		RTKNetworkType NetworkType { get; set; }

		/// <summary>
		/// Name of the reference station's antenna in the antenna file; empty for none.
		/// </summary>
		string ReferenceAntennaName { get; set; }
	}

	[Serializable]
	internal class RealtimeCorrectionSettings : IRealtimeCorrectionSettings
	{
		private RTKDataFormat m_eDataFormat = RTKDataFormat.RTCM3;
		private RTKNetworkType m_eNetworkType = RTKNetworkType.Default;
		private string m_strReferenceAntennaName = "";

		public RTKDataFormat DataFormat
		{
			get { return m_eDataFormat; }
			set { m_eDataFormat = value; }
		}

		public RTKNetworkType NetworkType
		{
			get { return m_eNetworkType; }
			set { m_eNetworkType = value; }
		}

		public string ReferenceAntennaName
		{
			get { return m_strReferenceAntennaName; }
			set { m_strReferenceAntennaName = value; }
		}
	}

	/// <summary>
	/// A source whose corrections come with their own settings, made with defaults on first read.
	/// </summary>
	[Serializable]
	internal abstract class CorrectionSourceConnection : IRealtimeSourceConnection
	{
		private IRealtimeCorrectionSettings m_CorrectionSettings;

		public IRealtimeCorrectionSettings RealtimeCorrectionSettings
		{
			get
			{
				if (m_CorrectionSettings == null)
					m_CorrectionSettings = new RealtimeCorrectionSettings();
				return m_CorrectionSettings;
			}
			set { m_CorrectionSettings = value; }
		}
	}

	/// <summary>
	/// Corrections from a reference station reached by a dial-up data call.
	/// </summary>
	[Serializable]
	internal class DialUpConnection : CorrectionSourceConnection
	{
		private DialUpStation m_ReferenceStation;

		public DialUpStation ReferenceStation
		{
			get { return m_ReferenceStation; }
			set { m_ReferenceStation = value; }
		}
	}

	/// <summary>
	/// Corrections received by a radio.
	/// </summary>
	[Serializable]
	internal class RadioConnection : CorrectionSourceConnection
	{
		private RadioDeviceType m_eDeviceType;

		public RadioDeviceType DeviceType
		{
			get { return m_eDeviceType; }
			set { m_eDeviceType = value; }
		}
	}

	/// <summary>
	/// A realtime device reached over Bluetooth.
	/// </summary>
	[Serializable]
	internal partial class BluetoothConnection : IRealtimeDeviceConnection
	{
		private BluetoothDevice m_Device;

		/// <summary>
		/// The paired device the realtime device is reached through; null until one is chosen.
		/// </summary>
		public BluetoothDevice Device
		{
			get { return m_Device; }
			set { m_Device = value; }
		}

		public RealtimeDeviceConnectionType Type
		{
			get { return RealtimeDeviceConnectionType.Bluetooth; }
		}
	}

	/// <summary>
	/// A realtime device on a serial port.
	/// </summary>
	[Serializable]
	internal partial class ComPortConnection : IRealtimeDeviceConnection
	{
		private string m_strPortName = "COM1";
		private int m_nBaudRate = 9600;

		public RealtimeDeviceConnectionType Type
		{
			get { return RealtimeDeviceConnectionType.ComPort; }
		}
	}

	/// <summary>
	/// The handheld's internal GSM modem.
	/// </summary>
	[Serializable]
	internal partial class InternalGSMConnection : IRealtimeDeviceConnection
	{
		public RealtimeDeviceConnectionType Type
		{
			get { return RealtimeDeviceConnectionType.InternalGSM; }
		}
	}

	/// <summary>
	/// An NTRIP caster a profile takes corrections from; of two copies the later modified wins.
	/// </summary>
	[Serializable]
	internal class RealtimeDataServer
	{
		private Guid m_ID = Guid.NewGuid();
		private DateTime m_dtModificationDate = DateTime.Now;

		public Guid ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public DateTime ModificationDate
		{
			get { return m_dtModificationDate; }
			set { m_dtModificationDate = value; }
		}
	}
}
