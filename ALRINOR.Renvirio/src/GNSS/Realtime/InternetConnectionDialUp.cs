/*
 * Internet connection over a circuit-switched dial-up call, made either through a Bluetooth phone
 * or through the internal GSM modem. Each activation first switches on the device and then picks
 * the call's bearer settings from the AccessPoint protocol. It then rebuilds a RAS phonebook entry
 * that dials AccessPoint.PhoneNumber. The dial itself runs on a worker thread that the caller
 * joins for up to 90 seconds, with a timer callback guarded by m_objDialSync as a watchdog. Every
 * activation ends by raising OnConnectionEstablished with its result and, on failure, calling
 * Disconnect, which hangs up, releases the device and clears all subscribers.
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
using log4net;


namespace ALRINOR.Renvirio.GNSS.Realtime
{
    [Serializable()]
    [XmlType("InternetConnectionDialUp", Namespace = "ALRINOR.Devices.GNSS.Realtime")]
    internal class InternetConnectionDialUp : InternetConnection
    {
        #region Member Variables

        [XmlIgnore()]
        private static ILog log = LogManager.GetLogger("ALRINOR.Renvirio.GNSS.Realtime.InternetConnectionDialUp");
        /// <summary>
        /// Taken from the BluetoothConnection passed in. Disconnect deactivates it and then sets it
        /// to null.
        /// </summary>
        [XmlIgnore()]
        private ALRINOR.Renvirio.Connections.Bluetooth.BluetoothDevice m_btDevice;
        /// <summary>
        /// Starts as true at the start of each activation. It is set to false by any failed step,
        /// including an exception inside Dial, and it is the value finally reported through
        /// OnConnectionEstablished.
        /// </summary>
        [XmlIgnore()]
        private bool m_bInternetConnEstablished;
        /// <summary>
        /// Reused while it reports a connection. Disconnect and Clone set it to null.
        /// </summary>
        [XmlIgnore()]
        private ALRINOR.Renvirio.Connections.Ras.RasConnection m_rasConnection = null;
        /// <summary>
        /// Held by the activation methods for the whole dial wait and taken by OnTimerTick before
        /// it acts.
        /// </summary>
        [XmlIgnore()]
        private readonly object m_objDialSync = new object();

        /// <summary>
        /// Must be set before activation. Its Protocol chooses the bearer command and its
        /// PhoneNumber is what the entry dials. If it is null, the resulting exception is caught
        /// and activation reports false.
        /// </summary>
        [XmlElement(ElementName = "AccessPoint")]
        private DialUpStation m_AccessPoint;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Marks this instance as circuit-switched data.
        /// </summary>
        public InternetConnectionDialUp()
        {
            m_eConnectionType = ALRINOR.Renvirio.Devices.InternetConnectionType.CSD;
        }
        /// <summary>
        /// If the connection was never disconnected, the finalizer still hangs up the RAS call when
        /// the object is collected.
        /// </summary>
        ~InternetConnectionDialUp()
        {
            if (m_rasConnection != null)
            {
                m_rasConnection.HangUp();
            }
        }
        #endregion

        #region Properties

        public DialUpStation AccessPoint
        {
            get { return m_AccessPoint; }
            set { m_AccessPoint = value; }
        }
        #endregion

        #region Public Methods
        //Function to connect to a realtime source via bluetooth
        public override void ActivateConnectionViaBluetooth(BluetoothConnection btConnection)
        {
            m_btDevice = btConnection.Device;
            m_bInternetConnEstablished = true;
            try
            {
                // Raises OnRealtimeDeviceConnected with the activation result. A missing device
                // throws, and that throw lands in the catch below.
                ActivateBluetoothDevice();
                if (!m_bBtDeviceConnected)
                {
                    m_bInternetConnEstablished = false;
                    // Returning from inside try still runs the finally block, so a failure to
                    // activate raises false and calls Disconnect.
                    return;
                }

                if (m_rasConnection != null && m_rasConnection.IsConnected())
                {
                    // An open connection is kept: the finally block then reports true and does not
                    // disconnect.
                    return;
                }


                // Each protocol sets its dial modifier, as the internal modem's init command does.
                if (m_AccessPoint.Protocol == DialUpProtocol.P9600V110T)
                {
                    // The three checks are independent, so a protocol not listed leaves whatever
                    // dial modifier RAS already had.
                    RasClient.SetDialModifier("+CBST=0,0,1");
                }
                if (m_AccessPoint.Protocol == DialUpProtocol.P9600V110N8S1)
                {
                    RasClient.SetDialModifier("+CBST=71,0,1");
                }
                if (m_AccessPoint.Protocol == DialUpProtocol.P9600V32N8S1)
                {
                    RasClient.SetDialModifier("+CBST=39,0,1");
                }


                System.Threading.Thread.Sleep(500);
                // Looks up the RAS modem device whose name matches the Bluetooth device name, and
                // uses its type and name for the new entry.
                RasDeviceInfo devInfo = RasClient.GetDevice(m_btDevice.DeviceName, c_strModemType);
                SetNetworkLocationWizardOff();
                // One entry per phone. For example, a device address that prints as "00a1b2c3d4e5"
                // gives "DialUp_00A1B2C3D4E5".
                string strEntryname = "DialUp_" + m_btDevice.Address.ToString().ToUpper();
                // Removes an old entry of the same name, so the entry set next always carries the
                // current phone number and device.
                if (RasClient.EntryExist(strEntryname))
                {
                    RasClient.DeleteEntry(strEntryname);
                }
                RasEntry entry = new RasEntry(strEntryname, m_AccessPoint.PhoneNumber,
                                    devInfo.DeviceType, devInfo.DeviceName);
                RasClient.SetEntry(entry);
                System.Threading.Thread.Sleep(500);
                //open existing connection
                if (m_rasConnection == null || (m_rasConnection != null && !m_rasConnection.IsConnected()))
                {
                    // Only a missing or dropped connection is replaced. The credentials come from
                    // UserID and Password.
                    m_rasConnection = RasClient.GetConnection(strEntryname, this.UserID, this.Password, "");
                }

                #region dial
                if (!m_rasConnection.IsConnected())
                {
                    // Circuit-switched calls get 90 seconds instead of the 30-second default, and
                    // the field keeps 90000 for every later dial on this instance.
                    m_nDialTimeout = 90000;
                    TimerCallback timerDelegate = new TimerCallback(OnTimerTick);
                    // The timer is created and disposed while the dial lock is held, so a tick that
                    // fires during Join does nothing and this method alone tears down a timed-out dial.
                    lock (m_objDialSync)
                    {
                        m_thrdTimer = new Timer(OnTimerTick, null, m_nDialTimeout, m_nDialTimeout);
                        m_bRasDialReturned = false;
                        m_thrdWorkerThread = new Thread(Dial);
                        m_thrdWorkerThread.Start();
                        // Returns when Dial has finished or after 90 seconds, whichever comes
                        // first. The worker is not stopped here when the wait runs out.
                        m_thrdWorkerThread.Join(m_nDialTimeout);
                        m_thrdTimer.Dispose();
                        m_thrdTimer = null;
                    }
                }
                #endregion

                // Dial sets this flag in its finally block even when it fails. So false here means
                // only that the wait ran out, and a dial error has already reset
                // m_bInternetConnEstablished inside Dial.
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
                // The outcome is raised before Disconnect, because Disconnect unregisters every
                // subscriber.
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
                // A live connection counts as success: the device event reports true and the
                // finally block reports true without dialing.
                if (m_rasConnection != null && m_rasConnection.IsConnected())
                {
                    RaiseEventOnRealtimeDeviceConnected(true);
                    return;
                }

                // Switches on the modem and initializes it for CSD dial-up. It raises the device
                // event, and it rethrows any failure into the catch below.
                ActivateInternalGSMModem();
                if (!m_bInternalGSMConnected)
                {
                    m_bInternetConnEstablished = false;
                    return;
                }
                string strInitCmd = "";
                // Only these three protocols set a command. Any other protocol leaves strInitCmd
                // empty, and it is passed to SendCommand as is.
                switch (m_AccessPoint.Protocol)
                {
                    case DialUpProtocol.P9600V110T:
                        strInitCmd = "AT+CBST=0,0,1";
                        break;
                    case DialUpProtocol.P9600V110N8S1:
                        strInitCmd = "AT+CBST=71,0,1";
                        break;
                    case DialUpProtocol.P9600V32N8S1:
                        strInitCmd = "AT+CBST=39,0,1";
                        break;
                }

                m_internalGSMConn.SendCommand(strInitCmd, 2000);
                System.Threading.Thread.Sleep(1000);
                RasDeviceInfo devInfo = RasClient.GetDevice(InternalGSMConnection.ModemName, c_strModemType);
                // Always the same entry name, since there is only one internal modem.
                string strEntryname = "DialUp_InternalModem";
                if (RasClient.EntryExist(strEntryname))
                {
                    RasClient.DeleteEntry(strEntryname);
                }

                SetNetworkLocationWizardOff();
                RasEntry entry = new RasEntry(strEntryname, m_AccessPoint.PhoneNumber,
                                    devInfo.DeviceType, devInfo.DeviceName);
                RasClient.SetEntry(entry);
                // Runs after SetEntry, so the binary device configuration goes under the key of
                // the entry that was just written.
                this.SetInternalGSMModemConfig(strEntryname);
                // Closes the port used for the AT commands above before the RAS connection dials
                // the same modem.
                m_internalGSMConn.CloseModemPort();
                System.Threading.Thread.Sleep(1000);

                //open existing connection
                if (m_rasConnection == null || (m_rasConnection != null && !m_rasConnection.IsConnected()))
                {
                    m_rasConnection = RasClient.GetConnection(strEntryname, this.UserID, this.Password, "");
                }

                #region dial
                if (!m_rasConnection.IsConnected())
                {
                    m_nDialTimeout = 90000;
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

        public override void ActivateConnectionViaComPort(ComPortConnection comPortConnection)
        {
        }


        /// <summary>
        /// Each step is guarded by a null check, so calling this twice, or before any activation,
        /// only repeats what is still set.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (m_rasConnection != null)
                {
                    m_rasConnection.HangUp();
                    m_rasConnection.Dispose();
                }
                if (m_internalGSMConn != null)
                {
                    // m_internalGSMConn is not set to null, so every later Disconnect closes the
                    // modem port again.
                    m_internalGSMConn.CloseModemPort();
                }
                if (m_btDevice != null)
                {
                    m_btDevice.DeactivateDevice();
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception: StackTrace: " + ex.StackTrace + " Message: " + ex.Message);
            }
            finally
            {
                m_rasConnection = null;
                m_btDevice = null;
                // Clears both events, so callers must subscribe again before the next activation.
                UnregisterEvents();
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Raises OnRealtimeDeviceConnected from the finally block, so subscribers get false even
        /// when the device is missing and the exception is rethrown.
        /// </summary>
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

        /// <summary>
        /// Waits up to 20 seconds for the modem to signal that switching finished, but the result
        /// of WaitOne is ignored, so initialization goes ahead after a timeout as well.
        /// </summary>
        private void ActivateInternalGSMModem()
        {
            m_bInternalGSMConnected = false;
            try
            {
                m_internalGSMConn.SwitchONModem();
                m_internalGSMConn.WaitHandleSwitchModemONOFF.WaitOne(20000, false);
                m_internalGSMConn.InitializeModem(InternalGSMConnection.InitializationMode.InternetCSDDialup);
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
        /// <summary>
        /// Runs on a timer thread; it waits for the dial lock, which the caller holds until Join
        /// returns and the timer is gone.
        /// </summary>
        private void OnTimerTick(object objStateInfo)
        {
            try
            {
                lock (m_objDialSync)
                {
                    // Acts only if the dial has not returned and the caller has not yet disarmed
                    // the timer. In that case it stops the worker and tears the connection down.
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
                // Runs on every tick, whether or not the guarded branch was taken.
                m_thrdWorkerThread = null;
            }
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The copy shares the Bluetooth device, the access point and the event subscribers
            // with the original. Only the RAS connection is cleared, so the clone dials its own.
            InternetConnectionDialUp clone = (InternetConnectionDialUp)MemberwiseClone();
            clone.m_rasConnection = null;
            return clone;
        }
        #endregion
    }
}
