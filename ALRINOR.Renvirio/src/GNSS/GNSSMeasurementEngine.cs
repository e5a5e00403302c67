using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;

using ALRINOR.Renvirio;
using ALRINOR.Renvirio.Exceptions;
using ALRINOR.Renvirio.CoordinateSystem;
using ALRINOR.Renvirio.Forms;
using ALRINOR.Renvirio.Ports;
using ALRINOR.Renvirio.Devices;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.GNSS.NMEA;
using ALRINOR.Renvirio.SurveyDeviceDrivers;
using ALRINOR.Renvirio.Wizards;
using ALRINOR.Renvirio.Wizards.DialUp;
using ALRINOR.Renvirio.Wizards.Internet;
using ALRINOR.Renvirio.Wizards.RadioWizard;
using ALRINOR.Renvirio.Wizards.InternalGSMModem;

using log4net;
using log4net.Config;
using log4net.Appender;

namespace ALRINOR.Renvirio.GNSS
{
	/// <summary>
	/// This class defines the external interface of the mincom.GNSS engine.
	/// </summary>
	internal static partial class GNSSMeasurementEngine
	{
		#region Internal Version information

		internal class VersionInfo
		{
			private System.DateTime m_dtCCPExpirationDate;

			internal VersionInfo()
			{ }

			internal string Version
			{ get { return Renvirio.Product.Info(ApplicationType).Version; } }

			internal System.DateTime ReleaseDate
			{ get { return Renvirio.Product.Info(ApplicationType).ReleaseDate; } }

			internal System.DateTime CCPExpirationDate
			{ get { return m_dtCCPExpirationDate; } set { m_dtCCPExpirationDate = value; } }

		}

        internal class LicenseInfo
        {
            internal LicenseInfo(ProductType eProdType, LicenseType eLicType, DateTime dtExpDate)
            {
                m_eProductType = eProdType;
                m_eLicenseType = eLicType;
                m_dtExpiryDate = dtExpDate;
            }

            internal ProductType Product
            { 
                get { return m_eProductType; }
                set { m_eProductType = value;}
            }

            internal LicenseType LicenseType
            {
                get { return m_eLicenseType; }
                set { m_eLicenseType = value; }
            }

            internal DateTime ExpiryDate
            {
                get { return m_dtExpiryDate; }
                set { m_dtExpiryDate = value; }
            }


            private ProductType	m_eProductType;
            private LicenseType m_eLicenseType;
            private DateTime	m_dtExpiryDate;
        }
		#endregion

		#region "Declarations and Imports"

		private const int c_nTimerInterval = 5000;
		private const int c_nReconnectTimeOut = 30000;
        private const string c_strSbasProfileName = "SBAS";
		private const string c_strDriverLogFile = "GNSSDriverCom.log";

		private const int CSIDL_COMMON_DOCUMENTS = 0x002E;
		private const int SYNCHRONIZE = 0x00100000;
		private const int MUTANT_QUERY_STATE = 0x0001;
		private const int STANDARD_RIGHTS_REQUIRED = 0x000F0000;
		private const int MUTEX_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE | MUTANT_QUERY_STATE;

		private static IntPtr	m_hwndParent;
		private static Options	m_eOptions = Options.None;
		private static ProductType m_eProductType = ProductType.None;
		private static LicenseType					m_eLicenseType = LicenseType.None;
		private static System.DateTime				m_dtExpirationDate = new System.DateTime();
		private static bool m_bConnecting = false;
		private static bool m_bCfgFileExists = false;
		private static bool m_bDisconnecting = false;
		private static bool m_bIsRTKConnected = false;
		private static bool m_bShowConnStatusForm = false;
		private static bool m_bReceivingCorrections = false;
		private static bool m_bInformRTKDisconnected = false;
		private static bool m_bEngineReady = false;
		private static bool m_bGNSSDeviceSet = false;
		private static string m_strSettingsPath = null;

		private static IGNSSDevice			m_GNSSDevice = null;
		private static GNSSSettings			m_GNSSSettings = null;
		private static GNSSStatusBar		m_StatusBar = null;
		private static ISurveyDeviceDriverFactory m_surveyDeviceDriverFactory = null;
		private static ISpatialReference	m_SpatialReference = null;
		private static SerialPort			m_spIntGsmModem = null;

		private static GNSSDataLogger		m_GNSSDataLogger = null;
		private static VersionInfo			m_VersionInfo = new VersionInfo();
		private static ALRINOR.Renvirio.ProductType	m_eApplicationType = ALRINOR.Renvirio.ProductType.MincomGNSS;
		private static List<LicenseInfo>	m_lstLicenseInfo = new List<LicenseInfo>();
		private static List<LicenseInfo>	m_lstMaintenanceInfo = new List<LicenseInfo>();

		private static IRealtimeProfile m_rtProfile = null;
		private static RealtimeProfileManager m_ProfileManager = null;
		private static DialUpStationManager m_DialUpStationManager = null;
		private static RealtimeDeviceManager m_RealtimeDeviceManager = null;
		private static NMEAOutputPortManager m_nmeaOutputPortManager = null;
		private static RealtimeDataServerManager	m_RealtimeDataServerManager = null;
		private static PairedBluetoothDevicesManager	m_PairedBTDevicesManager = null;

		private static System.DateTime		m_dtDisconnectTime = System.DateTime.Now;
		private static System.DateTime		m_dtRTKReceivedTime = System.DateTime.Now;
		private static System.Threading.Timer	m_thrdTimer = null;
		private static System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
		private static RealtimeDeviceEvents.OnDisconnectedEventHandler m_evhOnRTKDeviceDisconnected;
		private static RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler m_evhOnCorrectionDataReceived;
		private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		//Dll imports
		[DllImport("kernel32")]
		public static extern int CloseHandle(IntPtr hnd);

        [DllImport("kernel32.dll")]
        public static extern Int32 OpenMutex(Int32 dwDesiredAccess, Int32 bInheritHandle, string lpName);

        [DllImport("coredll.dll")]
        public static extern Int32 SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, Int32 nFolder, Int32 fCreate);

		#endregion

		/// <summary>
		/// Static constructor
		/// </summary>
		static GNSSMeasurementEngine()
		{
            try
            {
                // The "\.\" segment resolves to the same directory, so the path is the
                // application-data folder plus the company folder.
                string strRootName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\.\\" + "Alrinor Geosystems" + "\\";
                string fullfilepath = strRootName + System.AppDomain.CurrentDomain.FriendlyName;

                // Without ".exe" in the app-domain name, the constructor returns here. That leaves
                // m_strSettingsPath null and also skips the timer and handler creation below.
                int k = fullfilepath.IndexOf(".exe");
                if (k < 0)
                    return;

                m_bCfgFileExists = System.IO.File.Exists(fullfilepath.Replace(".exe", ".log.config"));
                m_strSettingsPath = strRootName + @"Renvirio\Settings";
            }
            catch
            {
            }


			System.Threading.TimerCallback TimerDelegate = new System.Threading.TimerCallback(TimerTick);
			// The timer is created disabled and is armed only through ResetTimer.
			m_thrdTimer = new System.Threading.Timer(TimerDelegate, null, Timeout.Infinite, Timeout.Infinite);

			// The handlers are kept as fields so the exact same delegate instances can be removed
			// again.
			m_evhOnRTKDeviceDisconnected = new RealtimeDeviceEvents.OnDisconnectedEventHandler(RealtimeDevice_OnDisconnected);
			m_evhOnCorrectionDataReceived = new RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler( RealtimeDevice_OnCorrectionDataReceived);
		}

		#region "Device Methods"

		/// <summary>
		/// Returns true if a config file for logging exists
		/// </summary>
		internal static bool LogfileRequired
		{ get { return m_bCfgFileExists; } }

		/// <summary>
		/// Gets the logfile path
		/// </summary>
		internal static string LogfilePath
		{
			get 
			{
                // The directory is created on every read. A failure is ignored and the path is
                // still returned.
                string strRootName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                strRootName += "\\.\\" + "Alrinor Geosystems" + "\\" + @"Renvirio\Logging\Logs\";

                try
                {
                    System.IO.Directory.CreateDirectory(strRootName);
                }
                catch 
                {
                }

                return strRootName;
			}
		}

