namespace ALRINOR.Renvirio.GNSS.Realtime
{
    using ALRINOR.Renvirio.Utilities;
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// This class represents the Dial Up Station Manager module that is used to query predefined dial up stations from an XML file
    /// </summary>
    class DialUpStationManager
    {
        #region Static Data

        /// <summary>
        /// File name joined to SettingsPath in Load and Save.
        /// </summary>
        private const String c_strFile = "DialUpStationDefinitions.xml";

        #endregion

        #region Data Members

        /// <summary>
        /// Set by any change to the list; cleared only by Load and Save.
        /// </summary>
        private bool m_bDirty;
        
        #endregion

        #region Station Data

        private String m_strSettingsPath;

        /// <summary>
        /// Keyed by station id, so the int indexer returns stations in Guid order, not insertion
        /// order.
        /// </summary>
        public SortedList<Guid, DialUpStation> m_slstDialUpStations = new SortedList<Guid, DialUpStation>();

        #endregion

        #region Constructor

        /// <summary>
        /// Dial Up station manager constuctor
        /// </summary>
        public DialUpStationManager()
        {
        }

        /// <summary>
        /// Dial Up station manager constuctor
        /// </summary>
        public DialUpStationManager(String strPath)
        {
            this.SettingsPath = strPath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the number of Dial Up stations available
        /// </summary>
        public int Count
        {
            get
            {
                return m_slstDialUpStations.Count;
            }
        }

        /// <summary>
        /// Indexer to access the Dial Up Stations
        /// </summary>
        public DialUpStation this[int pos]
        {
            get
            {
                // pos must be between 0 and Count - 1; otherwise this throws.
                return m_slstDialUpStations.Values[pos];
            }
        }

        /// <summary>
        /// Gets or sets the folder of the Dial Up Stations file
        /// </summary>
        public String SettingsPath
        {
            set
            {
                // Null or empty paths throw ArgumentNullException, so the path is never empty once
                // set.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException();

                m_strSettingsPath = value;
            }
            get
            {
                return m_strSettingsPath;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the stations
        /// </summary>
        public void Clear()
        {
            // Marked dirty even when the list was already empty.
            m_bDirty = true;
            m_slstDialUpStations.Clear();
        }

        /// <summary>
        /// Checks/Detects if the Station List has been altered
        /// </summary>
        public bool IsDirty()
        {
            return m_bDirty;
        }

        /// <summary>
        /// Querys the Dial Up Stations for the specified station ID
        /// </summary>
        /// <param name="ID">A stations 'GUID'</param>
        /// <returns>A Dial Up station instance</returns>
        public DialUpStation QueryStation(Guid ID)
        {
            // Unknown ids return null instead of throwing.
            if (!m_slstDialUpStations.ContainsKey(ID))
            {
                return null;
            }
            else
            {
                return m_slstDialUpStations[ID];
            }
        }

        /// <summary>
        /// Adds a station instance to our list
        /// </summary>
        /// <param name="Station"></param>
        public void AddStation(DialUpStation Station)
        {
            // Duplicate ids are ignored silently and leave the dirty flag unchanged.
            if (!m_slstDialUpStations.ContainsKey(Station.ID))
            {
                m_bDirty = true;
                m_slstDialUpStations.Add(Station.ID, Station);
            }
        }

        /// <summary>
        /// Removes the specified instance form our list
        /// </summary>
        /// <param name="ID"></param>
        public void RemoveStation(Guid ID)
        {
            if (m_slstDialUpStations.ContainsKey(ID))
            {
                m_bDirty = true;
                m_slstDialUpStations.Remove(ID);
            }
        }

        /// <summary>
        /// Updates the existing Station using a new isntanec
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NewStation"></param>
        public void UpdateStation(Guid ID, DialUpStation NewStation)
        {
            // Unknown ids are ignored; this never adds a station.
            if (m_slstDialUpStations.ContainsKey(ID))
            {
                m_bDirty = true;
                m_slstDialUpStations[ID] = NewStation;
            }
        }

        /// <summary>
        /// Checks/Ensures the uniqueness of the specified station identifier
        /// </summary>
        public bool IsStationNameUnique(string strStationName)
        {
            foreach (KeyValuePair<Guid, DialUpStation> pair in m_slstDialUpStations)
            {
                // Ordinal, case-sensitive comparison; an existing station's own name also counts
                // as taken.
                if (pair.Value.Name == strStationName)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the Dial Up stations.xml file
        /// </summary>
        public void Load()
        {
            // Cleared first, so a missing file results in an empty list.
            m_slstDialUpStations.Clear();

            // Load the dial up stations file
            String strPath = m_strSettingsPath + @"\.\" + c_strFile;

            if (File.Exists(strPath))
            {
                using (FileStream stream = File.Open(strPath, FileMode.Open, FileAccess.Read))
                {
                    using (XmlFormatter formatter = new XmlFormatter(XmlFormatter.CreateReader(stream)))
                    {
                        // Types the serializer must know to read the sorted list and its entries.
                        Type[] arrXmlIncludeTypes = new Type[3] { 
                            typeof(SortedList<Guid, DialUpStation>),
                            typeof(KeyValuePair<Guid, DialUpStation>), 
                            typeof(DialUpStation) };                        

                        SortedList<Guid, DialUpStation> Stations = (SortedList<Guid, DialUpStation>)formatter.Deserialize("DialUpStationDefs", arrXmlIncludeTypes);
                        // A null result keeps the emptied list.
                        if (Stations != null)
                        {
                            m_slstDialUpStations = Stations;
                        }
                    }
                }
            }

            // A fresh load is clean even when no file was found.
            m_bDirty = false;
        }

        /// <summary>
        /// Saves the Dial Up stations file
        /// </summary>
        public void Save()
        {
            String strPath = m_strSettingsPath + @"\.\" + c_strFile;

            // FileMode.Create truncates an existing file, so the whole list is rewritten each
            // time.
            using (FileStream stream = File.Open(strPath, FileMode.Create, FileAccess.Write))
            {
                using (XmlFormatter formatter = new XmlFormatter(XmlFormatter.CreateWriter(stream)))
                {
                    XmlWriter writer = formatter.Writer;
                    // The list is wrapped in a Root element around the DialUpStationDefs element
                    // that Load reads.
                    writer.WriteStartElement("Root");

                    formatter.Serialize("DialUpStationDefs", m_slstDialUpStations);

                    writer.WriteEndElement();
                    // Flushed before the formatter and stream are disposed so the file is
                    // complete.
                    writer.Flush();
                }
            }

            m_bDirty = false;
        }
        #endregion
    }
}
