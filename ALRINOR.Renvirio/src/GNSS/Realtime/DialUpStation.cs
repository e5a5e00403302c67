using System;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// Data call settings of a dial-up call: 9600 bit/s, V.110 or V.32, 8 data bits, no parity,
	/// 1 stop bit; P9600V110T is 9600 bit/s with the modem's own V.110 setting (AT+CBST=0).
	/// </summary>
	internal enum DialUpProtocol
	{
		P9600V110N8S1,
		P9600V32N8S1,
		P9600V110T
	}

	/// <summary>
	/// A reference station reached by a dial-up data call.
	/// </summary>
	[Serializable]
	internal class DialUpStation
	{
		private Guid m_ID = Guid.NewGuid();
		private string m_strName;
		private string m_strPhoneNumber;
		private DialUpProtocol m_eProtocol;
		private DateTime m_dtModificationDate = DateTime.Now;

		public Guid ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string PhoneNumber
		{
			get { return m_strPhoneNumber; }
			set { m_strPhoneNumber = value; }
		}

		public DialUpProtocol Protocol
		{
			get { return m_eProtocol; }
			set { m_eProtocol = value; }
		}

		/// <summary>
		/// When the station was last changed; of two copies the later one wins.
		/// </summary>
		public DateTime ModificationDate
		{
			get { return m_dtModificationDate; }
			set { m_dtModificationDate = value; }
		}
	}
}
