/*
 * Base type for internet connections that carry realtime corrections. It holds the server
 * credentials, mountpoint, static-IP and correction settings, which carry XmlElement attributes,
 * and the runtime dial state its subclasses share. Subclasses override the empty
 * ActivateConnectionVia… methods and Disconnect, and dial through RAS on a worker thread using
 * m_nDialTimeout, m_thrdTimer, m_thrdWorkerThread and m_bRasDialReturned. Callers hear of progress
 * through two events: OnRealtimeDeviceConnected for activating the phone or modem, and
 * OnConnectionEstablished for the final dial result. UnregisterEvents clears both events, so a
 * subscriber must subscribe again after each disconnect.
 */
using System;
using ALRINOR.Renvirio.Connections.Ras;
using ALRINOR.Renvirio.Connections.Phonebook;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.Ports;
using System.Xml.Serialization;
using ALRINOR.Renvirio.Devices;
using System.Threading;
using ALRINOR.Renvirio.Connections.Ip;
using Microsoft.Win32;
using log4net;


namespace ALRINOR.Renvirio.GNSS.Realtime
{
    [Serializable()]
    [XmlType("InternetConnection", Namespace = "ALRINOR.Devices.GNSS.Realtime")]
    internal class InternetConnection : IRealtimeSourceConnection
    {

        /// <summary>
        /// Receives true when the internet connection came up and false when any step of activation
        /// failed.
        /// </summary>
        public delegate void OnConnectionEstablishedEventHandler(bool Success);
        public event OnConnectionEstablishedEventHandler OnConnectionEstablished;

        /// <summary>
        /// Static, so every instance and subclass instance of this base writes through this one
        /// logger.
        /// </summary>
        [XmlIgnore()]
        private static ILog log = LogManager.GetLogger("ALRINOR.Renvirio.GNSS.Realtime.InternetConnection");

        #region Member Variables

        /// <summary>
        /// Passed to RasClient.GetDevice as the RAS device type when the subclasses look up the
        /// modem to build a phonebook entry.
        /// </summary>
        [XmlIgnore()]
        protected const string c_strModemType = "modem";
        /// <summary>
        /// Time in milliseconds that the caller waits for the dial worker to finish, and also the
        /// due time and period of the watchdog timer. Because it is an instance field, a subclass
        /// that raises it keeps the new value for all later dials.
        /// </summary>
        [XmlIgnore()]
        protected int m_nDialTimeout = 30000;
        /// <summary>
        /// Hex text that SetInternalGSMModemConfig turns into bytes, two characters per byte, and
        /// writes as the DevCfg binary value of a phonebook entry.
        /// </summary>
        [XmlIgnore()]
        protected const string c_strDeviceConfig = "30000000780000001001000000C201000000080000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "0000000000000000000000000000000000000000000000000000000000000000000000" +
                                      "00000000000000000000";

        //..SERVER
        [XmlElement(ElementName = "UserID")]
        private string m_strUserID;
        [XmlElement(ElementName = "Password")]
        private string m_strPassword;
        [XmlElement(ElementName = "MountpointID")]
        private string m_strMountpointId;

        [XmlElement(ElementName = "StaticIPAddress")]
        private string m_strStaticIPAddress;
        [XmlElement(ElementName = "UseAuthentication")]
        private bool m_bUseAuthentication;
        [XmlElement(ElementName = "UseStaticIPAddress")]
        private bool m_bUseStaticIPAddress;

        [XmlElement(ElementName = "RealtimeDataServer")]
        private RealtimeDataServer m_RealtimeDataServer;

        [XmlElement(ElementName = "CorrectionSettings")]
        private IRealtimeCorrectionSettings m_CorrectionSettings;

        /// <summary>
        /// Set to false just before the dial worker starts and to true in Dial's finally block. If
        /// it is still false once the wait ends, the dial is treated as timed out.
        /// </summary>
        [XmlIgnore()]
        protected bool m_bRasDialReturned;
        /// <summary>
        /// Result of activating the Bluetooth phone. Activation stops when this is false.
        /// </summary>
        [XmlIgnore()]
        protected bool m_bBtDeviceConnected;

        //.. ras connection
        [XmlIgnore()]
        protected IntPtr m_hConnectionHandle = IntPtr.Zero;

        /// <summary>
        /// Runs the blocking RAS dial so that the caller can bound its wait with
        /// Join(m_nDialTimeout).
        /// </summary>
        [XmlIgnore()]
        protected Thread m_thrdWorkerThread = null;

        //.. internal modem variable
        [XmlIgnore()]
        protected bool m_bInternalGSMConnected;

        [XmlIgnore()]
        protected RealtimeDeviceType m_eRtDeviceType;

        /// <summary>
        /// Watchdog for the dial. The timer callback acts only while this is non-null, so nulling
        /// it under the dial lock disarms the callback.
        /// </summary>
        [XmlIgnore()]
        protected Timer m_thrdTimer = null;

        /// <summary>
        /// Kept after activation so that Disconnect can close the modem port.
        /// </summary>
        [XmlIgnore()]
        protected InternalGSMConnection m_internalGSMConn = null;

