using System;
using ALRINOR.Renvirio.Connections.Ras;
using ALRINOR.Renvirio.Connections.Phonebook;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.Ports;
using System.Xml.Serialization;
using ALRINOR.Renvirio.Devices;
using System.Threading;
using log4net;


namespace ALRINOR.Renvirio.GNSS.Realtime
{
    [Serializable()]
    [XmlType("InternetConnectionAPN", Namespace = "ALRINOR.Devices.GNSS.Realtime")]
    internal class InternetConnectionAPN : InternetConnection, ICloneable
    {
        #region Member Variables

        [XmlIgnore()]
        private static ILog log = LogManager.GetLogger("ALRINOR.Renvirio.GNSS.Realtime.InternetConnectionAPN");
        [XmlIgnore()]
        private const string c_strGPRSDialNumber = "*99***1#";
        private const string c_strCdmaDialNumber = "#777";
        [XmlIgnore()]
        private ALRINOR.Renvirio.Connections.Bluetooth.BluetoothDevice m_btDevice;
        [XmlIgnore()]
        private bool m_bInternetConnEstablished;
        [XmlIgnore()]
        private ALRINOR.Renvirio.Connections.Ras.RasConnection m_rasConnection = null;
        [XmlIgnore()]
        private readonly object m_objDialSync = new object();

        [XmlElement(ElementName = "AccessPointName")]
        private string m_strAPN;
        [XmlElement(ElementName = "PDPContext")]
        private ALRINOR.Renvirio.Connections.Ras.RasPDPContext m_rasPdpContext;
 
       
        #endregion

        #region Constructor/Destructor

        public InternetConnectionAPN()
        {
            m_eConnectionType = ALRINOR.Renvirio.Devices.InternetConnectionType.GPRS;
        }
        ~InternetConnectionAPN()
        {
            if (m_rasConnection != null)
            {
                m_rasConnection.HangUp();
            }
        }
        #endregion

        #region Properties

        public string AccessPointName
        {
            get { return m_strAPN; }
            set { m_strAPN = value; }
        }

        public ALRINOR.Renvirio.Connections.Ras.RasPDPContext PDPContext
        {
            get { return m_rasPdpContext; }
            set { m_rasPdpContext = value; }
        }
 
        #endregion

