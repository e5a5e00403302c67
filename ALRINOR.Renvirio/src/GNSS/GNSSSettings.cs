using System;
using System.Collections.Generic;
using System.IO;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.Ports;
using ALRINOR.Renvirio.Utilities;

namespace ALRINOR.Renvirio.GNSS
{
	/// <summary>
	/// The engine's settings, kept in GNSSSettings.xml in the settings folder.
	/// </summary>
	internal class GNSSSettings
	{
		private const string c_strFilename = "GNSSSettings.xml";
		private readonly string m_strPath;
		private DevicesSettings m_Devices = new DevicesSettings();
		private GeneralSettings m_General = new GeneralSettings();
		private NMEASettings m_NMEA = new NMEASettings();
		private RealtimeSettings m_Realtime = new RealtimeSettings();
		private CoordinateSystemSettings m_CoordinateSystem = new CoordinateSystemSettings();

		public GNSSSettings(string strPath)
		{
			m_strPath = strPath;
		}

		public string Path
		{ get { return m_strPath; } }

		public string Filename
		{ get { return c_strFilename; } }

		public DevicesSettings Devices
		{ get { return m_Devices; } }

		public GeneralSettings General
		{ get { return m_General; } }

		public NMEASettings NMEA
		{ get { return m_NMEA; } }

		public RealtimeSettings Realtime
		{ get { return m_Realtime; } }

		public CoordinateSystemSettings CoordinateSystem
		{ get { return m_CoordinateSystem; } }

		/// <summary>
		/// Reads the settings file; without one the settings keep their values.
		/// </summary>
		public void Load()
		{
			object[] arrSections = SettingsFile.Load<object[]>(m_strPath, c_strFilename, "GNSSSettings");
			if (arrSections == null)
				return;
			m_Devices = (DevicesSettings)arrSections[0] ?? m_Devices;
			m_General = (GeneralSettings)arrSections[1] ?? m_General;
			m_NMEA = (NMEASettings)arrSections[2] ?? m_NMEA;
			m_Realtime = (RealtimeSettings)arrSections[3] ?? m_Realtime;
			m_CoordinateSystem = (CoordinateSystemSettings)arrSections[4] ?? m_CoordinateSystem;
		}

		public void Save()
		{
			SettingsFile.Save(m_strPath, c_strFilename, "GNSSSettings", new object[] { m_Devices, m_General, m_NMEA, m_Realtime, m_CoordinateSystem });
		}

		internal class DevicesSettings
		{
			private GNSSDeviceSettings m_GNSSSettings = new GNSSDeviceSettings();

			public GNSSDeviceSettings GNSSSettings
			{ get { return m_GNSSSettings; } }
		}

		/// <summary>
		/// Which receiver driver is used, on which port, with which antenna.
		/// </summary>
		internal class GNSSDeviceSettings
		{
			private string m_strDriverType;
			private IDevicePort m_Port;
			private string m_strLastUsedAntenna = "";

			/// <summary>
			/// The driver chosen last, with the stored port set on its device; null when none was
			/// chosen or the driver is no longer there.
			/// </summary>
			public ISurveyDeviceDriver GetSurveyDeviceDriver()
			{
				if (string.IsNullOrEmpty(m_strDriverType))
					return null;
				Type type = typeof(GNSSSettings).Assembly.GetType(m_strDriverType, false);
				ISurveyDeviceDriver driver = type == null ? null : GNSSMeasurementEngine.GetSurveyDeviceDriver(type);
				if (driver != null && m_Port != null && driver.Device != null)
					driver.Device.Port = m_Port;
				return driver;
			}

			public void SetSurveyDeviceDriver(ISurveyDeviceDriver driver)
			{
				m_strDriverType = driver == null ? null : driver.GetType().FullName;
			}

			public void UpdatePort(IDevicePort port)
			{
				m_Port = port;
			}

			public string LastUsedAntenna
			{
				get { return m_strLastUsedAntenna; }
				set { m_strLastUsedAntenna = value; }
			}
		}

		internal class GeneralSettings
		{
			private double m_dCutOffAngle = 10.0;
			private SkyViewObstruction m_eObstruction = SkyViewObstruction.None;
			private bool m_bLogRawData;
			private int m_nLoggingRateKinematic = 1;

			/// <summary>Degrees above the horizon.</summary>
			public double CutOffAngle
			{
				get { return m_dCutOffAngle; }
				set { m_dCutOffAngle = value; }
			}

			public SkyViewObstruction Obstruction
			{
				get { return m_eObstruction; }
				set { m_eObstruction = value; }
			}

			/// <summary>Whether a rover also logs its epochs for points.</summary>
			public bool LogRawData
			{
				get { return m_bLogRawData; }
				set { m_bLogRawData = value; }
			}

			/// <summary>Seconds between logged epochs while moving.</summary>
			public int LoggingRateKinematic
			{
				get { return m_nLoggingRateKinematic; }
				set { m_nLoggingRateKinematic = value; }
			}
		}

		/// <summary>
		/// Seconds between NMEA messages of each kind; 0 turns a message off.
		/// </summary>
		internal class NMEASettings
		{
			private int m_nGGA = 1, m_nGLL, m_nGSA, m_nGSV, m_nRMC, m_nGGQ, m_nGST, m_nVTG;

			public int GGAInterval { get { return m_nGGA; } set { m_nGGA = value; } }

			public int GLLInterval { get { return m_nGLL; } set { m_nGLL = value; } }

			public int GSAInterval { get { return m_nGSA; } set { m_nGSA = value; } }

			public int GSVInterval { get { return m_nGSV; } set { m_nGSV = value; } }

			public int RMCInterval { get { return m_nRMC; } set { m_nRMC = value; } }

			public int GGQInterval { get { return m_nGGQ; } set { m_nGGQ = value; } }

			public int GSTInterval { get { return m_nGST; } set { m_nGST = value; } }

			public int VTGInterval { get { return m_nVTG; } set { m_nVTG = value; } }
		}

		internal class RealtimeSettings
		{
			private bool m_bAutoConnect;
			private List<Guid> m_lstProfileIDs = new List<Guid>();

			/// <summary>Whether the current profile connects when the receiver does.</summary>
			public bool AutoConnect
			{
				get { return m_bAutoConnect; }
				set { m_bAutoConnect = value; }
			}

			/// <summary>The order of the realtime profiles, by ID.</summary>
			public List<Guid> ProfileIDs
			{
				get { return m_lstProfileIDs; }
				set { m_lstProfileIDs = value; }
			}
		}

		internal class CoordinateSystemSettings
		{
			private string m_strGeoidModel;

			/// <summary>Path of the geoid model file; empty for none.</summary>
			public string GeoidModel
			{
				get { return m_strGeoidModel; }
				set { m_strGeoidModel = value; }
			}
		}
	}
}
