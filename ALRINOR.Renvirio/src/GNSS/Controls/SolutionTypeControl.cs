/*
 * Shows the GNSS solution type of the measurement engine's device as an icon in a status-bar
 * control. The Device setter unhooks the old device's events, casts the new object to the device
 * and positioning-system interfaces, subscribes to connect, disconnect and position-type events,
 * and then refreshes the icon. Each event handler either calls UpdatePositionType directly or
 * marshals the call to the UI thread through Invoke with a cached delegate. UpdatePositionType
 * picks the picture, and it forces "no fix" whenever the device is missing or disconnected.
 */
namespace ALRINOR.Renvirio.GNSS.Controls
{
    using ALRINOR.Renvirio;
    using ALRINOR.Renvirio.GNSS.Devices;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// This UserControl features the Solution Type used in the GNSS Measurement Engine
    /// </summary>
    class SolutionTypeControl : System.Windows.Forms.UserControl, ISurveyStatusbarControl
    {
        #region Events

        /// <summary>
        /// Delegate bound to UpdatePositionType, passed to Invoke when an event arrives on a non-UI
        /// thread; it is created in the Device setter only when the device is a positioning system.
        /// </summary>
        private UpdatePositionTypeEventHandler m_evhUpdatePositionType;

        /// <summary>
        /// Handler delegates are created once and reused, so that the -= in DetachDeviceEvents
        /// removes the same instances that were added.
        /// </summary>
        private GNSSDeviceEvents.OnConnectedEventHandler m_evhOnDeviceConnected;
        private GNSSDeviceEvents.OnDisconnectedEventHandler m_evhOnDeviceDisconnected;
        private GNSSPositioningSystemEvents.OnPositionTypeChangedEventHandler m_evhPositionTypeChanged;

        #endregion

        #region Data Members

        /// <summary>
        /// m_gnssDevice and m_gnssPosSystem refer to the same object seen through two interfaces;
        /// either is null when the cast fails.
        /// </summary>
        private IGNSSDevice m_gnssDevice;
        private IGNSSDeviceEvents m_gnssDevEvents;
        private IGNSSPositioningSystem m_gnssPosSystem;
        private IGNSSPositioningSystemEvents m_gnssPosSystemEvents;

        #endregion

        #region Constructor