		/// <summary>
		/// Gets a driver for the passed Type.
		/// </summary>
		/// <param name="t">The type of the desired driver.</param>
		/// <returns>The driver having the passed type; otherwise, null.</returns>
		internal static ISurveyDeviceDriver GetSurveyDeviceDriver(Type t)
		{
            ISurveyDeviceDriver SurveyDeviceDriver = null;

            try
            {
                IList<ISurveyDeviceDriver> Drivers = SurveyDeviceDriverFactory.GetDrivers(SurveyDeviceDriverType.GNSS);

                // The loop stops at the first driver whose runtime type equals t exactly. A
                // subclass does not match.
                for (int i = 0; i < Drivers.Count && SurveyDeviceDriver == null; i++)
                {
                    SurveyDeviceDriver = Drivers[i];
                    if (SurveyDeviceDriver.GetType() != t)
                        SurveyDeviceDriver = null;
                }
            }

            catch (Exception)
            {
            }

			return SurveyDeviceDriver;
		}

		/// <summary>
		/// Gets the first available driver for the passed device.
		/// </summary>
		/// <param name="surveyDevice">The survey device.</param>
		internal static ISurveyDeviceDriver GetSurveyDeviceDriver(ISurveyDevice surveyDevice)
		{
            ISurveyDeviceDriver SurveyDeviceDriver = null;

            try
            {
                if (surveyDevice != null)
                {
                    IList<ISurveyDeviceDriver> Drivers = SurveyDeviceDriverFactory.GetDrivers(SurveyDeviceDriverType.GNSS);

                    for (int i = 0; i < Drivers.Count && SurveyDeviceDriver == null; i++)
                    {
                        SurveyDeviceDriver = Drivers[i];
                        if (SurveyDeviceDriver.Device != surveyDevice)
                            SurveyDeviceDriver = null;
                    }
                }
            }

            catch (Exception)
            {
            }

			return SurveyDeviceDriver;
		}

		/// <summary>
		/// Resets the physical device. It will be detected on the next getter operation.
		/// </summary>
		internal static void ResetDevice()
		{
			m_bGNSSDeviceSet = false;

			ISurveyDeviceDriver surveyDeviceDriverSettingsDevice = Settings.Devices.GNSSSettings.GetSurveyDeviceDriver();
			if (surveyDeviceDriverSettingsDevice == null)
				throw new Exception("Survey device driver not found!");

			SetDevice(surveyDeviceDriverSettingsDevice.Device);
		}

		/// <summary>
		/// Sets the specified survey device.
		/// </summary>
		/// <param name="surveyDevice">The survey device.</param>
		internal static void SetDevice(ISurveyDevice surveyDevice)
		{
			// Check if the previous device is an GNSS and if so, disconnect it
			// and get its antenna height
			double dAntHgt = double.NaN;
			if (m_GNSSDevice != null)
			{
				if (m_GNSSDevice.IsConnected())
					m_GNSSDevice.Disconnect();

				if (m_GNSSDevice is IGNSSPositioningSystem)
					dAntHgt = ((IGNSSPositioningSystem)m_GNSSDevice).AntennaHeight;
			}

			// Unregister Old GNSS Device Events
			UnregisterDeviceEvents(m_GNSSDevice);

			// The flag is set before setup so the Device getter, when called from inside
			// SetupDevice, does not select a device again.
			m_bGNSSDeviceSet = true;
			m_GNSSDevice = surveyDevice as IGNSSDevice;

			// Set the Antenna height
			if (!double.IsNaN(dAntHgt) && m_GNSSDevice is IGNSSPositioningSystem)
			{
				((IGNSSPositioningSystem)m_GNSSDevice).AntennaHeight = dAntHgt;
			}

			// Setup USB port for CFGDevices if no port is set.
			if (m_GNSSDevice != null && m_GNSSDevice.Port == null)
			{
				// A device without a port gets a USB port.
				m_GNSSDevice.Port = new USBPort();
			}

			// Setup the logger
			try { DataLogger.Device = m_GNSSDevice; }
            catch (Exception ex) { log.Debug("Setup raw data logger: " + ex.Message); }


			RegisterDeviceEvents(m_GNSSDevice);

			SetupDevice(m_GNSSDevice);

			if(m_StatusBar != null)
				m_StatusBar.OnDeviceChanged(m_GNSSDevice);
		}

		/// <summary>
		/// Gets/Sets the spatial reference object of the internal geometric object manager
		/// </summary>
		internal static ISpatialReference SpatialReference
		{
			get { return m_SpatialReference; }
			set { m_SpatialReference = value; }
		}

		/// <summary>
		/// Gets/Sets the GNSS survey device.
		/// </summary>
		internal static IGNSSDevice Device
		{
			get
			{
				// Lazy selection: the device comes from the settings, or falls back to the GS0506
				// driver, which is then written back into the settings.
				if (!m_bGNSSDeviceSet)
				{
					ISurveyDeviceDriver surveyDeviceDriverSettingsDevice = Settings.Devices.GNSSSettings.GetSurveyDeviceDriver();
					if (surveyDeviceDriverSettingsDevice == null)
					{
                        // At initialization, the GNSS device will have to be the GS0506-B by default.
                        // If some devices changed the default while working on them, update the settings to default.
                        Type t = typeof(SurveyDeviceDriverGG02);
                        // The second assignment replaces the first, so the GS0506 driver is the
                        // one used.
                        t = typeof(SurveyDeviceDriverGS0506);
                        surveyDeviceDriverSettingsDevice = GetSurveyDeviceDriver(t);

                        Settings.Devices.GNSSSettings.SetSurveyDeviceDriver(surveyDeviceDriverSettingsDevice);
                    }

					SetDevice(surveyDeviceDriverSettingsDevice.Device);
				}

				return m_GNSSDevice;
			}
			set
			{
				// The driver lookup is by device identity. The choice is persisted before the
				// device is switched.
				ISurveyDevice surveyDevice = value;

				ISurveyDeviceDriver surveyDeviceDriver = GetSurveyDeviceDriver(surveyDevice);
				if (surveyDeviceDriver == null)
					throw new Exception("No survey device driver registered for this survey device!");

				Settings.Devices.GNSSSettings.SetSurveyDeviceDriver(surveyDeviceDriver);
				Settings.Save();

				SetDevice(surveyDevice);
			}
		}
		
		/// <summary>
		/// Gets/Sets the GNSS Version Information.
		/// </summary>
		internal static VersionInfo Version
		{
			get { return m_VersionInfo; }
			set { m_VersionInfo = value; }
		}

        /// <summary>
        /// Gets/Sets the Application Type
        /// </summary>
        internal static ALRINOR.Renvirio.ProductType ApplicationType
        {
            get { return m_eApplicationType; }
            set 
            { 
                m_eApplicationType = value;
                // Choosing RoverGNSS activates the virtual COM port reported by the NMEA port
                // manager.
                if(m_eApplicationType == ProductType.RoverGNSS)
                {
                    String strVirtualComPortPath, strNextFreeComPort;
                    NMEAOutputPortManager.GetVirtualComPortMapping(out strVirtualComPortPath, out strNextFreeComPort);
                    NMEAOutputPortManager.ActivatePort(strVirtualComPortPath);
                }
            }
        }
		#endregion

		#region Properties

		/// <summary>
		/// Gets the survey device driver factory.
		/// </summary>
		internal static ISurveyDeviceDriverFactory SurveyDeviceDriverFactory
		{
			get
			{
                if (m_surveyDeviceDriverFactory == null)
                {
                    m_surveyDeviceDriverFactory = new SurveyDeviceDriverFactory();
                }
                return m_surveyDeviceDriverFactory;
			}
		}

