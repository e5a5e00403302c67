using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.Utilities;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// Delegates of the realtime device events.
	/// </summary>
	internal class RealtimeDeviceEvents
	{
		public delegate void OnDisconnectedEventHandler();

		public delegate void OnCorrectionDataReceivedEventHandler(byte[] Data, int DataLength);
	}

	internal interface IRealtimeDeviceEvents
	{
		event RealtimeDeviceEvents.OnDisconnectedEventHandler OnDisconnected;

		event RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler OnCorrectionDataReceived;
	}

	/// <summary>
	/// A device that brings correction data to the receiver: where the corrections come from
	/// (SourceConnection) and how the handheld reaches the device (DeviceConnection).
	/// </summary>
	internal interface IRealtimeDevice : IRealtimeDeviceEvents
	{
		IRealtimeSourceConnection SourceConnection { get; set; }

		IRealtimeDeviceConnection DeviceConnection { get; set; }

		void Connect();

		void Disconnect();

		bool IsConnected();
	}

	/// <summary>
	/// A realtime device whose connections are set by its profile. Connect brings up an internet
	/// source over the device connection; correction data that reaches the device is handed on
	/// through OnCorrectionDataReceived.
	/// </summary>
	[Serializable]
	internal class RealtimeDevice : IRealtimeDevice
	{
		private IRealtimeSourceConnection m_SourceConnection;
		private IRealtimeDeviceConnection m_DeviceConnection;
		[XmlIgnore]
		private bool m_bConnected;

		public event RealtimeDeviceEvents.OnDisconnectedEventHandler OnDisconnected;
		public event RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler OnCorrectionDataReceived;

		public IRealtimeSourceConnection SourceConnection
		{
			get { return m_SourceConnection; }
			set { m_SourceConnection = value; }
		}

		public IRealtimeDeviceConnection DeviceConnection
		{
			get { return m_DeviceConnection; }
			set { m_DeviceConnection = value; }
		}

		/// <summary>
		/// Connects the source. An internet source is activated over the device connection and
		/// counts as connected once it reports so; other sources count as connected at once.
		/// </summary>
		public virtual void Connect()
		{
			InternetConnection internet = m_SourceConnection as InternetConnection;
			if (internet == null)
			{
				m_bConnected = m_SourceConnection != null;
				return;
			}

			bool bEstablished = m_DeviceConnection == null;
			InternetConnection.OnConnectionEstablishedEventHandler evh = delegate(bool bSuccess) { bEstablished = bSuccess; };
			internet.OnConnectionEstablished += evh;
			try
			{
				if (m_DeviceConnection is BluetoothConnection)
					internet.ActivateConnectionViaBluetooth((BluetoothConnection)m_DeviceConnection);
				else if (m_DeviceConnection is InternalGSMConnection)
					internet.ActivateConnectionViaInternalModem((InternalGSMConnection)m_DeviceConnection);
				else if (m_DeviceConnection is ComPortConnection)
					internet.ActivateConnectionViaComPort((ComPortConnection)m_DeviceConnection);
			}
			finally
			{
				internet.OnConnectionEstablished -= evh;
			}
			m_bConnected = bEstablished;
			if (!m_bConnected)
				throw new IOException("The realtime source could not be connected.");
		}

		public virtual void Disconnect()
		{
			if (m_SourceConnection is InternetConnection)
				((InternetConnection)m_SourceConnection).Disconnect();
			bool bWasConnected = m_bConnected;
			m_bConnected = false;
			if (bWasConnected && OnDisconnected != null)
				OnDisconnected();
		}

		public bool IsConnected()
		{
			return m_bConnected;
		}
	}

	/// <summary>
	/// The satellite-based augmentation source: the receiver takes the corrections from the sky, so
	/// there is no link to set up.
	/// </summary>
	[Serializable]
	internal class SBASDevice : RealtimeDevice
	{
		public SBASDevice()
		{
			SourceConnection = new SBASConnection();
		}
	}

	/// <summary>
	/// Keeps the realtime devices defined on this handheld in RealtimeDeviceDefinitions.xml in the
	/// settings folder.
	/// </summary>
	internal class RealtimeDeviceManager
	{
		private const string c_strFile = "RealtimeDeviceDefinitions.xml";
		private readonly string m_strSettingsPath;
		private List<IRealtimeDevice> m_lstDevices = new List<IRealtimeDevice>();

		public RealtimeDeviceManager(string strPath)
		{
			m_strSettingsPath = strPath;
		}

		public void Load()
		{
			m_lstDevices = SettingsFile.Load<List<IRealtimeDevice>>(m_strSettingsPath, c_strFile, "RealtimeDeviceDefs") ?? new List<IRealtimeDevice>();
		}
	}

	/// <summary>
	/// Keeps the NTRIP casters in RealtimeDataServerDefinitions.xml in the settings folder.
	/// </summary>
	internal class RealtimeDataServerManager
	{
		private const string c_strFile = "RealtimeDataServerDefinitions.xml";
		private readonly string m_strSettingsPath;
		private SortedList<Guid, RealtimeDataServer> m_slstServers = new SortedList<Guid, RealtimeDataServer>();
		private bool m_bDirty;

		public RealtimeDataServerManager(string strPath)
		{
			m_strSettingsPath = strPath;
		}

		public bool IsDirty()
		{
			return m_bDirty;
		}

		public RealtimeDataServer QueryServer(Guid ID)
		{
			RealtimeDataServer server;
			return m_slstServers.TryGetValue(ID, out server) ? server : null;
		}

		public void AddServer(RealtimeDataServer server)
		{
			if (!m_slstServers.ContainsKey(server.ID))
			{
				m_bDirty = true;
				m_slstServers.Add(server.ID, server);
			}
		}

		public void UpdateServer(Guid ID, RealtimeDataServer server)
		{
			if (m_slstServers.ContainsKey(ID))
			{
				m_bDirty = true;
				m_slstServers[ID] = server;
			}
		}

		public void Load()
		{
			m_slstServers = SettingsFile.Load<SortedList<Guid, RealtimeDataServer>>(m_strSettingsPath, c_strFile, "RealtimeDataServerDefs")
				?? new SortedList<Guid, RealtimeDataServer>();
			m_bDirty = false;
		}

		public void Save()
		{
			SettingsFile.Save(m_strSettingsPath, c_strFile, "RealtimeDataServerDefs", m_slstServers);
			m_bDirty = false;
		}
	}

	/// <summary>
	/// Keeps the addresses of the Bluetooth radios paired as serial ports in
	/// PairedBluetoothDevices.xml in the settings folder, and asks the Bluetooth stack for the
	/// paired modems and radios.
	/// </summary>
	internal partial class PairedBluetoothDevicesManager
	{
		private const string c_strFile = "PairedBluetoothDevices.xml";
		private readonly string m_strSettingsPath;
		private List<string> m_lstSerialPortDevices = new List<string>();

		public PairedBluetoothDevicesManager(string strPath)
		{
			m_strSettingsPath = strPath;
		}

		/// <summary>
		/// The paired devices that offer dial-up networking (phones and modems).
		/// </summary>
		public BluetoothDevice[] GetPairedModemDevices()
		{
			using (BluetoothClient client = new BluetoothClient())
				return client.GetPairedDevices(BluetoothServices.DialupNetworking);
		}

		/// <summary>
		/// The paired radios kept as serial port devices.
		/// </summary>
		public BluetoothDevice[] GetPairedRadioDevices()
		{
			using (BluetoothClient client = new BluetoothClient())
				return Array.FindAll(client.GetPairedDevices(BluetoothServices.SerialPort), d => m_lstSerialPortDevices.Contains(d.Address));
		}

		public void AddSerialPortDevice(string strAddress)
		{
			if (!m_lstSerialPortDevices.Contains(strAddress))
				m_lstSerialPortDevices.Add(strAddress);
		}

		public void RemoveSerialPortDevice(string strAddress)
		{
			m_lstSerialPortDevices.Remove(strAddress);
		}

		public void Load()
		{
			m_lstSerialPortDevices = SettingsFile.Load<List<string>>(m_strSettingsPath, c_strFile, "PairedDevices") ?? new List<string>();
		}

		public void Save()
		{
			SettingsFile.Save(m_strSettingsPath, c_strFile, "PairedDevices", m_lstSerialPortDevices);
		}
	}

	/// <summary>
	/// Reads and writes one object of a settings file in the settings folder.
	/// </summary>
	internal static class SettingsFile
	{
		public static T Load<T>(string strFolder, string strFile, string strElement) where T : class
		{
			string strPath = Path.Combine(strFolder, strFile);
			if (!File.Exists(strPath))
				return null;
			using (FileStream stream = File.OpenRead(strPath))
			using (XmlFormatter formatter = new XmlFormatter(XmlFormatter.CreateReader(stream)))
				return (T)formatter.Deserialize(strElement, new Type[] { typeof(T) });
		}

		public static void Save(string strFolder, string strFile, string strElement, object value)
		{
			Directory.CreateDirectory(strFolder);
			using (FileStream stream = File.Open(Path.Combine(strFolder, strFile), FileMode.Create, FileAccess.Write))
			using (XmlFormatter formatter = new XmlFormatter(XmlFormatter.CreateWriter(stream)))
				formatter.Serialize(strElement, value);
		}
	}
}
