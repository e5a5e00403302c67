namespace ALRINOR.Renvirio.Wizards.Bluetooth
{
    using ALRINOR.Renvirio.Connections.Bluetooth;
    using ALRINOR.Renvirio.Forms;
    using ALRINOR.Renvirio.GNSS;
    using ALRINOR.Renvirio.GNSS.Realtime;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Xml.Serialization;
    using System.Windows.Forms;

    /// <summary>
    /// Features the pairing and search of Bluetooth devices
    /// </summary>
    class BTDevicesWizardPage : System.Windows.Forms.Form, IWizardPage
    {
        #region Fields

        /// <summary>
        /// Upper bound on devices passed to one scan by the Search button.
        /// </summary>
        private const int           c_nMaxDevices       = 50;         
        /// <summary>
        /// Makes the first false assignment to DeviceFound show the search prompt instead of a
        /// not-found message; SetObjects sets it back to true before each reload.
        /// </summary>
        private bool                m_bFirstSearch      = true;
        private bool                m_bDeviceFound;
        private object[]            m_arrObjects;
        /// <summary>
        /// Set by the caller; it changes the found-device message and allows the passkey dialog on
        /// Next.
        /// </summary>
        private bool                m_bIsPropertyPage;        
        private Guid                m_guidBTServiceID;
        
        /// <summary>
        /// Null until the user picks an entry or a previous selection is restored; Wizard and
        /// Deactivate branch on null.
        /// </summary>
        private BluetoothDevice     m_btDevice;
        private RealtimeProfileType m_eRtProfileType;        

        /// <summary>
        /// Replaced in SetObjects by the profile's own connection, so setting Device here writes to
        /// the profile's connection.
        /// </summary>
        private BluetoothConnection m_btConnection = new BluetoothConnection();
        /// <summary>
        /// Only the paired query fills this, never a scan, so IsDevicePaired compares against the
        /// paired set even after a search has replaced the list.
        /// </summary>
        private BluetoothDevice[]   m_arrPairedBTDevices;
        /// <summary>
        /// Kept index-aligned with the list box items, so a list box index selects the matching
        /// device.
        /// </summary>
        private List<BluetoothDevice> m_lstBtDevices = new List<BluetoothDevice>();

        #endregion             
     
        #region Properties

        /// <summary>
        /// This flag indictes if a devicce was found
        /// </summary>
        public bool DeviceFound
        {
            get
            {
                return m_bDeviceFound;
            }
            // Updates the title and message labels from the found state, so it must run on the UI
            // thread.
            set
            {
                m_bDeviceFound = value;

                if (m_bDeviceFound == true)
                {
                    lblTitle.Text = Resource.BTDeviceFound;
                    lblMsg.Text   = m_bIsPropertyPage ? Resource.BTSelectDeviceOk: Resource.BTSelectDevice; 
                }
                else
                { 
                    // First empty result after SetObjects: prompt the user to search rather than
                    // report a failure.
                    if (m_bFirstSearch)
                    {
                        lblTitle.Text = Resource.SearchBTDevices;
                        m_bFirstSearch = false;
                    }
                    else
                    {
                        lblTitle.Text = Resource.BTDeviceNotFound;
                    }

                    // Shown for every empty result, first or not.
                    lblMsg.Text = Resource.BTDeviceEnsureAvailability;
                }
            }
        }

        /// <summary>
        /// This flag indictes if the wizard is called from a a property page
        /// </summary>
        public bool IsPropertyPage
        {
            get
            {
                return m_bIsPropertyPage;
            }
            set
            {
                m_bIsPropertyPage = value;
            }
        }

        /// <summary>
        /// The selected Bluetooth device
        /// </summary>
        /// 
        public BluetoothDevice Device
        {
            get
            {
                return m_btDevice;
            }
            set
            {
                m_btDevice = value;
            }
        }

        /// <summary>
        /// The Bluetooth service id to be used for device search 
        /// If guid.Emty then all service devices are searched
        /// </summary>
        /// 
        public Guid BluetoothServiceID
        {
            get
            {
                return m_guidBTServiceID;
            }
            set
            {
                m_guidBTServiceID = value;
            }
        }

        /// <summary>
        /// Gets the found bluetooth devices
        /// </summary>
        /// <returns></returns>
        public List<BluetoothDevice> GetPairedDevices()
        {
            // Returns the live list behind the list box, which holds scan results after a search,
            // not only paired devices.
            return m_lstBtDevices;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a BTDevicesWizardPage instance that is used to search and pair
        /// Bluetooth devices
        /// </summary>
        public BTDevicesWizardPage()
        {            
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Invokes the edit properties dialog to enter the passkey of the already paired device
        /// </summary>
        private void ShowPasskeyPropertyDialog()
        {
            // Any failure here is swallowed so leaving the page is never blocked by the passkey
            // dialog.
            try
            {
                // Already paired devices skip the passkey dialog.
                bool bIsPaired = IsDevicePaired();

                if (bIsPaired)
                    return;

                IWizardPage pPage = new BTPasskeyWizardPage();
                // The selected device goes first, followed by the wizard objects, e.g. 2 objects
                // become 3 with the device at index 0.
                object[] arrObjects = new object[m_arrObjects.Length + 1];
                arrObjects[0] = m_btDevice;
                m_arrObjects.CopyTo(arrObjects, 1);

                pPage.SetObjects(arrObjects);

                EditPropertiesWizardDialog dlg = new EditPropertiesWizardDialog(pPage);
                dlg.Text = Resource.BluetoothProperties;
                dlg.Run();

            }
            catch { }
        }

        /// <summary>
        /// Loads the paired devices of the currently selected Bluetooth service
        /// </summary>
        private void LoadPairedDevices()
        {
            // The previous cursor is restored in finally even when the query throws.
            Cursor cursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.lbxBTDevices.Items.Clear();
                this.m_lstBtDevices.Clear();

                // query the bluetooth modems
                if (m_eRtProfileType == RealtimeProfileType.DialUp_GSM || m_eRtProfileType == RealtimeProfileType.DialUp_Mobile)
                {
                    m_arrPairedBTDevices = GNSSMeasurementEngine.PairedBluetoothDevicesManager.GetPairedModemDevices();
                }
                // query the bluetooth radios
                else if (m_eRtProfileType == RealtimeProfileType.RtcmRadio)
                {
                    m_arrPairedBTDevices = GNSSMeasurementEngine.PairedBluetoothDevicesManager.GetPairedRadioDevices();
                }

                // fill in the bluetooth devices
                foreach (BluetoothDevice btDevice in m_arrPairedBTDevices)
                {
                    this.lbxBTDevices.Items.Add(btDevice.DeviceName);
                    m_lstBtDevices.Add(btDevice);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor.Current = cursor;
                // Runs after every reload so the labels always match the list, including the empty
                // case.
                this.DeviceFound = lbxBTDevices.Items.Count > 0;
            }
        }

        /// <summary>
        /// Searches the target Bluetooth device of the currently selected Bluetooth Service
        /// </summary>
        private bool SearchBluetoothDevices()
        {
            // Stays false when the scan throws, so the page then reports no device found.
            bool bDeviceFound = false;

            try
            {
                // Both lists are cleared together to keep indexes aligned.
                this.lbxBTDevices.Items.Clear();
                this.m_lstBtDevices.Clear();

                // search for Bluetooth devices
                using (BluetoothClient btClient = new BluetoothClient())
                {
                    // A service id of Guid.Empty scans for devices of all services.
                    BluetoothDevice[] arrBTDevices = btClient.ScanDevices(c_nMaxDevices, this.m_guidBTServiceID);
                    bDeviceFound = (arrBTDevices.Length > 0);

                    // fill in the bluetooth devices
                    foreach (BluetoothDevice btDevice in arrBTDevices)
                    {
                        this.lbxBTDevices.Items.Add(btDevice.DeviceName);
                        m_lstBtDevices.Add(btDevice);
                    }
                }
            }
            catch (Exception)
            {
            }

            return bDeviceFound;
        }

        /// <summary>
        /// Selects the entry whose address matches; no match leaves the selection unchanged.
        /// </summary>
        private void SelectDevice(BluetoothDevice btDevice)
        {
            try
            {
                for (int i = 0; i < m_lstBtDevices.Count; i++)
                {
                    BluetoothDevice pBtDevice = m_lstBtDevices[i];
                    if (btDevice.Address == pBtDevice.Address)
                    {
                        // Setting the index raises SelectedIndexChanged, which stores the device
                        // and assigns it to the connection.
                        lbxBTDevices.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception) 
            {
            }
        }

        #endregion

        #region Event Handling
        
        /// <summary>
        /// This event is fired when the selection changed in the devices listbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbxBTDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing the list box can raise this event with index -1; these guards skip the
                // empty cases and the catch covers the rest.
                if (lbxBTDevices.Items.Count <= 0)
                    return;

                if (this.m_lstBtDevices.Count <= 0)
                    return;

                // Relies on the list box and the device list holding the same order.
                m_btDevice = m_lstBtDevices[lbxBTDevices.SelectedIndex];
                m_btConnection.Device = m_btDevice;
            }
            catch (Exception) 
            {
            }
        }   

        /// <summary>
        /// This event fires when the Search button
        /// is raised. Search button show search Bluetooth Devices.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // set the wait cursor
            Cursor cursor = Cursor.Current;
            try
            {
                // The scan blocks the UI thread, so the wait cursor is shown and restored in
                // finally.
                Cursor.Current = Cursors.WaitCursor;

                // search for Bluetooth devices
                DeviceFound = SearchBluetoothDevices();
            }
            catch { }
            finally
            {
                // set the default cursor
                Cursor.Current = cursor;
            }
        }     

        /// <summary>
        /// Removes the selected device form PIM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbxBTDevices.Items.Count <= 0)
                    return;

                int nIndex = lbxBTDevices.SelectedIndex;
                if (nIndex < 0)
                    return;

                // The entry is taken from the device list by the same index before that list is
                // shrunk, keeping both lists aligned afterwards.
                lbxBTDevices.Items.RemoveAt(nIndex);
                BluetoothDevice btDevice = m_lstBtDevices[nIndex];

                // remove the serial port
                if (m_eRtProfileType == RealtimeProfileType.RtcmRadio)
                {
                    GNSSMeasurementEngine.PairedBluetoothDevicesManager.RemoveSerialPortDevice(btDevice.Address);
                }
                // remove the BT device
                else
                {
                    btDevice.RemovePairedDevice();
                }

                m_lstBtDevices.RemoveAt(nIndex);

                // drop the removed device from the selection and the paired set
                if (m_btDevice != null && m_btDevice.Address == btDevice.Address)
                    m_btDevice = null;

                if (m_arrPairedBTDevices != null)
                {
                    List<BluetoothDevice> lstPaired = new List<BluetoothDevice>();
                    foreach (BluetoothDevice pairedDevice in m_arrPairedBTDevices)
                    {
                        if (pairedDevice.Address != btDevice.Address)
                            lstPaired.Add(pairedDevice);
                    }
                    m_arrPairedBTDevices = lstPaired.ToArray();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion 

        #region IWizardPage Members

        /// <summary>
        /// Next page wizard
        /// </summary>
        /// <returns>Returns an IWizard instance</returns>
        public IWizard Wizard
        {
            get
            {
                // The returned wizard holds one page: a failure result, a success result or the
                // passkey page.
                IWizardPage[] arrPages = null;
                object[] arrObject = null;

                // no device found
                // just notify this event back to the caller for graphical representation
                if (m_btDevice == null)
                {
                    // set the last wizard page for notice of connection failure
                    BTResultWizardPage lastPage = new BTResultWizardPage();
                    lastPage.ConnectionSuccess = false;

                    IWizardPage result = lastPage;
                    arrPages = new IWizardPage[] { result };

                    arrObject = m_arrObjects;
                }
                else
                {
                    // Paired devices need no passkey, so they go straight to a success result
                    // page.
                    bool bIsPaired = IsDevicePaired();

                    // add the connection and Bluetooth device
                    List<object> arrObjects = new List<object>();
                    arrObjects.AddRange(m_arrObjects);
                    // The device is appended after the incoming objects, unlike the passkey dialog
                    // which puts it first.
                    arrObjects.Add(m_btDevice);                        
                   
                    // if already paired then notify back the successful connection
                    if (bIsPaired == true)
                    {
                        // set the last wizard page for notice of connection success
                        BTResultWizardPage lastPage = new BTResultWizardPage();
                        lastPage.ConnectionSuccess = true;

                        IWizardPage result = lastPage;
                        arrPages = new IWizardPage[] { result };
                    }
                    // otherwise navigate to the next passkey page in wizard
                    else
                    {
                        // continue pairing with the device
                        arrPages = new IWizardPage[] { new BTPasskeyWizardPage() };
                    }

                    arrObject = arrObjects.ToArray();
                }

                return new Wizard(string.Empty, arrPages, arrObject);
            }
        }
        
        /// <summary>
        /// Compares by address against the last paired query; any exception, including a null
        /// selection, counts as not paired.
        /// </summary>
        private bool IsDevicePaired()
        {
            bool bPaired = false;

            try
            {
                // check if BT device is already paired
                if (m_arrPairedBTDevices != null && m_arrPairedBTDevices.Length > 0)
                {
                    foreach (BluetoothDevice btDevice in m_arrPairedBTDevices)
                    {
                        if (m_btDevice.Address == btDevice.Address)
                        {
                            bPaired = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                bPaired = false;
            }

            return bPaired;
        }

        /// <summary>
        /// Return the window handle for this wizard page
        /// </summary>
        public IntPtr WindowHandle
        {
            // The wizard host embeds the inner panel, not this form.
            get { return pnlPage.Handle; }
        }

        /// <summary>
        /// Set the parent window for this wizard
        /// </summary>
        /// 
        public new System.Windows.Forms.Control Parent
        {
            // Reparents only the inner panel so the host shows the page content without this form.
            set { pnlPage.Parent = value; }
        }

        /// <summary>
        /// Wizard pages return true when they have a "Next" page
        /// </summary>
        /// <returns></returns>
        public bool HasWizard()
        {
            return true;
        }

        /// <summary>
        /// Pass in serializable objecs to use during wizard
        /// </summary>
        /// <param name="arrObject"></param>
        public void SetObjects(object[] arrObject)
        {
            // Every IRealtimeProfile in the array reloads the list; with several profiles the last
            // one wins.
            m_arrObjects = arrObject;
                                                
            // retrieve Bluetooth profile from the list of objects
            foreach (object objParam in m_arrObjects)
            {                
                if (objParam is IRealtimeProfile)
                {
                    IRealtimeProfile profile = (IRealtimeProfile)objParam;

                    // Throws InvalidCastException if the profile's device connection is not a
                    // BluetoothConnection.
                    m_btConnection = (BluetoothConnection)profile.Device.DeviceConnection;
                    m_eRtProfileType = profile.Type;

                    // get right service guid for search operation
                    // using Dialup Networking service guid for GSM and Mobile
                    if (m_eRtProfileType == RealtimeProfileType.DialUp_GSM ||
                        m_eRtProfileType == RealtimeProfileType.DialUp_Mobile)
                    {
                        // Sets the service used by later scans; other profile types keep the
                        // previous id.
                        m_guidBTServiceID = BluetoothServices.DialupNetworking;
                    }
                    // using virtual serial port guid for RTCM radio
                    else if (m_eRtProfileType == RealtimeProfileType.RtcmRadio)
                    {
                        m_guidBTServiceID = BluetoothServices.SerialPort;
                    }

                    // Reset so the first empty paired list shows the search prompt.
                    m_bFirstSearch = true;

                    // load only paired devices
                    LoadPairedDevices();

                    // select the previously selected Bluetooth device
                    BluetoothDevice btDevice = m_btConnection.Device;
                    if (btDevice != null)
                        SelectDevice(btDevice);
                }
            }
        }

        /// <summary>
        /// This event happens right before this wizard will be displayed
        /// </summary>
        public void Activate()
        {            
        }

        /// <summary>
        /// This event happens when this wizard page is left
        /// </summary>
        public bool Deactivate(PageNavigationType eType)
        {
            try
            {
                // save the settings only if page navigates to Next page
                // avoids loading dialog to save when cancelled
                if (eType == PageNavigationType.Next)
                {
                    // A selection is required only when the list has entries; an empty list lets
                    // Next pass with no device and leads to the failed result page.
                    if (lbxBTDevices.Items.Count > 0)
                    {
                        // no bluetooth device selected
                        if (m_btDevice == null)
                        {
                            MessageBox.Show(Resource.MsgNoBTDeviceSelected, Resource.MsgCaptionValueRequired, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            // Returning false keeps the wizard on this page.
                            return false;
                        }
                    }

                    // set device for the connection
                    m_btConnection.Device = m_btDevice;

                    // invoke the edit properties dialog for the settings of passkey
                    // if we are paired but we don't have the passkey yet
                    if (m_bIsPropertyPage && m_btConnection.Device != null)
                    {
                        ShowPasskeyPropertyDialog();
                    }
                }               

                // save the paired devices only for serial radio
                if (m_eRtProfileType == RealtimeProfileType.RtcmRadio)
                {
                    GNSSMeasurementEngine.PairedBluetoothDevicesManager.Save();
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and the page still returns true so navigation continues.
                AppUtilities.LogError(log, exc);
            }

            return true;
        }
        #endregion 

        #region Implementation
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer    components;
        private ALRINOR.Renvirio.Controls.PanelEx         pnlPage;
        private System.Windows.Forms.Label          lblTitle;
        private System.Windows.Forms.ListBox lbxBTDevices;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lblMsg;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BTDevicesWizardPage));
            this.pnlPage = new ALRINOR.Renvirio.Controls.PanelEx();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lbxBTDevices = new System.Windows.Forms.ListBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPage
            // 
            resources.ApplyResources(this.pnlPage, "pnlPage");
            this.pnlPage.Controls.Add(this.lblMsg);
            this.pnlPage.Controls.Add(this.btnRemove);
            this.pnlPage.Controls.Add(this.btnSearch);
            this.pnlPage.Controls.Add(this.lbxBTDevices);
            this.pnlPage.Controls.Add(this.lblTitle);
            this.pnlPage.Name = "pnlPage";
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lbxBTDevices
            // 
            resources.ApplyResources(this.lbxBTDevices, "lbxBTDevices");
            this.lbxBTDevices.Name = "lbxBTDevices";
            this.lbxBTDevices.SelectedIndexChanged += new System.EventHandler(this.lbxBTDevices_SelectedIndexChanged);
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // BTDevicesWizardPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlPage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BTDevicesWizardPage";
            this.pnlPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion  

        /// <summary>
        /// Diagnostic logger
        /// </summary>
        [XmlIgnore]
        static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

    }
}