		/// <summary>
		///	Gets/Sets the GNSS settings
		/// </summary>
		internal static GNSSSettings Settings
		{
			get
			{
				if(m_GNSSSettings == null)
					m_GNSSSettings = new GNSSSettings(m_strSettingsPath);
				return m_GNSSSettings;
			}
			set { m_GNSSSettings = value; }
		}

		internal static GNSSStatusBar StatusBar
		{
			get
			{
                if (m_StatusBar == null)
                {
                    m_StatusBar = new GNSSStatusBar(m_hwndParent);
                }
				return m_StatusBar;
			}
		}

		internal static GNSSDataLogger DataLogger
		{
			get
			{
				if (m_GNSSDataLogger == null)
					m_GNSSDataLogger = new GNSSDataLogger();
				return m_GNSSDataLogger;
			}
		}

		internal static SerialPort InternalGSMPort
		{
			get
			{
				if (m_spIntGsmModem == null)
				{
					string strPortname = "";
						strPortname = "COM3";
					// The internal GSM modem uses COM3 at 115200 baud, 8-bit ASCII lines ending in
					// CR LF, with 2 s read and write timeouts.
					m_spIntGsmModem = new SerialPort(strPortname);
					m_spIntGsmModem.BaudRate = 115200;
					m_spIntGsmModem.Handshake = Handshake.None;
					m_spIntGsmModem.NewLine = "\r\n";
					m_spIntGsmModem.Encoding = Encoding.ASCII;

					m_spIntGsmModem.WriteTimeout = 2000;
					m_spIntGsmModem.ReadTimeout = 2000;
				}
				return m_spIntGsmModem;
			}
		}

		/// <summary>
		/// Gets/Sets the culture in which resources are being used
		/// </summary>
		internal static System.Globalization.CultureInfo CurrentUICulture
		{ get { return Resource.Culture; } set { Resource.Culture = value; } }

		/// <summary>
		/// Gets the Real Time profile manager (Ints. Radio, Ext. Radio)
		/// </summary>
		internal static RealtimeProfileManager ProfileManager
		{
			get
			{
				if (m_ProfileManager == null)
					m_ProfileManager = new RealtimeProfileManager(m_strSettingsPath);
				return m_ProfileManager;
			}
		}

		/// <summary>
		/// Gets the Real Time profile manager (Dial up)
		/// </summary>
		internal static DialUpStationManager DialUpStationManager
		{
			get
			{
				if (m_DialUpStationManager == null)
					m_DialUpStationManager = new DialUpStationManager(m_strSettingsPath);
				return m_DialUpStationManager;
			}
		}

		internal static NMEAOutputPortManager NMEAOutputPortManager
		{
			get
			{
				if (m_nmeaOutputPortManager == null)
					m_nmeaOutputPortManager = new NMEAOutputPortManager(m_strSettingsPath);
				return m_nmeaOutputPortManager;
			}
		}

		/// <summary>
		/// Gets the Real Time device manager
		/// </summary>
		internal static RealtimeDeviceManager RealtimeDeviceManager
		{
			get
			{
				if (m_RealtimeDeviceManager == null)
					m_RealtimeDeviceManager = new RealtimeDeviceManager(m_strSettingsPath);
				return m_RealtimeDeviceManager;
			}
		}

		/// <summary>
		/// Gets the Real Time Data Server manager
		/// </summary>
		internal static RealtimeDataServerManager RealtimeDataServerManager
		{
			get
			{
				if (m_RealtimeDataServerManager == null)
					m_RealtimeDataServerManager = new RealtimeDataServerManager(m_strSettingsPath);
				return m_RealtimeDataServerManager;
			}
		}

		/// <summary>
		/// Gets the Paired Bluetooth Devices Manager
		/// </summary>
		internal static ALRINOR.Renvirio.GNSS.Realtime.PairedBluetoothDevicesManager PairedBluetoothDevicesManager
		{
			get
			{
				if (m_PairedBTDevicesManager == null)
					m_PairedBTDevicesManager = new PairedBluetoothDevicesManager(m_strSettingsPath);
				return m_PairedBTDevicesManager;
			}
		}
		#endregion

		/// <summary>
		/// Returns true if the engine was ready
		/// </summary>
		internal static bool IsEngineReady()
		{
			return m_bEngineReady;
		}

		/// <summary>
		/// Returns true if the app. is licensed to start measurement engine
		/// </summary>
		internal static bool IsLicensed()
		{
			// Licensed means a Rover or Mincom product with a Full, Trial or Demo licence. Any
			// other combination, including None, is rejected.
			return (((m_eProductType == ProductType.RoverGNSS) ||
				(m_eProductType == ProductType.MincomGNSS)) &&
				((m_eLicenseType == LicenseType.Full) ||
				(m_eLicenseType == LicenseType.Trial) ||
				(m_eLicenseType == LicenseType.Demo)));
		}

		/// <summary>
		/// Shows the about dialog box
		/// </summary>
		internal static void ShowAboutDialog()
		{
            AboutDialog dlgAbout = new AboutDialog(ApplicationType);
            dlgAbout.ShowDialog();
		}

		internal static DialogResult ShowSettingsDialog(Form Owner)
		{
			if(!IsLicensed())
				throw new Exception(Resource.MsgLicenseNotValid);

			DialogResult dlgResult = DialogResult.None;

			try
			{
				// Auto redock is turned off while the dialog is open and turned back on in
				// finally. Errors from the dialog are swallowed, and the result then stays None.
				if(StatusBar != null)
					StatusBar.AutoRedock = false;

                GNSSSettingsDialog dlgSettngs = new GNSSSettingsDialog(Settings, ApplicationType);
				if(Owner != null)
					dlgSettngs.Owner = Owner;
				dlgResult = dlgSettngs.ShowDialog();
			}
            
            catch (Exception) { }
			
			finally
			{
				//bring statusbar in front
				BringStatusBarToFront();
				
				if (StatusBar != null)
					StatusBar.AutoRedock = true;
			}

			return dlgResult;
		}

		internal static bool SearchAntenna()
		{
			bool bResult = false;

			try
			{
				ISurveyDeviceDriver surveyDeviceDriverSettingsDevice = Settings.Devices.GNSSSettings.GetSurveyDeviceDriver();
				// Embedded receivers have no antenna to search for.
				if (surveyDeviceDriverSettingsDevice == null || surveyDeviceDriverSettingsDevice.IsDeviceEmbedded())
					return false;

				AntennaManager antmgr = new AntennaManager(surveyDeviceDriverSettingsDevice);
				SelectAntennaDialog dlgAntenna = new SelectAntennaDialog(antmgr);
				if (DialogResult.OK == dlgAntenna.Show())
				{
					if (antmgr.Device != null)
					{
						bResult = true;
						// The port of the found device is stored before Device is read, so the
						// device obtained there connects on that port.
						Settings.Devices.GNSSSettings.UpdatePort((antmgr.Device).Port);
						Settings.Save();

						IGNSSDevice gnssDevice = GNSSMeasurementEngine.Device;
						if (gnssDevice != null)
							gnssDevice.Connect();
					}
				}
			}
            catch (Exception ex)
            {
                bResult = false;
                log.Debug("Exception: Message: " + ex.Message + " Message: " + ex.StackTrace);
                throw ex;
            }

			return bResult;
		}

