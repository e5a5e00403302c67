using System;
using System.Collections.Generic;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	internal interface IGNSSAntenna
	{
		string Name { get; }
	}

	[Serializable]
	internal class GNSSAntenna : IGNSSAntenna
	{
		private string m_strName;

		public GNSSAntenna(string strName)
		{
			m_strName = strName;
		}

		public string Name
		{ get { return m_strName; } }
	}

	/// <summary>
	/// The antennas the engine knows by name.
	/// </summary>
	internal class GNSSAntennaFile
	{
		private readonly List<IGNSSAntenna> m_lstAntennas = new List<IGNSSAntenna>();

		public bool SearchAntennaByName(string strName, out IGNSSAntenna antenna)
		{
			antenna = m_lstAntennas.Find(a => a.Name == strName);
			return antenna != null;
		}
	}

	/// <summary>
	/// Looks for the receiver of a driver; Device is the receiver found, or null.
	/// </summary>
	internal class AntennaManager
	{
		private readonly ISurveyDeviceDriver m_Driver;

		public AntennaManager(ISurveyDeviceDriver driver)
		{
			m_Driver = driver;
		}

		public ISurveyDeviceDriver Driver
		{ get { return m_Driver; } }

		public ISurveyDevice Device { get; set; }
	}
}

namespace ALRINOR.Renvirio.GNSS
{
	using ALRINOR.Renvirio.GNSS.Devices;

	/// <summary>
	/// Shared objects of the engine.
	/// </summary>
	internal static class Utilities
	{
		private static GNSSAntennaFile m_AntennaFile;

		public static GNSSAntennaFile AntennaFile
		{
			get
			{
				if (m_AntennaFile == null)
					m_AntennaFile = new GNSSAntennaFile();
				return m_AntennaFile;
			}
		}
	}
}
