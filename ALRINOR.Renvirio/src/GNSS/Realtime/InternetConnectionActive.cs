/*
 * Connection kind for a network that is already up, so it adds nothing to the base activation
 * methods. IsConnected checks reachability by resolving a fixed public host name through DNS, and
 * any exception, such as a lookup failure, yields false. Clone returns a shallow copy.
 */
using System;
using System.Net;
using ALRINOR.Renvirio.Connections.Ras;
using ALRINOR.Renvirio.Connections.Phonebook;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.GNSS;
using System.Xml.Serialization;
using log4net;


namespace ALRINOR.Renvirio.GNSS.Realtime
{
    [Serializable()]
    [XmlType("InternetConnectionActive", Namespace = "ALRINOR.Devices.GNSS.Realtime")]
    internal class InternetConnectionActive : InternetConnection, ICloneable
    {
       

        #region Constructor/Destructor

        public InternetConnectionActive()
        {
            m_eConnectionType = ALRINOR.Renvirio.Devices.InternetConnectionType.ConcurrentNetwork;
        }
        #endregion

        #region Public Methods

        public bool IsConnected()
        {
            bool bIsConnected = true;
            try
            {
                IPHostEntry hostEntry = Dns.GetHostEntry("www.google.com");          
            }
            catch (Exception)
            {
                bIsConnected = false;
            }
            return bIsConnected;
        }
        /// <summary>
        /// Shallow copy: reference fields such as Server and the correction settings stay shared
        /// with the original.
        /// </summary>
        public object Clone()
        {
            return (MemberwiseClone());
        }
        #endregion
    }
}