		internal static void SetupDevice(IGNSSDevice gnssDevice)
		{
			if (gnssDevice == null)
				return;

			//Licensing ..
			try
			{
				// Each step below has its own try block, so a failure in one still lets the rest
				// of the device setup run.
				if (gnssDevice is IAlrinorLicense)
				{
					((IAlrinorLicense)gnssDevice).SetLicense(m_eProductType,	//Product Type
									m_eLicenseType,	//License Type
									m_eOptions, //Options
									m_dtExpirationDate);//Expiration Date
				}
			}
			catch (Exception ex)
			{
				log.DebugFormat("Exception when setting the license. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
			}

			//Antenna ...
			try
			{
				gnssDevice.RoverAntenna = new GNSSAntenna(GNSSMeasurementEngine.Settings.Devices.GNSSSettings.LastUsedAntenna);
			}
			catch (Exception ex)
			{
				log.DebugFormat("Exception when setting the rover antenna. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
			}


			//NMEA
            try
            {
                if (gnssDevice is INMEAMessagingSystem)
                {
                    INMEAMessagingSystem nmea_device = ((INMEAMessagingSystem)(gnssDevice));
                    nmea_device.LoggingPorts = NMEAOutputPortManager.LoggingPorts;

                    nmea_device.SetLoggingRate(NMEAMessageType.GGA, Settings.NMEA.GGAInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.GLL, GNSSMeasurementEngine.Settings.NMEA.GLLInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.GSA, GNSSMeasurementEngine.Settings.NMEA.GSAInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.GSV, GNSSMeasurementEngine.Settings.NMEA.GSVInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.RMC, GNSSMeasurementEngine.Settings.NMEA.RMCInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.GGQ, GNSSMeasurementEngine.Settings.NMEA.GGQInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.GST, GNSSMeasurementEngine.Settings.NMEA.GSTInterval);
					nmea_device.SetLoggingRate(NMEAMessageType.VTG, Settings.NMEA.VTGInterval);
				}
			}
			catch (Exception ex)
			{
				log.DebugFormat("Exception when setting the NMEA logging rates. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
			}

			//Geiod Model ...
			try
			{
                if (gnssDevice is ICoordinateSystemSupport)
                {
                    string strGeoidModel = GNSSMeasurementEngine.Settings.CoordinateSystem.GeoidModel;
                    // The geoid model is applied only when the configured file exists.
                    if (!String.IsNullOrEmpty(strGeoidModel) && File.Exists(strGeoidModel))
                    {
                        AppUtilities.SetGeoidModelOnDevice((ICoordinateSystemSupport)gnssDevice, strGeoidModel);
                    }
                }
			}
			catch (Exception ex)
			{
				log.DebugFormat("Exception when setting the geoid model. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
			}

			//Sat. Cutoff Angle and Skyview Configuration
			try
			{
				if (gnssDevice is IGNSSDeviceConfiguration)
				{
					IGNSSDeviceConfiguration gnssDeviceConfiguration = (IGNSSDeviceConfiguration)gnssDevice;
					// Values are written only when they differ from the device, which avoids
					// needless device commands.
					if (GNSSMeasurementEngine.Settings.General.CutOffAngle != gnssDeviceConfiguration.CutOffAngle)
					{
						try
						{
                            gnssDeviceConfiguration.CutOffAngle = GNSSMeasurementEngine.Settings.General.CutOffAngle;
						}
						catch (Exception ex)
						{
							log.DebugFormat("Exception when setting the cut-off-angle. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
						}
					}

					if (GNSSMeasurementEngine.Settings.General.Obstruction != gnssDeviceConfiguration.SkyViewConfiguration)
					{
						try
						{
                            gnssDeviceConfiguration.SkyViewConfiguration = GNSSMeasurementEngine.Settings.General.Obstruction;
							// Pauses one second after changing the sky view before the device
							// value is read back.
							Thread.Sleep(TimeSpan.FromSeconds(1));
						}
						catch (Exception ex)
						{
							log.DebugFormat("Exception when setting the skyview configuration. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
							// A failed sky-view write resets the device.
							gnssDevice.Reset();
						}

						// If the device did not take the requested value, the settings adopt the
						// device's value and are saved.
						if (GNSSMeasurementEngine.Settings.General.Obstruction != gnssDeviceConfiguration.SkyViewConfiguration)
						{
							GNSSMeasurementEngine.Settings.General.Obstruction = gnssDeviceConfiguration.SkyViewConfiguration;
							GNSSMeasurementEngine.Settings.Save();
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.DebugFormat("Exception in SetupDevice. Msg: {0} Stack: {1}", ex.Message, ex.StackTrace);
			}
		}



        /// <summary>
        /// Starts up the measurement engine
        /// </summary>
        internal static void Startup(IntPtr hwndParent, int LCID)
        {
            try
            {
                //IF the engine is ready simply return from here 
                if (IsEngineReady())
                    return;

                // The virtual COM port is activated even before the licence check. Shutdown
                // deactivates it using this handle.
                m_hVirtualComPortInternal = ActivateDevice(c_strVirtualComPortPathInternal, 0);

                // Check to see if product is licensed or not
                if (!IsLicensed())
                    throw new Exception(Resource.MsgLicenseNotValid);

                //Assign parent handle
                m_hwndParent = hwndParent;

                // Set culture
                if (LCID != 0)
                {
                    try
                    {
                        CurrentUICulture = new CultureInfo(LCID);
                    }
                    catch (Exception ex)
                    {
                        log.Error("UICultureInfo not set correctly. Exception: " + ex.Message);
                    }
                }

                // Create folders recursively all settings folder structure
                if (!System.IO.Directory.Exists(m_strSettingsPath))
                    System.IO.Directory.CreateDirectory(m_strSettingsPath);


                // Set AutoConnect as TRUE for first startup
                // This way device can connect to RTK automatically on very first time use
                string strSourceFile = Settings.Path + "\\.\\" + Settings.Filename;
                // AutoConnect is defaulted only when no settings file exists yet. An existing
                // file's value then comes from Load.
                if (!File.Exists(strSourceFile))
                {
                    Settings.Realtime.AutoConnect = true;
                }

                try
                {
                    Settings.Load();
                }
                catch (Exception ex)
                {
                    log.Debug("Exception in Settings.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
                }


                try
                {
                    DialUpStationManager.Load();
                }
                catch (Exception ex)
                {
                    log.Debug("Exception in DialUpStationManager.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
                }

				try
				{
					RealtimeDataServerManager.Load();
				}
				catch (Exception ex)
				{
					log.Debug("Exception in RealtimeDataServerManager.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
				}

                try
                {
                    RealtimeDeviceManager.Load();
                }
                catch (Exception ex)
                {
                    log.Debug("Exception in RealtimeDeviceManager.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
                }

				try
				{
					PairedBluetoothDevicesManager.Load();
				}
				catch (Exception ex)
				{
					log.Debug("Exception in PairedBluetoothDevicesManager.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
				}

				try
				{
					NMEAOutputPortManager.Load();
				}
				catch (Exception ex)
				{
					log.Debug("Exception in NMEAOutputPortManager.Load(). Message: " + ex.Message + " Stack: " + ex.StackTrace);
				}

				ProfileManager.OnCurrentProfileChanged += new RealtimeProfileManagerEvents.OnCurrentProfileChangedEventHandler(ProfileManager_OnCurrentProfileChanged);
                try
                {
                    ProfileManager.LoadProfiles();

                    // With no profiles, the SBAS profile becomes the only one and is made current.
                    // Otherwise it is only added if missing, and the current profile is kept.
                    if (ProfileManager.Count <= 0)
                    {
                        CreateSBASProfile();

                        ProfileManager.CurrentProfile = ProfileManager[0];
                    }
                    else
                    {
                        CreateSBASProfile();
                    }
                }
                catch (Exception ex)
                {
                    log.Debug("Exception: Message: " + ex.Message + " Stack: " + ex.StackTrace);
                }

                for (int i = 0; i < ProfileManager.Count; ++i)
                {
                    IRealtimeDevice rtDevice = ProfileManager[i].Device;
                    if (rtDevice != null)
                    {

						try
						{
							if (rtDevice.SourceConnection is DialUpConnection)
							{
								DialUpConnection dialupConn = (DialUpConnection)rtDevice.SourceConnection;

								DialUpStation ds = dialupConn.ReferenceStation;
								if (ds != null)
								{
									DialUpStation dus = DialUpStationManager.QueryStation(ds.ID);
									if (dus == null)
									{
										DialUpStationManager.AddStation(ds);
									}
									else
									{
										// The copy with the later modification date wins. A newer
										// profile copy updates the manager; otherwise the profile
										// adopts the manager's copy and is saved.
										if (ds.ModificationDate.CompareTo(dus.ModificationDate) > 0)
										{
											DialUpStationManager.UpdateStation(ds.ID, ds);
										}
										else
										{
											dialupConn.ReferenceStation = dus;
											ProfileManager[i].Save();
										}
									}
								}
							}

							else if (rtDevice.SourceConnection is InternetConnection)
							{
								InternetConnection internetConn = (InternetConnection)rtDevice.SourceConnection;

								RealtimeDataServer server = internetConn.Server;
								if (server != null)
								{
									RealtimeDataServer dataServer = RealtimeDataServerManager.QueryServer(server.ID);
									if (dataServer == null)
									{
										RealtimeDataServerManager.AddServer(server);
									}
									else
									{
                                        if (server.ModificationDate.CompareTo(dataServer.ModificationDate) > 0)
                                        {
                                            RealtimeDataServerManager.UpdateServer(server.ID, server);
                                        }
                                        else
                                        {
                                            internetConn.Server = dataServer;
                                            ProfileManager[i].Save();
                                        }
                                    }
								}
							}
						}
						catch (Exception ex)
						{
							log.Debug("Exception: Message: " + ex.Message + " Stack: " + ex.StackTrace);
						}

						if (DialUpStationManager.IsDirty())
							DialUpStationManager.Save();

						if (RealtimeDataServerManager.IsDirty())
							RealtimeDataServerManager.Save();
					}
				}

				try
				{
					// This runs after CreateSBASProfile inserted at index 0, so the stored ID
					// order is re-applied over that insertion.
					ProfileManager.RearrangeProfileList(Settings.Realtime.ProfileIDs);
				}
				catch (Exception ex)
				{
					log.Debug("Exception: Message: " + ex.Message + " Stack: " + ex.StackTrace);
				}

				DataLogger.LoggingRateKinematic = Settings.General.LoggingRateKinematic;
				// The engine is marked ready only after every step has run. Load failures are
				// logged and do not block startup; Startup becomes a no-op once this is set.
				m_bEngineReady = true;

			}
            catch (Exception ex)
            {
                log.Debug("Exception: Message: " + ex.Message + " Stack: " + ex.StackTrace);
                throw ex;
            }

        }

        /// <summary>
        /// Shuts down the measurement engine
        /// </summary>
        internal static void Shutdown()
        {
            // The engine is marked not ready first, so a later Startup reloads everything.
            m_bEngineReady = false;
            DisconnectDevices();

            if (m_StatusBar != null)
            {
                m_StatusBar.Close();
                m_StatusBar = null;
            }

            try
            {
                if (m_GNSSDataLogger != null && m_GNSSDataLogger.IsLogging())
                {
                    m_GNSSDataLogger.StopLogging();
                    // The logger is released only when it was logging. Otherwise the instance is
                    // kept.
                    m_GNSSDataLogger = null;
                }
            }
            catch { }

            try
            {
                if (m_hVirtualComPortInternal != IntPtr.Zero)
                    DeactivateDevice(m_hVirtualComPortInternal);
                m_hVirtualComPortInternal = IntPtr.Zero;
            }
            catch { }

            // log4net is shut down last, so nothing after this point is logged.
            log4net.LogManager.Shutdown();
        }

        /// <summary>
        /// Creates the Sbas profile
        /// </summary>
        internal static void CreateSBASProfile()
        {
            try
            {
                for (int i = 0; i < ProfileManager.Count; i++)
                {
                    IRealtimeProfile profile = ProfileManager[i];

                    // An existing profile counts as SBAS by either its name or its type. Only one
                    // is ever added.
                    if (profile.Name == c_strSbasProfileName || profile.Type == RealtimeProfileType.SBAS)
                        return;
                }

                IRealtimeProfile sbasProfile = ProfileManager.CreateProfile();
                sbasProfile.Name = c_strSbasProfileName;
                sbasProfile.Locked = true;
                sbasProfile.Active = true;
                sbasProfile.Description = "SBAS Profile";
                sbasProfile.Device = new SBASDevice();
                sbasProfile.Save();

                // SBAS is always inserted at index 0, which is why the fresh-start path selects
                // ProfileManager[0].
                ProfileManager.InsertProfile(0, sbasProfile);
            }
            catch (Exception ex)
            {
                log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// Checks if the connection to the rtk source is established
        /// </summary>
        internal static bool IsRTKSourceConnected()
        {
            return m_bIsRTKConnected;
        }

        internal static void ConnectRTKSource()
        {
            try
            {
                if (!IsLicensed())
                    throw new Exception(Resource.MsgLicenseNotValid);


                IGNSSDevice gnssDevice = Device;
                if (gnssDevice == null)
                    return;

                if (!gnssDevice.IsConnected())
                {
                    MessageBox.Show( Resource.MsgDeviceNotConnected, Resource.MsgCaptionConnectionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                else if (gnssDevice.SensorType == GNSSSensorType.RueCell980GGTO)
                {
                    IRealtimeProfile rtProfile = ProfileManager.CurrentProfile;
                    if (rtProfile == null || rtProfile.Type != RealtimeProfileType.SBAS)
                    {
                        MessageBox.Show(Resource.MsgSupportsSBASOnly, Resource.MsgCaptionConnectionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // No-op while a connect is running or a source is already connected.
                if (m_bConnecting || m_bIsRTKConnected)
                    return;

                // A user-started connect always shows the status dialog.
                m_bShowConnStatusForm = true;
                ConnectRTK();

                //bring statusbar infront
                BringStatusBarToFront();

            }
            catch (Exception ex)
            {
                log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
                throw ex;
            }
        }

        internal static void DisconnectRTKSource()
        {
            try{

            m_bConnecting = false;

            // m_bConnecting is cleared first so a pending connect is not treated as in progress.
            // Nothing happens if a disconnect is already running or no source is connected.
            if (m_bDisconnecting || !IsRTKSourceConnected())
                return;

            // Disconnects on a worker thread and waits at most 10 s. If the thread is still
            // running, the caller continues anyway.
            Thread t = new Thread(new ThreadStart(DisconnectRTKAsThread));
            t.Start();
            t.Join(10000);

            //bring statusbar in front
            try
            {
                if (m_StatusBar != null && m_StatusBar.InvokeRequired)
                    m_StatusBar.Invoke(new BringStatusbarToFrontHandler(BringStatusBarToFront));
                else
                    BringStatusBarToFront();
            }
            catch (Exception ex) { log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message); }
            }
            catch(Exception ex)
            {
                log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
                throw ex;
            }
        }

        internal static void StartPointOccupation()
        {
            try
            {
                if (!IsLicensed())
                    throw new Exception(Resource.MsgLicenseNotValid);

                IGNSSDevice device = Device;
                
				if ((m_eApplicationType == ProductType.MincomGNSS) ||
					(m_eApplicationType == ProductType.RoverGNSS && Settings.General.LogRawData))
				{
					if(device is IGNSSDataLoggingSystem)
					{
						DataLogger.StartPointOccupation();
						return;
					}
				}
				
				if (device is IGNSSPositioningSystem)
					((IGNSSPositioningSystem)device).StartPointOccupation();
				else
					throw new Exception("Device does neither support IGNSSPositioningSystem nor IGNSSDataLoggingSystem");
			}
			catch (Exception ex) { log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message); throw ex; }
		}

		internal static void StopPointOccupation(uint ulPointNum, string strPointID, out IGNSSPosition Pos, out IGNSSObservation Obs)
		{
			try
			{
				IGNSSDevice device = Device;
				
				if ((m_eApplicationType == ProductType.MincomGNSS) ||
					(m_eApplicationType == ProductType.RoverGNSS && Settings.General.LogRawData))
				{
					if (device is IGNSSDataLoggingSystem)
					{
						DataLogger.StopPointOccupation(ulPointNum, strPointID, out Pos, out Obs);
						return;
					}
				}

				if (device is IGNSSPositioningSystem)
					((IGNSSPositioningSystem)Device).StopPointOccupation(out Pos, out Obs);
				else
					throw new Exception("Device does neither support IGNSSPositioningSystem nor IGNSSDataLoggingSystem");
			}
			catch (Exception ex) { log.Debug("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message); throw ex; }
		}

		/// <summary>
		/// Sets the options (Rover, Mincom)
		/// </summary>
		/// <param name="eOptions"></param>
		internal static void SetOptions(Options eOptions)
		{
			m_eOptions = eOptions;

			// Licence fields are pushed to a connected licensable device at once. Otherwise
			// SetupDevice applies them on the next device change.
			if (m_GNSSDevice != null && m_GNSSDevice is IAlrinorLicense)
				((IAlrinorLicense)m_GNSSDevice).SetLicense(m_eProductType, m_eLicenseType,
				eOptions, m_dtExpirationDate);
		}

		/// <summary>
		/// Gets the options (Rover, Mincom)
		/// </summary>
		internal static Options GetOptions()
		{
			return m_eOptions;
		}

		/// <summary>
		/// Sets the license information
		/// </summary>
		/// <param name="eProductType"></param>
		/// <param name="eLicenseType"></param>
		/// <param name="dtExpiryDate"></param>
		internal static void SetLicenseInfo(ProductType eProductType,
			LicenseType eLicenseType, System.DateTime dtExpiryDate)
		{
			m_eProductType = eProductType;
			m_eLicenseType = eLicenseType;
			m_dtExpirationDate = dtExpiryDate;
			
			// The same push happens here for product, licence type and expiry.
			if(m_GNSSDevice != null && m_GNSSDevice is IAlrinorLicense)
				((IAlrinorLicense)m_GNSSDevice).SetLicense(eProductType, eLicenseType, 
				m_eOptions, dtExpiryDate);
		}

		/// <summary>
		/// Gets the license information.
		/// </summary>
		/// <param name="eProductType"></param>
		/// <param name="eLicenseType"></param>
		/// <param name="dtExpiryDate"></param>
		internal static void GetLicenseInfo(out ProductType eProductType,
			out LicenseType eLicenseType, out System.DateTime dtExpiryDate)
		{
			eProductType = m_eProductType;
			eLicenseType = m_eLicenseType;
			dtExpiryDate = m_dtExpirationDate;
		}

		/// <summary>
		/// Sets the timer variables (maintenance & license expiry dates)
		/// </summary>
		/// <param name="eProductType"></param>
		/// <param name="dtExpiryDate"></param>
		internal static void SetMaintenanceInfo(ProductType eProductType,
			System.DateTime dtExpiryDate)
		{
			Version.CCPExpirationDate = dtExpiryDate;
			// Keeps one maintenance entry per product. An existing entry is updated in place,
			// otherwise one is added with LicenseType.None.
			for (int i=0; i < m_lstMaintenanceInfo.Count; ++i)
			{
                if (eProductType == m_lstMaintenanceInfo[i].Product)
				{
                    m_lstMaintenanceInfo[i].ExpiryDate = dtExpiryDate;
					return;
				}
			}
			m_lstMaintenanceInfo.Add(new LicenseInfo(eProductType,
				LicenseType.None, dtExpiryDate));
		}

		#region Reconnect To RTK Source Methods

		#region Private Methods

		private static void ConnectRealtimeDevice()
		{
			try
			{
				m_bConnecting = true;

				m_rtProfile.Device.Connect();
			}
			catch (Exception e)
			{
				AppUtilities.LogError(log, e);
			}
			finally
			{
				m_bConnecting = false;
				// Always re-arms the watchdog, whether or not Connect threw. A failed connect is
				// then retried through the timer path once no corrections arrive for the timeout.
				ResetTimer(c_nReconnectTimeOut, c_nTimerInterval);
			}
		}

		private static void DisconnectRTKAsThread()
		{
			// A user-requested disconnect clears the inform flag, so OnRTKDisconnected is not
			// raised for it. The watchdog and device-disconnect paths set the flag to true
			// instead.
			m_bInformRTKDisconnected = false;
			DisconnectRTK();
		}

		#endregion Private Methods

		#region Public Methods

		private static void ConnectRTK()
		{
			try
			{
				// Stops the watchdog first so a tick cannot start a second reconnect while this
				// one is running.
				ResetTimer(Timeout.Infinite, Timeout.Infinite);

				// Guards against re-entry from the timer thread and from the UI. Neither path
				// connects twice.
				if (m_bConnecting || m_bIsRTKConnected)
					return;

				m_bConnecting = true;
				m_rtProfile = ProfileManager.CurrentProfile;

				if (m_rtProfile == null)
				{
					MessageBox.Show(Resource.MsgNoActiveProfile, Resource.MsgCaptionNoActiveProfile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (m_rtProfile != null && m_rtProfile.Device != null)
				{
					UnregisterRTKDeviceEvents();

					// This device, antenna and angle-based obstruction combination refuses SBAS.
					// The cast assumes such a device implements IAlrinorAntennaConfiguration.
					if (Device != null)
						if (Device.SensorType == GNSSSensorType.UbloxMCLM4 && ((IAlrinorAntennaConfiguration)Device).AlrinorAntennaConfiguration == AlrinorAntennaConfigType.SequerMA950Dual && GNSSMeasurementEngine.Settings.General.Obstruction == SkyViewObstruction.AngleBased && m_rtProfile.Type == RealtimeProfileType.SBAS)
						{
							MessageBox.Show(Resource.MsgCannotConnectSBAS, Resource.MsgCaptionConnectionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}


					if (m_rtProfile.Active)
					{
						if (RealtimeProfileType.SBAS != m_rtProfile.Type)
						{
							// Waiting to resume source connection

							TimeSpan ts = new TimeSpan(0);
							// Busy-waits until at least 8 seconds have passed since the last RTK
							// disconnect, so a reconnect never follows a disconnect too closely.
							// If the clock moved backwards the span is negative and the loop exits
							// at once. The calling thread spins for the whole wait.
							while (ts.TotalSeconds <= 8.0)
							{
								ts = System.DateTime.Now.Subtract(m_dtDisconnectTime);
								if (ts.TotalSeconds < 0)
									break;
							}

							if (m_bShowConnStatusForm)
							{
								IProcessStatusWizardPage connectionStatusPage = null;

								switch (m_rtProfile.Type)
								{
                                    case RealtimeProfileType.Internet:
										connectionStatusPage = new InternetConnectionStatusPage();
										break;

                                    case RealtimeProfileType.DialUp:
										connectionStatusPage = new DialUpConnectionStatusPage();
										break;

                                    case RealtimeProfileType.Radio:
                                        connectionStatusPage = new RadioConnectionStatusPage();
										break;
								}
                                

								if (connectionStatusPage != null)
								{
									connectionStatusPage.SetObjects(m_rtProfile);
									
									ProcessStatusWizardDialog dlgCndnStatus =
										new ProcessStatusWizardDialog(connectionStatusPage);

                                   	DialogResult result = dlgCndnStatus.Run();
                                   

									// Only a dialog result of OK counts as connected. Any other
									// result returns with m_bIsRTKConnected left false and the
									// timer stopped.
									if (result == DialogResult.OK)
									{
											m_bIsRTKConnected = true;
											Cursor cursor = Cursor.Current;
											try
											{
												Cursor.Current = Cursors.WaitCursor;
												SetDeviceConfiguration(m_rtProfile);
											}
											catch
											{
											}
											finally
											{
												Cursor.Current = cursor;
											}

										RegisterRTKDeviceEvents();
										ResetTimer(c_nReconnectTimeOut, c_nTimerInterval);
										// Once the dialog has succeeded, later automatic
										// reconnects take the silent thread path instead of
										// showing the dialog again.
										m_bShowConnStatusForm = false;
									}

									else 
                                    {
										return;
                                    }
								}
							}
							else
							{
								// The background path marks the source connected and configures
								// the device without waiting for Connect to finish. The watchdog
								// started in ConnectRealtimeDevice then decides whether the link
								// actually delivers data.
								Thread t = new Thread(new ThreadStart(ConnectRealtimeDevice));
								t.Start();

								m_bIsRTKConnected = true;

								SetDeviceConfiguration(m_rtProfile);

                                RegisterRTKDeviceEvents();
								// Restores the flag so that the next connect shows the status
								// dialog.
								m_bShowConnStatusForm = true;
							}
						}
						else 
						{
							// SBAS connects synchronously. No watchdog is armed, and TimerTick
							// ignores SBAS profiles in any case.
							m_rtProfile.Device.Connect();
							
							m_bIsRTKConnected = true;
							RegisterRTKDeviceEvents();

						}
					}
					else
                    {
						MessageBox.Show(Resource.MsgNoActiveProfile, Resource.MsgCaptionNoActiveProfile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				else
                {
					MessageBox.Show(Resource.MsgRTKConnectionFailed, Resource.MsgCaptionConnectionFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			catch (Exception ex)
            {
                AppUtilities.LogError(log, ex);
            }

			finally
			{
				m_bConnecting = false;
				// The event is raised from the finally block, so it also fires on paths that
				// return early after m_bIsRTKConnected was already true.
				if (m_bIsRTKConnected && m_evhRTKConnected != null)
					m_evhRTKConnected();
            }
		}

		#endregion Public Methods

		#region Events

		private static ALRINOR.Renvirio.GNSS.Devices.GNSSDeviceEvents.OnConnectedEventHandler m_evhOnDeviceConnected;
		private static ALRINOR.Renvirio.GNSS.Devices.GNSSDeviceEvents.OnDisconnectedEventHandler m_evhOnDeviceDisconnect;

		private static void RegisterDeviceEvents(IGNSSDevice gnssDevice)
		{
			try
			{
				if (gnssDevice != null && gnssDevice is IGNSSDeviceEvents)
				{
					IGNSSDeviceEvents gnssDeviceEvents = (IGNSSDeviceEvents)gnssDevice;

					// Each handler is created once and reused, so the -= in UnregisterDeviceEvents
					// removes the same instance.
					if (m_evhOnDeviceConnected == null)
						m_evhOnDeviceConnected = new ALRINOR.Renvirio.GNSS.Devices.GNSSDeviceEvents.OnConnectedEventHandler(GNSSDevice_OnConnected);

					if (m_evhOnDeviceDisconnect == null)
						m_evhOnDeviceDisconnect = new ALRINOR.Renvirio.GNSS.Devices.GNSSDeviceEvents.OnDisconnectedEventHandler(GNSSDevice_OnDisconnect);

					gnssDeviceEvents.OnConnected += m_evhOnDeviceConnected;
					gnssDeviceEvents.OnDisconnected += m_evhOnDeviceDisconnect;
				}
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

		private static void UnregisterDeviceEvents(IGNSSDevice gnssDevice)
		{
			try
			{
				if (gnssDevice != null && gnssDevice is IGNSSDeviceEvents)
				{
					IGNSSDeviceEvents gnssDeviceEvents = (IGNSSDeviceEvents)gnssDevice;

					if (m_evhOnDeviceConnected != null)
						gnssDeviceEvents.OnConnected -= m_evhOnDeviceConnected;

					if (m_evhOnDeviceDisconnect != null)
						gnssDeviceEvents.OnDisconnected -= m_evhOnDeviceDisconnect;
				}
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

		private static OnRTKConnectedEventHandler m_evhRTKConnected;
		private static OnRTKDisconnectedEventHandler m_evhRTKDisconnected;

		/// <summary>
		/// The accessors are synchronized because subscribers may be added from threads other than
		/// the timer thread that raises the events.
		/// </summary>
		internal static event OnRTKConnectedEventHandler OnRTKConnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_evhRTKConnected += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_evhRTKConnected -= value; }
		}

		internal static event OnRTKDisconnectedEventHandler OnRTKDisconnected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { m_evhRTKDisconnected += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { m_evhRTKDisconnected -= value; }
		}

        static IntPtr m_hVirtualComPortInternal = IntPtr.Zero;
        private const string c_strVirtualComPortPathInternal = @"Drivers\VirtualComPort\Port9_64";
        
#if !RENVIRIO_MANAGED
        [DllImport("coredll.dll")]
        public static extern bool DeactivateDevice(IntPtr hDevice);

        [DllImport("coredll.dll")]
        public static extern IntPtr ActivateDevice(string lpszDevKey, uint dwClientInfo);
#endif

		#endregion Events

		#region Sequencing Events

		/// <summary>
		/// Disconnect the device
		/// </summary>
		private static void DisconnectDevices()
		{
			try
			{
				// this will disable all measurements happening 
				// on any of the alive port devices
				UnregisterDeviceEvents(Device);
				UnregisterRTKDeviceEvents();

				// The current profile is deactivated before the receiver is disconnected.
				if (m_ProfileManager != null && m_ProfileManager.CurrentProfile != null)
					m_ProfileManager.CurrentProfile.Deactivate();

				if(m_GNSSDevice != null && m_GNSSDevice.IsConnected())
					m_GNSSDevice.Disconnect();
			}
			catch (Exception e)
			{ AppUtilities.LogError(log, e); }
		}

		/// <summary>
		/// Disconnect the RTK device
		/// </summary>
		private static void DisconnectRTK()
		{
			// Stops the watchdog so it cannot fire in the middle of a disconnect.
			ResetTimer(Timeout.Infinite, Timeout.Infinite);

			try
			{
                ISurveyDevice device = Device;

                // Only devices implementing both configuration interfaces carry realtime state to
                // undo. Other devices return here, though the finally block still resets the flags
                // and timestamps.
                if (!((device is IGNSSDeviceConfiguration) &&
                        device is IGNSSRealtimeConfiguration))
                    return;

				m_bDisconnecting = true;
				m_rtProfile = ProfileManager.CurrentProfile;

				bool bSBASProfile = false;
				if (m_rtProfile != null)
				{
					bSBASProfile = m_rtProfile.Type == RealtimeProfileType.SBAS;
					m_rtProfile.Deactivate();
					UnregisterRTKDeviceEvents();
				}

				if (device.IsConnected())
				{
					// For non-SBAS sources the receiver is reset to the default network type and
					// no corrections. An SBAS profile only has its realtime device detached.
					if (!bSBASProfile)
					{
						// set default values & url
						IGNSSRealtimeConfiguration gnssDeviceRealtimeConfiguration = (IGNSSRealtimeConfiguration)device;
                        gnssDeviceRealtimeConfiguration.NetworkType = RTKNetworkType.Default;
                        gnssDeviceRealtimeConfiguration.RealtimeDataFormat = RTKDataFormat.NoCorrections;
						gnssDeviceRealtimeConfiguration.ApplyConfiguration();
					}

					((IGNSSDeviceConfiguration)device).RealtimeDevice = null;
				}

				// After a disconnect the reference antenna is always cleared.
				Device.ReferenceAntenna = null;
            }
            catch (Exception e) { AppUtilities.LogError(log, e);  }
			finally
			{
				m_bDisconnecting = false;
				m_bIsRTKConnected = false;
				// This timestamp sets the start of the 8-second wait in ConnectRTK.
				m_dtDisconnectTime = System.DateTime.Now;

				if (m_bInformRTKDisconnected && m_evhRTKDisconnected != null)
					m_evhRTKDisconnected();
			}
		}

		private static void TimerTick(object objStateInfo)
		{
			try
			{
				// The reconnect watchdog ignores SBAS and the no-profile case. The timer is
				// started with a 30 s due time and a 5 s period, so the first check comes 30 s
				// after connecting and then one every 5 s.
				if (m_rtProfile == null || (m_rtProfile != null && RealtimeProfileType.SBAS == m_rtProfile.Type))
					return;

				// server or base does not send data so the correction age is not updated
				// idea : check once again if base is still connected and send data to it
				// else terminate connection send error messages etc
				// see hotfix #454
				if (m_bReceivingCorrections)
				{
					// corrections are received
					m_bReceivingCorrections = false;
					return;
				}

				// Reconnects only when the last correction is at least c_nReconnectTimeOut old.
				// For example, data last seen 31,000 ms ago is ≥ 30,000, so the source is dropped
				// and redialled; data seen 12,000 ms ago waits for a later tick.
				TimeSpan ts = System.DateTime.Now.Subtract(m_dtRTKReceivedTime);
				if (ts.TotalMilliseconds < c_nReconnectTimeOut)
					return;

				// it is alearady in the process of reconnecting
				if (m_bConnecting || m_bDisconnecting)
					return;

				// Set before DisconnectRTK so this automatic disconnect raises OnRTKDisconnected.
				// The user-initiated path clears it instead.
				m_bInformRTKDisconnected = true;
				DisconnectRTK();

				// ConnectRTK runs on the timer thread here, and any message boxes it shows come
				// from that thread.
				ConnectRTK();
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

		private static void ResetTimer(int nDueTime, int nPeriod)
		{
			try
			{
				m_thrdTimer.Change(nDueTime, nPeriod);
			}
			catch { }
		}

		/// <summary>
		/// Sets the device configuration related to the rtk source
		/// </summary>
		/// <param name="rtProfile"></param>
		private static void SetDeviceConfiguration(IRealtimeProfile rtProfile)
		{
			try
			{
				// Realtime is only supported by the device itself
				IGNSSDevice device = Device;
				if (!((device is IGNSSDeviceConfiguration) &&
					device is IGNSSRealtimeConfiguration))
					return;

				//Set the RealtimeDevice
				IRealtimeDevice rtDevice = rtProfile.Device;
				((IGNSSDeviceConfiguration)device).RealtimeDevice = rtDevice;

				IRealtimeSourceConnection isc = rtDevice.SourceConnection;
				IRealtimeCorrectionSettings irtcs = null;
				RTKDataFormat eDataFormat = default(RTKDataFormat);

				if (isc is InternetConnection) irtcs = ((InternetConnection)isc).RealtimeCorrectionSettings;
				else if (isc is DialUpConnection) irtcs = ((DialUpConnection)isc).RealtimeCorrectionSettings;
				else if (isc is RadioConnection) irtcs = ((RadioConnection)isc).RealtimeCorrectionSettings;
				else if (isc is SBASConnection) eDataFormat = RTKDataFormat.SBAS;

				// For non-SBAS sources the correction settings come from the typed connection
				// above. The data format and reference antenna are taken from them.
				if (!(isc is SBASConnection))
				{
					eDataFormat = irtcs.DataFormat;

					//Set the antenna
					if (!String.IsNullOrEmpty(irtcs.ReferenceAntennaName))
					{
						GNSSAntennaFile antennafile = Utilities.AntennaFile;
						IGNSSAntenna gnssAntenna = null;
						if (antennafile.SearchAntennaByName(irtcs.ReferenceAntennaName, out gnssAntenna))
						{
							device.ReferenceAntenna = gnssAntenna;
						}
					}
					else
					{
						device.ReferenceAntenna = null;
					}
				}

				RTKNetworkType eNetworkType = RTKNetworkType.Default;
				// The network type is read from the connection only when it implements the
				// settings interface itself; otherwise Default is used.
				if (isc is IRealtimeCorrectionSettings)
					eNetworkType = ((IRealtimeCorrectionSettings)isc).NetworkType;

				IGNSSRealtimeConfiguration realtimeConfiguration = (IGNSSRealtimeConfiguration)device;
				realtimeConfiguration.NetworkType = eNetworkType;
				realtimeConfiguration.RealtimeDataFormat = eDataFormat;

				// The rover mode and the format are written together and only take effect at
				// ApplyConfiguration.
				realtimeConfiguration.OperationMode = GNSSDeviceOperationMode.Rover;
				realtimeConfiguration.ApplyConfiguration();
			}
			catch (Exception e)
			{
				AppUtilities.LogError(log, e);
				MessageBox.Show(Resource.MsgRTKSetupFailed,
					Resource.CaptionRTKSetUpFailed, MessageBoxButtons.OK,
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			}
		}

		/// <summary>
		/// Activates the current realtime profile when the GNSS device is connected
		/// </summary>
		private static void GNSSDevice_OnConnected()
		{
			try
			{
				// On every receiver connect the current profile is activated again.
				m_rtProfile = ProfileManager.CurrentProfile;
				if (m_rtProfile != null)
					m_rtProfile.Activate();
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

        /// <summary>
        /// Brings the Status bar to the front
        /// </summary>
        private static void BringStatusBarToFront()
        {
            try
            {
                if (m_StatusBar != null && m_StatusBar.Visible)
                    m_StatusBar.BringToFront();
            }
            catch (Exception ex)
            {
                log.Debug("BringStatusBarToFront: Exception: Stack: " + ex.StackTrace + " Msg: " + ex.Message);
            }

        }

        
		/// <summary>
		/// Disconnects the RTK source when the GNSS device is disconnected
		/// </summary>
		private static void GNSSDevice_OnDisconnect()
		{
			try
			{
				// When the receiver drops, the source is dropped too and listeners are informed.
				if (IsRTKSourceConnected())
				{
					m_bInformRTKDisconnected = true;
					DisconnectRTK();
				}
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
        }
		#endregion Sequencing Events

		#region Realtime Device Events (New Thread)

		private static void RealtimeDevice_OnCorrectionDataReceived(byte[] Data, int DataLength)
		{
			try
			{
				if (Data != null)
				{
					// A non-null buffer counts as received data only when DataLength is positive.
					// Zero-length pushes do not refresh m_dtRTKReceivedTime.
					m_bReceivingCorrections = DataLength > 0;
				}
				else
				{
					// no data pushed by receiver.. so disconnect
					m_bReceivingCorrections = false;
				}

				if (m_bReceivingCorrections)
					m_dtRTKReceivedTime = System.DateTime.Now;
			}
			catch (Exception e)
			{
				AppUtilities.LogError(log, e);
			}
		}

		private static void ProfileManager_OnCurrentProfileChanged(IRealtimeProfile Profile)
		{
			try
			{
				// Stops the watchdog and detaches the handlers from the old profile's device
				// before m_rtProfile is switched. Detaching afterwards would leave the old
				// device's handlers attached.
				ResetTimer(Timeout.Infinite, Timeout.Infinite);
				UnregisterRTKDeviceEvents();
				m_rtProfile = ProfileManager.CurrentProfile;
			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

		/// <summary>
		/// Handles the device disconnected event
		/// </summary>
		private static void RealtimeDevice_OnDisconnected()
		{
			try
			{
				// The RTK connection is marked down regardless. The event is raised only when the
				// disconnect was not requested by the user.
				m_bIsRTKConnected = false;

				if (m_bInformRTKDisconnected && m_evhRTKDisconnected != null)
					m_evhRTKDisconnected();

			}
			catch (Exception e) { AppUtilities.LogError(log, e); }
		}

		private static void RegisterRTKDeviceEvents()
		{
			try
			{
				if (m_rtProfile != null && m_rtProfile.Device != null)
				{
					((IRealtimeDeviceEvents)m_rtProfile.Device).OnDisconnected += m_evhOnRTKDeviceDisconnected;
					((IRealtimeDeviceEvents)m_rtProfile.Device).OnCorrectionDataReceived += m_evhOnCorrectionDataReceived;
				}
			}
			catch (Exception e)
			{
				AppUtilities.LogError(log, e);
			}
		}

		private static void UnregisterRTKDeviceEvents()
		{
			try
			{
				if (m_rtProfile != null && m_rtProfile.Device != null)
				{
					((IRealtimeDeviceEvents)m_rtProfile.Device).OnDisconnected -= m_evhOnRTKDeviceDisconnected;
					((IRealtimeDeviceEvents)m_rtProfile.Device).OnCorrectionDataReceived -= m_evhOnCorrectionDataReceived;
				}
			}
			catch (Exception e)
			{
				AppUtilities.LogError(log, e);
			}
		}

		#endregion Realtime Device Events (New Thread)

		private delegate void BringStatusbarToFrontHandler();

		internal delegate void OnRTKConnectedEventHandler();

		internal delegate void OnRTKDisconnectedEventHandler();

		private delegate void UpdateStatusBarCaptionHandler();

		#endregion Reconnect To RTK Source Methods
    }
}