        /// <summary>
        /// Raised with the outcome of switching on the phone or modem, before any dialing starts.
        /// </summary>
        public event MobilePhone.OnDeviceConnectedEventHandler OnRealtimeDeviceConnected;

        /// <summary>
        /// Read-only here. Each subclass constructor sets it to its own connection kind.
        /// </summary>
        [XmlIgnore()]
        protected ALRINOR.Renvirio.Devices.InternetConnectionType m_eConnectionType;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Protected, so only subclasses create instances.
        /// </summary>
        protected InternetConnection()
        {
        }
        #endregion

        #region Properties

        public string UserID
        {
            get { return m_strUserID; }
            set { m_strUserID = value; }
        }
        public string Password
        {
            get { return m_strPassword; }
            set { m_strPassword = value; }
        }
        public string StaticIPAddress
        {
            get { return m_strStaticIPAddress; }
            set { m_strStaticIPAddress = value; }
        }
        public bool UseAuthentication
        {
            get { return m_bUseAuthentication; }
            set { m_bUseAuthentication = value; }
        }
        public bool UseStaticIPAddress
        {
            get { return m_bUseStaticIPAddress; }
            set { m_bUseStaticIPAddress = value; }
        }

        public RealtimeDataServer Server
        {
            get { return m_RealtimeDataServer; }
            set { m_RealtimeDataServer = value; }
        }
        public string MountpointID
        {
            get { return m_strMountpointId; }
            set { m_strMountpointId = value; }
        }
        public ALRINOR.Renvirio.Devices.InternetConnectionType ConnectionType
        {
            get { return m_eConnectionType; }
        }
        public RealtimeDeviceType DeviceType
        {
            get { return m_eRtDeviceType; }
            set { m_eRtDeviceType = value; }
        }
        /// <summary>
        /// The getter never returns null: on first read it creates a default
        /// RealtimeCorrectionSettings and stores it. Setting null makes the next read create a new
        /// default.
        /// </summary>
        public IRealtimeCorrectionSettings RealtimeCorrectionSettings
        {
            get
            {
                if (m_CorrectionSettings == null)
                {
                    m_CorrectionSettings = new RealtimeCorrectionSettings();
                }
                return m_CorrectionSettings;
            }
            set { m_CorrectionSettings = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Empty in the base, so a subclass that does not override this gets no activation and no
        /// events.
        /// </summary>
        public virtual void ActivateConnectionViaBluetooth(BluetoothConnection btConnection)
        {

        }

        public virtual void ActivateConnectionViaInternalModem(InternalGSMConnection internalGSMConnection)
        {

        }
        public virtual void ActivateConnectionViaComPort(ComPortConnection comPortConnection)
        {

        }


        /// <summary>
        /// No-op here. Subclasses hang up and release their devices.
        /// </summary>
        public virtual void Disconnect()
        {

        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Writes the DevCfg binary value under the RasBook key named after the phonebook entry.
        /// Any exception, including a failed registry write, is swallowed, so the entry is then
        /// simply left without this value.
        /// </summary>
        protected void SetInternalGSMModemConfig(string strConnectionName)
        {
            try
            {
                using (RegistryKey regkeyGprs = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(string.Format("\\Comm\\RasBook\\{0}", strConnectionName)))
                {
                    if (regkeyGprs != null)
                    {
                        // The character count is even, so it yields exactly half as many bytes,
                        // and the loop never reads past the end.
                        int nLengthOfHexString = c_strDeviceConfig.Length;
                        byte[] bArray = new byte[nLengthOfHexString / 2];
                        for (int i = 0; i < nLengthOfHexString; i += 2)
                        {
                            // Each pair is parsed as base 16. For example, "1F" becomes byte 31.
                            bArray[i / 2] = System.Convert.ToByte(c_strDeviceConfig.Substring(i, 2), 16);
                        }
                        regkeyGprs.SetValue("DevCfg", bArray, RegistryValueKind.Binary);
                        regkeyGprs.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exceptions thrown by subscribers are swallowed, so a failing handler cannot break out of
        /// the caller's finally block, which still has to dispose the timer and disconnect.
        /// </summary>
        protected void RaiseEventOnConnectionEstablished(bool Success)
        {
            try
            {
                if (this.OnConnectionEstablished != null)
                {
                    OnConnectionEstablished(Success);
                }
            }
            catch
            {
            }
        }

        protected void RaiseEventOnRealtimeDeviceConnected(bool Success)
        {
            try
            {
                if (this.OnRealtimeDeviceConnected != null)
                {
                    OnRealtimeDeviceConnected(Success);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drops every subscriber of both events. Subclass Disconnect methods call this in their
        /// finally blocks, after the outcome has already been raised.
        /// </summary>
        protected void UnregisterEvents()
        {
            this.OnConnectionEstablished = null;
            this.OnRealtimeDeviceConnected = null;
        }

        protected void SetNetworkLocationWizardOff()
        {
        }
        #endregion



        #region IRealtimeSourceConnection Members

        /// <summary>
        /// Every subclass reports TCP/IP, whatever transport it dials over.
        /// </summary>
        public RealtimeSourceConnectionType Type
        {
            get { return RealtimeSourceConnectionType.TCPIP; }
        }
        #endregion
    }
}
