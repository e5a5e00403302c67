using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// Keeps the serial ports the receiver's NMEA messages are copied to (NMEAOutputPorts.xml in the
	/// settings folder) and the virtual COM port that hands them to other programs.
	/// </summary>
	internal class NMEAOutputPortManager
	{
		private const string c_strFile = "NMEAOutputPorts.xml";
		private const string c_strVirtualComPortPath = @"Drivers\VirtualComPort";
		private readonly string m_strSettingsPath;
		private List<string> m_lstLoggingPorts = new List<string>();
		private IntPtr m_hVirtualComPort = IntPtr.Zero;

		public NMEAOutputPortManager(string strPath)
		{
			m_strSettingsPath = strPath;
		}

		public List<string> LoggingPorts
		{ get { return m_lstLoggingPorts; } }

		public void Load()
		{
			m_lstLoggingPorts = SettingsFile.Load<List<string>>(m_strSettingsPath, c_strFile, "LoggingPorts") ?? new List<string>();
		}

		/// <summary>
		/// Gets the driver key of the virtual COM port and the first COM port name that is neither
		/// present on the machine nor used for NMEA output.
		/// </summary>
		public void GetVirtualComPortMapping(out string strVirtualComPortPath, out string strNextFreeComPort)
		{
			strVirtualComPortPath = c_strVirtualComPortPath;
			strNextFreeComPort = null;
			List<string> lstTaken = new List<string>(SerialPort.GetPortNames());
			lstTaken.AddRange(m_lstLoggingPorts);
			for (int i = 1; i < 10 && strNextFreeComPort == null; i++)
				if (!lstTaken.Contains("COM" + i))
					strNextFreeComPort = "COM" + i;
		}

		/// <summary>
		/// Loads the virtual COM port driver; a machine without it leaves the port inactive.
		/// </summary>
		public void ActivatePort(string strVirtualComPortPath)
		{
			if (m_hVirtualComPort == IntPtr.Zero)
				m_hVirtualComPort = GNSSMeasurementEngine.ActivateDevice(strVirtualComPortPath, 0);
		}
	}
}
