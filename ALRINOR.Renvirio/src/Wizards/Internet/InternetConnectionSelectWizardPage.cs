/*
 * A wizard page on which two radio buttons choose between a new internet connection and the
 * already active one, and that choice is written to the realtime device as its source connection.
 * SetObjects picks the realtime profile and wizard settings out of the shared object array and
 * applies the current selection, and the radio handlers reapply it on every change. The page's
 * content lives on pnlPage, which the host reparents through Parent and addresses through
 * WindowHandle. The Wizard getter builds the next wizard from the chosen connection's type: Wi-Fi
 * leads to InternetWizard, and anything else leads to a wizard starting at the new-profile
 * ConnectionTypeWizardPage.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ALRINOR.Renvirio.Wizards.Internet
{
	internal class InternetConnectionSelectWizardPage : Form, IWizardPage
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public InternetConnectionSelectWizardPage()
		{
            InitializeComponent();
            // Checking this fires rbtNewConn_CheckedChanged, but m_rtDevice is still null before
            // SetObjects runs, so SetObjects assigns the source connection.
            rbtNewConn.Checked = true;
		}

		#endregion

		#region IWizardPage Members

		/// <summary>
		/// Wizard this page belongs to.
		/// </summary>
		public IWizard Wizard
		{
			get
			{
                IWizard newWizard = null;

                // The source connection set by SetConnectionType is read as an InternetConnection;
                // its ConnectionType decides which wizard follows.
                ALRINOR.Renvirio.GNSS.Realtime.InternetConnection conn = (ALRINOR.Renvirio.GNSS.Realtime.InternetConnection)m_rtDevice.SourceConnection;
                
                if (conn.ConnectionType == Devices.InternetConnectionType.WiFi)
                {
                    newWizard = new InternetWizard();

                    // The same object array is handed on, so the next wizard works on the same
                    // profile, device and settings.
                    newWizard.SetObjects(m_arrObjects);
                }
                else
                {
                    bool useUmtsModem = false;
                    IWizardPage[] arrWizardPages = null;
                    
                    if (useUmtsModem)
                    {
                        m_settings.DeviceConnectionType = GNSS.Realtime.RealtimeDeviceConnectionType.InternalGSM;
                        ALRINOR.Renvirio.GNSS.Realtime.InternalGSMConnection gsmConn = new GNSS.Realtime.InternalGSMConnection();
                        m_rtDevice.DeviceConnection = gsmConn;

                        gsmConn.UseUMTS = true;

                        if (gsmConn.IsPINRequired())
                        {
                            arrWizardPages = new IWizardPage[] { new Wizards.NewProfile.PinPukCodesWizardPage() };
                        }
                        else
                        {
                            arrWizardPages = new IWizardPage[] { new InternetConnectionTypeWizardPage() };
                        }

                        m_rtProfile.Activate();
                    }
                    else
                    {
                        // We're using another device -> move on with 'new profile' wizard
                        arrWizardPages = new IWizardPage[] { new Wizards.NewProfile.ConnectionTypeWizardPage() };
                    }

                    // The new wizard gets an empty title, the chosen pages and the shared objects.
                    newWizard = new Wizard("", arrWizardPages, m_arrObjects);
                }

				return newWizard;
			}
		}

		/// <summary>
		/// Page's window handle.
		/// </summary>
		public IntPtr WindowHandle
		{
			get
			{
				return pnlPage.Handle;
			}
		}

		/// <summary>
		/// Sets the parent.
		/// </summary>
		public Control Parent
		{
			set
			{
				pnlPage.Parent = value;
			}
		}

		/// <summary>
		/// Indicates if the page has a new wizard.
		/// </summary>
		/// <returns></returns>
		public bool HasWizard()
		{
			return true;
		}

		/// <summary>
		/// Sets the objects.
		/// </summary>
		/// <param name="arrObject">Objects array.</param>
		public void SetObjects(object[] arrObject)
		{
			m_arrObjects = arrObject;

			// The loop stops at the first realtime profile, so settings objects placed after it
			// are not read; m_settings keeps its default instance when no settings object is
			// found.
			foreach (object obj in m_arrObjects)
			{
				if (obj is ALRINOR.Renvirio.GNSS.Realtime.IRealtimeProfile)
				{
					m_rtProfile = (ALRINOR.Renvirio.GNSS.Realtime.IRealtimeProfile)obj;
					m_rtDevice = ((ALRINOR.Renvirio.GNSS.Realtime.IRealtimeProfile)obj).Device;
					break;
				}
				else if (obj is Wizards.NewProfile.NewProfileWizard.Settings)
                {
                    m_settings = (NewProfile.NewProfileWizard.Settings)obj;
                }
			}

			// Applies the radio selection made in the constructor now that the device is known.
			SetConnectionType();
		}

		/// <summary>
		/// Page gets activated.
		/// </summary>
		public void Activate()
		{
		}

		/// <summary>
		/// Indicates if the user can go back.
		/// </summary>
		/// <param name="eType">Type.</param>
		/// <returns>True if the user can go back.</returns>
		public bool Deactivate(PageNavigationType eType)
		{
			// Navigation away from this page is always allowed.
			bool bRes = true;

			return bRes;
		}

		#endregion

		#region Protected

		/// <summary>
		/// Cleans up.
		/// </summary>
		/// <param name="disposing">Cleanup flag.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InternetConnectionSelectWizardPage));
			this.pnlPage = new ALRINOR.Renvirio.Controls.PanelEx();
			this.rbtNewConn = new RadioButton();
			this.rbtActiveConn = new RadioButton();
			this.lblTitle = new Label();
			this.pnlPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlPage
			// 
			resources.ApplyResources(this.pnlPage, "pnlPage");
			this.pnlPage.Controls.Add(this.rbtNewConn);
			this.pnlPage.Controls.Add(this.rbtActiveConn);
			this.pnlPage.Controls.Add(this.lblTitle);
			this.pnlPage.Name = "pnlPage";
			// 
			// rbtNewConn
			// 
			resources.ApplyResources(this.rbtNewConn, "rbtNewConn");
			this.rbtNewConn.Name = "rbtNewConn";
			this.rbtNewConn.CheckedChanged += new EventHandler(this.rbtNewConn_CheckedChanged);
			// 
			// rbtActiveConn
			// 
			resources.ApplyResources(this.rbtActiveConn, "rbtActiveConn");
			this.rbtActiveConn.Name = "rbtActiveConn";
			this.rbtActiveConn.CheckedChanged += new EventHandler(this.rbtActiveConn_CheckedChanged);
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// InternetConnectionSelectWizardPage
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pnlPage);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "InternetConnectionSelectWizardPage";
			this.pnlPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private

		private IContainer components = null;

		private ALRINOR.Renvirio.Controls.PanelEx pnlPage;
		private Label lblTitle;
		private RadioButton rbtActiveConn;
		private RadioButton rbtNewConn;

		/// <summary>
		/// Starts as a fresh instance, so m_settings is never null even when the object array holds
		/// no settings.
		/// </summary>
		private ALRINOR.Renvirio.Wizards.NewProfile.NewProfileWizard.Settings m_settings = new ALRINOR.Renvirio.Wizards.NewProfile.NewProfileWizard.Settings();

		/// <summary>
		/// Objects array.
		/// </summary>
		private object[] m_arrObjects;

		/// <summary>
		/// Realtime device.
		/// </summary>
		private ALRINOR.Renvirio.GNSS.Realtime.IRealtimeDevice m_rtDevice;

		/// <summary>
		/// Realtime profile.
		/// </summary>
		private ALRINOR.Renvirio.GNSS.Realtime.IRealtimeProfile m_rtProfile;

		#endregion

        /// <summary>
        /// Replaces the device's source connection with a new object on every call: an APN
        /// connection for rbtNewConn, or the active connection for rbtActiveConn. It reads both
        /// buttons rather than the sender and does nothing while no device is set or neither button
        /// is checked.
        /// </summary>
        private void SetConnectionType()
        {
            try
            {
                if (null != m_rtDevice)
                {
                    if (rbtNewConn.Checked)
                    {
                        m_rtDevice.SourceConnection = new ALRINOR.Renvirio.GNSS.Realtime.InternetConnectionAPN();
                    }
                    else if (rbtActiveConn.Checked)
                    {
                        m_rtDevice.SourceConnection = new ALRINOR.Renvirio.GNSS.Realtime.InternetConnectionActive();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both radio handlers call SetConnectionType whenever a button is checked or unchecked.
        /// </summary>
        private void rbtNewConn_CheckedChanged(object sender, EventArgs e)
        {
            SetConnectionType();
        }

        private void rbtActiveConn_CheckedChanged(object sender, EventArgs e)
        {
            SetConnectionType();
        }
    }
}