        /// <summary>
        /// Features the Solution Type control used in the StatusDialog's status bar
        /// </summary>
        public SolutionTypeControl()
        {
            try
            {
                InitializeComponent();

                // Goes through the Device setter, so the events are attached and the icon is set;
                // any failure is swallowed and leaves the control blank.
                this.Device = GNSSMeasurementEngine.Device;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SolutionTypeControl()
        {
            // Runs on the finalizer thread; the device's events keep a reference to this control,
            // so unsubscribing must be done explicitly through Device, Dispose or this method.
            this.DetachDeviceEvents();
        }

        #endregion

        #region Private Methods

        private void UpdatePositionType(GNSSSolutionType ePosType)
        {
            try
            {
                // override to invalid solution in case that the device is not connected
                if (m_gnssDevice == null || !m_gnssDevice.IsConnected())
                {
                    // A disconnected device shows no icon, whatever solution type the positioning
                    // system still reports.
                    ePosType = GNSSSolutionType.Invalid;
                }

                // update the graphic icon
                switch (ePosType)
                {
                    // no fix available
                    case GNSSSolutionType.Invalid:
                        this.picBox.Image = null;
                        break;

                    // pseudorange solution
                    case GNSSSolutionType.Pseudorange:
                        this.picBox.Image = Resource.NavigatedSolution;
                        break;

                    // differential solutions
                    case GNSSSolutionType.DifferentialRTK_Float:
                    // Float RTK and RTCM share the code-solution icon; only fixed RTK gets the
                    // phase icon.
                    case GNSSSolutionType.DifferentialRTCM:
                        this.picBox.Image = Resource.CodeSolution;
                        break;

                    // phase solution
                    case GNSSSolutionType.DifferentialRTK_Fixed:
                        this.picBox.Image = Resource.PhaseSolution;
                        break;

                    default:
                        // An unlisted solution type returns without touching or repainting, so the
                        // previous icon stays.
                        return;
                }

                // Forces a repaint so the new image shows at once.
                this.Invalidate();
            }
            catch { }
        }

        private void OnDeviceConnected()
        {
            try
            {
                if (this.InvokeRequired == false)
                {
                    UpdatePositionType(this.m_gnssPosSystem.PositionType);
                }
                else
                {
                    // Invoke blocks the event thread until the UI thread has run
                    // UpdatePositionType; any exception is swallowed.
                    this.Invoke(this.m_evhUpdatePositionType, new object[] { m_gnssPosSystem.PositionType });
                }
            }
            catch { }
        }

        private void OnDeviceDisconnected()
        {
            try
            {
                if (this.InvokeRequired == false)
                {
                    UpdatePositionType(GNSSSolutionType.Invalid);
                }
                else
                {
                    this.Invoke(this.m_evhUpdatePositionType, new object[] { GNSSSolutionType.Invalid });
                }
            }
            catch { }
        }

        private void OnPositionTypeChanged(GNSSSolutionType PositionType)
        {
            try
            {
                if (this.InvokeRequired == false)
                {
                    // On the UI thread the icon follows the system's current PositionType property
                    // rather than the event argument.
                    UpdatePositionType(this.m_gnssPosSystem.PositionType);
                }
                else
                {
                    this.Invoke(this.m_evhUpdatePositionType, new object[] { PositionType });
                }
            }
            catch { }
        }

        /// <summary>
        /// With no positioning system, the icon is left unchanged.
        /// </summary>
        private void UpdateControl()
        {
            if (m_gnssPosSystem != null)
            {
                UpdatePositionType(m_gnssPosSystem.PositionType);
            }
        }

        /// <summary>
        /// A device may implement either events interface, both or neither; only the interfaces it
        /// has are subscribed.
        /// </summary>
        private void AttachDeviceEvents()
        {
            // Subscribe to device events.
            m_gnssDevEvents = m_gnssDevice as IGNSSDeviceEvents;
            if (m_gnssDevEvents != null)
            {
                if (m_evhOnDeviceConnected == null)
                    m_evhOnDeviceConnected = new GNSSDeviceEvents.OnConnectedEventHandler(this.OnDeviceConnected);

                if (m_evhOnDeviceDisconnected == null)
                    m_evhOnDeviceDisconnected = new GNSSDeviceEvents.OnDisconnectedEventHandler(this.OnDeviceDisconnected);

                m_gnssDevEvents.OnConnected += m_evhOnDeviceConnected;
                m_gnssDevEvents.OnDisconnected += m_evhOnDeviceDisconnected;
            }

            // Subcribe to positioning system events.
            m_gnssPosSystemEvents = m_gnssDevice as IGNSSPositioningSystemEvents;

            if (m_gnssPosSystemEvents != null)
            {
                if (m_evhPositionTypeChanged == null)
                    m_evhPositionTypeChanged = new GNSSPositioningSystemEvents.OnPositionTypeChangedEventHandler(this.OnPositionTypeChanged);

                m_gnssPosSystemEvents.OnPositionTypeChanged += m_evhPositionTypeChanged;
            }
        }

        /// <summary>
        /// Relies on the stored event interfaces from the last attach, so it still reaches the
        /// previous device after m_gnssDevice has changed.
        /// </summary>
        private void DetachDeviceEvents()
        {
            // Unsubscribe from device events
            if (m_gnssDevEvents != null)
            {
                m_gnssDevEvents.OnConnected -= m_evhOnDeviceConnected;
                m_gnssDevEvents.OnDisconnected -= m_evhOnDeviceDisconnected;
            }

            // Unsubcribe from positioning system events
            if (m_gnssPosSystemEvents != null)
            {
                m_gnssPosSystemEvents.OnPositionTypeChanged -= m_evhPositionTypeChanged;
            }
        }
        #endregion

        #region Useful Members
        /// <summary>
        /// Gets and sets the associated GNSS positoning device
        /// </summary>
        /// <remarks>
        /// The object expected to be passed here is an instance of any of the IGNSSDevice types.
        /// </remarks>
        public ISurveyDevice Device
        {
            get
            {
                return this.m_gnssDevice;
            }
            set
            {
                // Detaching must happen before the fields are overwritten, or the old device would
                // keep raising events into this control.
                this.DetachDeviceEvents();

                // An object that is not an IGNSSDevice leaves every device field null, so the
                // getter returns null and nothing is subscribed.
                m_gnssDevice = value as IGNSSDevice;
                m_gnssPosSystem = m_gnssDevice as IGNSSPositioningSystem;

                if (m_gnssPosSystem != null && m_evhUpdatePositionType == null)
                    m_evhUpdatePositionType = new UpdatePositionTypeEventHandler(this.UpdatePositionType);

                this.AttachDeviceEvents();
                // Shows the new device's state at once instead of waiting for its next event; for
                // a null device the old icon remains.
                this.UpdateControl();
            }
        }
        #endregion

        #region Implementation
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Unsubscribes before the child controls are disposed, so a late event does not
                // update a disposed picture box.
                this.DetachDeviceEvents();

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Signature matches UpdatePositionType so the method can be wrapped and passed to Invoke.
        /// </summary>
        delegate void UpdatePositionTypeEventHandler(GNSSSolutionType ePosType);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picBox;

        #region Designer generated code
        /// <summary>
        /// The picture box fills the 46x46 control and stretches each icon to that size over a
        /// light grey background.
        /// </summary>
        private void InitializeComponent()
        {
            this.picBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBox.Location = new System.Drawing.Point(0, 0);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(46, 46);
            this.picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // SolutionTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi; 
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.picBox);
            this.Name = "SolutionTypeControl";
            this.Size = new System.Drawing.Size(46, 46); 
            this.ResumeLayout(false);

        }
        #endregion     

        #endregion  
    }
}
