using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// The internal GSM modem is driven with AT commands on the engine's internal GSM port.
	/// </summary>
	internal partial class InternalGSMConnection
	{
		/// <summary>
		/// What the modem is set up for.
		/// </summary>
		internal enum InitializationMode
		{
			InternetGPRS,
			InternetCSDDialup
		}

		private bool m_bUseUMTS;
		[XmlIgnore]
		[NonSerialized]
		private ManualResetEvent m_evtSwitchModem;

		/// <summary>
		/// The name RAS knows the internal modem by: its port.
		/// </summary>
		public static string ModemName
		{ get { return GNSSMeasurementEngine.InternalGSMPort.PortName; } }

		/// <summary>
		/// Whether the modem is the handheld's UMTS modem.
		/// </summary>
		public bool UseUMTS
		{
			get { return m_bUseUMTS; }
			set { m_bUseUMTS = value; }
		}

		/// <summary>
		/// Set once SwitchONModem has brought the modem's port up.
		/// </summary>
		public WaitHandle WaitHandleSwitchModemONOFF
		{
			get
			{
				if (m_evtSwitchModem == null)
					m_evtSwitchModem = new ManualResetEvent(false);
				return m_evtSwitchModem;
			}
		}

		/// <summary>
		/// Opens the modem's port; throws when there is no modem on it.
		/// </summary>
		public void SwitchONModem()
		{
			((ManualResetEvent)WaitHandleSwitchModemONOFF).Reset();
			SerialPort port = GNSSMeasurementEngine.InternalGSMPort;
			if (!port.IsOpen)
				port.Open();
			((ManualResetEvent)WaitHandleSwitchModemONOFF).Set();
		}

		/// <summary>
		/// Checks that the modem answers commands.
		/// </summary>
		public void InitializeModem(InitializationMode eMode)
		{
			if (!IsOK(SendCommand("AT", 2000)))
				throw new IOException("The internal modem does not answer (" + eMode + ").");
		}

		/// <summary>
		/// Defines the packet data context; the command comes with its "AT".
		/// </summary>
		public void SetPDPContext(string strCommand)
		{
			if (!IsOK(SendCommand(strCommand, 2000)))
				throw new IOException("The internal modem refused the PDP context.");
		}

		/// <summary>
		/// True when the SIM waits for its PIN.
		/// </summary>
		public bool IsPINRequired()
		{
			return SendCommand("AT+CPIN?", 2000).IndexOf("SIM PIN", StringComparison.Ordinal) >= 0;
		}

		/// <summary>
		/// Sends a command line and returns the modem's reply lines up to its final result (OK or an
		/// error), or what came until the timeout in milliseconds.
		/// </summary>
		public string SendCommand(string strCommand, int nTimeout)
		{
			SerialPort port = GNSSMeasurementEngine.InternalGSMPort;
			if (!port.IsOpen)
				port.Open();
			port.DiscardInBuffer();
			port.Write(strCommand + "\r");
			StringBuilder sbReply = new StringBuilder();
			DateTime dtEnd = DateTime.Now.AddMilliseconds(nTimeout);
			while (DateTime.Now < dtEnd)
			{
				string strLine;
				try
				{
					strLine = port.ReadLine().Trim();
				}
				catch (TimeoutException)
				{
					break;
				}
				if (strLine.Length == 0 || strLine == strCommand)
					continue;
				sbReply.AppendLine(strLine);
				if (strLine == "OK" || strLine == "ERROR" || strLine.StartsWith("+CME ERROR") || strLine == "NO CARRIER")
					break;
			}
			return sbReply.ToString();
		}

		/// <summary>
		/// Closes the modem's port so that RAS can dial through it.
		/// </summary>
		public void CloseModemPort()
		{
			SerialPort port = GNSSMeasurementEngine.InternalGSMPort;
			if (port.IsOpen)
				port.Close();
		}

		private static bool IsOK(string strReply)
		{
			return strReply.TrimEnd().EndsWith("OK", StringComparison.Ordinal);
		}
	}
}
