using System;

namespace ALRINOR.Renvirio.Connections.Ras
{
	/// <summary>
	/// The packet data context of a GPRS connection: the access point it opens, as context 1 of the
	/// modem (AT+CGDCONT), and the number that dials it.
	/// </summary>
	[Serializable]
	internal class RasPDPContext
	{
		private const int c_nContextID = 1;
		private string m_strAccessPointName;

		public RasPDPContext(string strAccessPointName)
		{
			m_strAccessPointName = strAccessPointName;
		}

		/// <summary>
		/// The modem command, without its "AT", that defines the context.
		/// </summary>
		public string GetDialModifierString()
		{
			return string.Format("+CGDCONT={0},\"IP\",\"{1}\"", c_nContextID, m_strAccessPointName);
		}

		/// <summary>
		/// The number that opens the context.
		/// </summary>
		public string GetDialingString()
		{
			return string.Format("*99***{0}#", c_nContextID);
		}
	}
}