        //Function to connect to a realtime source via bluetooth
        public override void ActivateConnectionViaBluetooth(BluetoothConnection btConnection)
        {
            m_btDevice = btConnection.Device;
            m_bInternetConnEstablished = true;
            try
            {
                ActivateBluetoothDevice();
                if (!m_bBtDeviceConnected)
                {
                    m_bInternetConnEstablished = false;
                    return;
                }

                if (m_rasConnection != null && m_rasConnection.IsConnected())
                {
                    return;
                }

                RasEntry entry = null;
                string strEntryname = "";
                string strDialModifier = "";

                if (DeviceType == RealtimeDeviceType.GSM)
                {
                    m_rasPdpContext = new RasPDPContext(m_strAPN);
                    string strPDPContext = m_rasPdpContext.GetDialModifierString();

                    if (RasClient.GetDialModifier() != strPDPContext)
                    {
                        RasClient.SetDialModifier(strPDPContext);
                    }

                    System.Threading.Thread.Sleep(1000);

                    //... GSM/GPRS Device Configuration
                    strEntryname = "Gprs_" + m_btDevice.Address.ToString().ToUpper();
                    strDialModifier = m_rasPdpContext.GetDialingString();
                }
                else if (DeviceType == RealtimeDeviceType.CDMA)
                {
                    //... Reset Dial Modifier
                    RasClient.DeleteDialModifier();

                    System.Threading.Thread.Sleep(1000);

                    //... Cdma Device Configuration
                    strEntryname = "Cdma_" + m_btDevice.Address.ToString().ToUpper();
                    strDialModifier = c_strCdmaDialNumber;
                }

#if DEBUG && TRACE
                Console.WriteLine("[DEBUG][Internet Connection][ActivateConnectionViaBluetooth] Get Device Info...");                
#endif                
                RasDeviceInfo devInfo = RasClient.GetDevice(m_btDevice.DeviceName, c_strModemType);
                if (RasClient.EntryExist(strEntryname))
                {
#if DEBUG && TRACE
                    Console.WriteLine("[DEBUG][Internet Connection][ActivateConnectionViaBluetooth] Entry " + strEntryname);                
#endif
                    RasClient.DeleteEntry(strEntryname);
                }

                SetNetworkLocationWizardOff();

#if DEBUG && TRACE
                Console.WriteLine("[DEBUG][Internet Connection][ActivateConnectionViaBluetooth] Set Entry Info...");                
#endif                
                entry = new RasEntry(strEntryname, strDialModifier,
                                    devInfo.DeviceType, devInfo.DeviceName);

                RasClient.SetEntry(entry);
                System.Threading.Thread.Sleep(500);

#if DEBUG && TRACE
                Console.WriteLine("[DEBUG][Internet Connection][ActivateConnectionViaBluetooth] Get Connection...");                
#endif                
                if (m_rasConnection == null || (m_rasConnection != null && !m_rasConnection.IsConnected()))
                {
                    m_rasConnection = RasClient.GetConnection(strEntryname, this.UserID, this.Password, "");
                }

                #region dial

                if (!m_rasConnection.IsConnected())
                {
#if DEBUG && TRACE
                    Console.WriteLine("[DEBUG][Internet Connection][ActivateConnectionViaBluetooth] Establish Internet Connection...");                
#endif                    
                    TimerCallback timerDelegate = new TimerCallback(OnTimerTick);
                    lock (m_objDialSync)
                    {
                        m_thrdTimer = new Timer(OnTimerTick, null, m_nDialTimeout, m_nDialTimeout);
                        m_bRasDialReturned = false;
                        m_thrdWorkerThread = new Thread(Dial);
                        m_thrdWorkerThread.Start();
                        m_thrdWorkerThread.Join(m_nDialTimeout);
                        m_thrdTimer.Dispose();
                        m_thrdTimer = null;
                    }
                }
                #endregion

                if (!m_bRasDialReturned)
                {
                    m_bInternetConnEstablished = false;
                }
            }
            catch (ALRINOR.Renvirio.Connections.Ras.RasException ex)
            {
                m_bInternetConnEstablished = false;
                log.Error("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
            }
            catch (Exception ex)
            {
                m_bInternetConnEstablished = false;
                log.Error("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
            }
            finally
            {
                RaiseEventOnConnectionEstablished(m_bInternetConnEstablished);
                if (m_thrdTimer != null)
                    m_thrdTimer.Dispose();
                m_thrdTimer = null;
                if (!m_bInternetConnEstablished)
                {
                    this.Disconnect();
                }
            }
        }

        //Function to connect to a realtime source via internal modem
        public override void ActivateConnectionViaInternalModem(InternalGSMConnection internalGsmConnection)
        {
            m_bInternetConnEstablished = true;
            m_internalGSMConn = internalGsmConnection;
            try
            {
                if (m_rasConnection != null && m_rasConnection.IsConnected())
                {
                    //Events
                    RaiseEventOnRealtimeDeviceConnected(true);
                    return;
                }

                ActivateInternalGSMModem();
                if (!m_bInternalGSMConnected)
                {
                    m_bInternetConnEstablished = false;
                    return;
                }


                string strEntryname = "";
                string strDialModifier = "";
                if (DeviceType != RealtimeDeviceType.CDMA)
                {
                    m_rasPdpContext = new RasPDPContext(m_strAPN);
                    string strPDPContext = m_rasPdpContext.GetDialModifierString();
                    if (RasClient.GetDialModifier() != strPDPContext)
                    {
                        RasClient.SetDialModifier(strPDPContext);
                    }

                    m_internalGSMConn.SetPDPContext("AT" + strPDPContext);
                    System.Threading.Thread.Sleep(1000);

                    //... GSM/GPRS Device Configuration
                    strEntryname = "Gprs_InternalModem";
                    strDialModifier = m_rasPdpContext.GetDialingString();
                }
                else
                {
                    //... Cdma Device Configuration
                    strEntryname = "CDMA_Gprs_InternalModem";
                    strDialModifier = c_strCdmaDialNumber;                 
                }

                RasDeviceInfo devInfo = RasClient.GetDevice(InternalGSMConnection.ModemName, c_strModemType);
                if (RasClient.EntryExist(strEntryname))
                {
                    RasClient.DeleteEntry(strEntryname);
                }

                SetNetworkLocationWizardOff();

                RasEntry entry = new RasEntry(strEntryname, strDialModifier,
                                    devInfo.DeviceType, devInfo.DeviceName);
                RasClient.SetEntry(entry);
                this.SetInternalGSMModemConfig(strEntryname);

                m_internalGSMConn.CloseModemPort();

                System.Threading.Thread.Sleep(1000);

                if (m_rasConnection == null || (m_rasConnection != null && !m_rasConnection.IsConnected()))
                {
                    m_rasConnection = RasClient.GetConnection(strEntryname, this.UserID, this.Password, "");
                }

                #region dial
                if (!m_rasConnection.IsConnected())
                {
                    TimerCallback timerDelegate = new TimerCallback(OnTimerTick);
                    lock (m_objDialSync)
                    {
                        m_thrdTimer = new Timer(OnTimerTick, null, m_nDialTimeout, m_nDialTimeout);
                        m_bRasDialReturned = false;
                        m_thrdWorkerThread = new Thread(Dial);
                        m_thrdWorkerThread.Start();
                        m_thrdWorkerThread.Join(m_nDialTimeout);
                        m_thrdTimer.Dispose();
                        m_thrdTimer = null;
                    }
                }
                #endregion

                if (!m_bRasDialReturned)
                {
                    m_bInternetConnEstablished = false;
                }
            }
            catch (ALRINOR.Renvirio.Connections.Ras.RasException ex)
            {
                m_bInternetConnEstablished = false;
                AppUtilities.LogError(log, ex);
            }
            catch (Exception ex)
            {
                m_bInternetConnEstablished = false;
                AppUtilities.LogError(log, ex);
            }
            finally
            {
                RaiseEventOnConnectionEstablished(m_bInternetConnEstablished);
                if (m_thrdTimer != null)
                    m_thrdTimer.Dispose();
                m_thrdTimer = null;
                if (!m_bInternetConnEstablished)
                {
                    this.Disconnect();
                }
            }
        }

        public override void ActivateConnectionViaComPort(ComPortConnection comPortConnection)
        {
        }


        public override void Disconnect()
        {
            try
            {
                if (m_rasConnection != null)
                {
                    m_rasConnection.HangUp();
                    log.Debug("Rasconnection hanged up");
                    m_rasConnection.Dispose();
                }
                if (m_internalGSMConn != null)
                {
                    m_internalGSMConn.CloseModemPort();
                }
                if (m_btDevice != null)
                {
                    m_btDevice.DeactivateDevice();
                }
            }
            catch (Exception ex)
            {
                AppUtilities.LogError(log, ex);
            }
            finally
            {
                m_rasConnection = null;
                m_btDevice = null;
                UnregisterEvents();
            }
        }

        #region Private Functions

        private void ActivateBluetoothDevice()
        {
            m_bBtDeviceConnected = false;
            try
            {
                if (m_btDevice != null)
                {
                    m_bBtDeviceConnected = m_btDevice.ActivateDevice();
                }
                else
                {
                    throw new Exception("Bluetooth device not found");
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                RaiseEventOnRealtimeDeviceConnected(m_bBtDeviceConnected);
            }
        }

        private void ActivateInternalGSMModem()
        {
            m_bInternalGSMConnected = false;
            try
            {
                m_internalGSMConn.SwitchONModem();
                m_internalGSMConn.WaitHandleSwitchModemONOFF.WaitOne(20000, false);
                m_internalGSMConn.InitializeModem(InternalGSMConnection.InitializationMode.InternetGPRS);
                m_bInternalGSMConnected = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                RaiseEventOnRealtimeDeviceConnected(m_bInternalGSMConnected);
            }
        }

        //.. ras dial function
        private void Dial()
        {
            try
            {
                if (m_rasConnection != null)
                {
                    m_rasConnection.Dial();
                }
            }
            catch (Exception ex)
            {
                m_bInternetConnEstablished = false;
                log.Error("Exception in RAS Dial: " + ex.Message);
            }
            finally
            {
                m_bRasDialReturned = true;
            }
        }
        private void OnTimerTick(object objStateInfo)
        {
            try
            {
                lock (m_objDialSync)
                {
                    if (!m_bRasDialReturned && m_thrdTimer != null)
                    {
                        if (m_thrdWorkerThread != null)
                        {
                            m_thrdWorkerThread.Abort();
                        }
                        Disconnect();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                m_thrdWorkerThread = null;
            }
        }
        #endregion

        #region ICloneable Members

            

        public object Clone()
        {
            InternetConnectionAPN clone = (InternetConnectionAPN)MemberwiseClone();
            clone.m_rasConnection = null;
            return clone;
        }
        #endregion
    }
}
