using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS.NMEA;
using ALRINOR.Renvirio.GNSS.Realtime;

namespace ALRINOR.Renvirio.GNSS.Controls
{
    /// <summary>
    /// This control is used to show the RTK status on Statusbar.
    /// </summary>
    internal class RealtimeSourceControl : UserControl, ISurveyStatusbarControl
    {
        #region [Private variables]

        /// <summary>
        /// Boolean variable to determent whether enable the timer or not.
        /// </summary>
        private bool m_bEnableTimer;

        /// <summary>
        /// Boolean variable to indicate whether the control has a beacon profile.
        /// </summary>
        private bool m_bBeaconProfile;

        /// <summary>
        /// Boolean variable to record the status wether 
        /// the control has received a valid GGA message.
        /// </summary>
        private bool m_bReceivedGGAMsg;

        /// <summary>
        /// Boolean variable, indicate whether the type of the blink arrows.
        /// m_bTrue ? saort arrow: long arrow
        /// </summary>
        private bool m_bShortArrow = true;

        /// <summary>
        /// GNSS Device interface.
        /// </summary>
        private IGNSSDevice m_gnssDevice;

        /// <summary>
        /// IGNSSDeviceEvent interface
        /// </summary>
        private IGNSSDeviceEvents m_gnssDevEvents;

        /// <summary>
        /// Realtime device interface.
        /// </summary>
        private IRealtimeDevice m_rtDevice;

        /// <summary>
        /// GNSS device message system events.
        /// </summary>
        private INMEAMessagingSystemEvents m_nmeaMsgSystemEvents;

        /// <summary>
        /// Manager of the realtime profiles.
        /// </summary>
        private RealtimeProfileManager m_rtProfileManager = GNSSMeasurementEngine.ProfileManager;

        /// <summary>
        /// GNSS positioning system.
        /// </summary>
        private IGNSSPositioningSystem m_gnssPosSystem;

        /// <summary>
        /// The timer until the link arrows disappear.
        /// </summary>
        private Timer m_timer = new Timer();

        /// <summary>
        /// Boolean variable to indicate if the received corrections are applied.
        /// </summary>
        private bool m_bCorrectionsApplied;

        /// <summary>
        /// Boolean variable to indicate if the device is receiving corrections.
        /// </summary>
        private bool m_bReceivingCorrections;

        /// <summary>
        /// Last received time.
        /// </summary>
        private DateTime m_dtLastReceivedTime;

        /// <summary>
        /// Destination rectangle of the image.
        /// </summary>
        private Rectangle m_rectImgDestination = new Rectangle();

        /// <summary>
        /// Image drawing properties.
        /// </summary>
        private ImageAttributes m_imgAttributes = new ImageAttributes();

        /// <summary>
        /// Delegate of the SetTimer method.
        /// </summary>
        private SetTimerCallBack m_dlgSetTimer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Picture box showing the realtime source.
        /// </summary>
        private PictureBox pbxRealtimeSource;

        #endregion

        #region [Constructor & Destructor]

        /// <summary>
        /// Constructor method.
        /// </summary>
        public RealtimeSourceControl()
        {
            InitializeComponent();
            
            try
            {
                // The top-left pixel of the arrow bitmap is taken as its background colour and
                // keyed out when the arrow is painted.
                Color transparentColor = Resource.LinkArrowLong.GetPixel(0, 0);
                m_imgAttributes.SetColorKey(transparentColor, transparentColor);
                m_timer.Tick += new EventHandler(m_timer_Tick);
                // 800 ms is the blink period. It also sets the granularity of the 2-second stop
                // check in the tick handler.
                m_timer.Interval = 800;
                m_timer.Enabled = false;
                m_dlgSetTimer = new SetTimerCallBack(SetTimer);
                // Setting Device here subscribes the profile and RTK events and draws the current
                // source. Any exception is swallowed, which leaves the control blank but still
                // usable.
                Device = GNSSMeasurementEngine.Device;
            }
            catch
            { }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~RealtimeSourceControl()
        {
            // The static engine events and the profile manager hold references to this control
            // while it is subscribed; Dispose unsubscribes it, and so does this finalizer.
            DetachAllEvents();
        }

        private void DetachAllEvents()
        {
            DetachDeviceEvents();

            if (m_evhCurrentProfileChanged != null)
            {
                m_rtProfileManager.OnCurrentProfileChanged -= m_evhCurrentProfileChanged;
            }

            if (m_evhOnRTKConnected != null)
            {
                GNSSMeasurementEngine.OnRTKConnected -= m_evhOnRTKConnected;
            }

            if (m_evhOnRTKDisconnected != null)
            {
                GNSSMeasurementEngine.OnRTKDisconnected -= m_evhOnRTKDisconnected;
            }

            //Event handler
            if (m_evhCorrDataReceived != null && m_rtDevice != null)
            {
                m_rtDevice.OnCorrectionDataReceived -= m_evhCorrDataReceived;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                DetachAllEvents();
                m_timer.Enabled = false;
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region [Component Designer generated code]

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbxRealtimeSource = new PictureBox();
            this.SuspendLayout();
            // 
            // pbxRealtimeSource
            // 
            this.pbxRealtimeSource.Dock = DockStyle.Fill;
            this.pbxRealtimeSource.Location = new Point(0, 0);
            this.pbxRealtimeSource.Name = "pbxRealtimeSource";
            this.pbxRealtimeSource.Size = new Size(46, 46);
            this.pbxRealtimeSource.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxRealtimeSource.Resize += new EventHandler(this.pbxRealtimeSource_Resize);
            this.pbxRealtimeSource.Paint += new PaintEventHandler(this.pbxRealtimeSource_Paint);
            // 
            // RealtimeSourceControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            this.Controls.Add(this.pbxRealtimeSource);
            this.Name = "RealtimeSourceControl";
            this.Size = new Size(46, 46);
            this.ResumeLayout(false);
        }

        #endregion

        #region [Private methods]

        /// <summary>
        /// Update the realtime source.
        /// </summary>
        /// <param name="eProfileType"></param>
        private void UpdateRealtimeSource(RealtimeProfileType eProfileType)
        {
            try
            {
                // Both beacon flags are reset on every profile change so that a non-beacon profile
                // animates right away. Only a beacon profile over an RTK radio connection turns
                // the GGA gating back on.
                m_bBeaconProfile = false;
                m_bCorrectionsApplied = true;
                if (m_nmeaMsgSystemEvents != null)
                {
                    // The NMEA handler is removed before the switch so that switching back to a
                    // beacon profile cannot subscribe it twice. Removing a handler that is not
                    // subscribed does nothing.
                    m_nmeaMsgSystemEvents.OnNewNMEAMessage -= m_evhOnNewNmeaMsg;
                }

                switch (eProfileType)
                {
                    case RealtimeProfileType.RADIO:
                        pbxRealtimeSource.Image = Resource.DialUp;
                        break;
                    case RealtimeProfileType.NTRIPCLIENT:
                        pbxRealtimeSource.Image = Resource.Internet;
                        break;
                    case RealtimeProfileType.BEACON:
                        pbxRealtimeSource.Image = Resource.Beacon;
                        //The issue of problem report #17356
                        if ((m_rtDevice != null) &&
                            (m_rtDevice.SourceConnection is RadioConnection) &&
                            (((RadioConnection)m_rtDevice.SourceConnection).DeviceType == RadioDeviceType.RTK))
                        {
                            m_bCorrectionsApplied = false;
                            m_bBeaconProfile = true;
                            if (m_nmeaMsgSystemEvents != null)
                            {
                                m_nmeaMsgSystemEvents.OnNewNMEAMessage += m_evhOnNewNmeaMsg;
                            }
                        }
                        break;
                    case RealtimeProfileType.SBAS:
                        pbxRealtimeSource.Image = Resource.SBAS;
                        break;
                    case RealtimeProfileType.NONE:
                        pbxRealtimeSource.Image = null;
                        break;
                }
                // Each profile change starts from the short arrow, so the first tick switches to
                // the long one.
                m_bShortArrow = true;
                pbxRealtimeSource.Invalidate();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Update the link arrow.
        /// </summary>
        private void UpdateLinkArrow()
        {
            try
            {
                if (!pbxRealtimeSource.InvokeRequired)
                {
                    pbxRealtimeSource.Invalidate();
                }
                else
                {
                    pbxRealtimeSource.Invoke(m_evhUpdateLinkArrow);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Invalidate the picture box.
        /// </summary>
        private void InvalidateRTSourcePictureBox()
        {
            pbxRealtimeSource.Invalidate();
        }

        /// <summary>
        /// Device diconnected.
        /// </summary>
        private void OnDeviceDisconnected()
        {
            try
            {
                m_bShortArrow = true;
                // Clearing the flag before SetTimer makes the timer switch off. The arrow is reset
                // to short so that it is drawn in its resting state.
                m_bEnableTimer = false;
                if (!this.InvokeRequired)
                {
                    SetTimer();
                }
                else
                {
                    this.Invoke(m_dlgSetTimer);
                }
                UpdateLinkArrow();

                //removed the event handler of the realtime data.
                if (m_gnssDevice != null)
                {
                    // This tests m_gnssDevice but uses m_nmeaMsgSystemEvents. If the device does
                    // not implement the NMEA events, the resulting exception is swallowed, and the
                    // correction-data handler below is then left attached.
                    m_nmeaMsgSystemEvents.OnNewNMEAMessage -= m_evhOnNewNmeaMsg;
                }

                if (m_rtDevice != null)
                {
                    m_rtDevice.OnCorrectionDataReceived -= m_evhCorrDataReceived;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On current profile changed.
        /// </summary>
        /// <param name="rtProfile">New IRealtimeProfile object.</param>
        private void OnCurrentProfileChanged(IRealtimeProfile rtProfile)
        {
            try
            {
                // The correction handler is always detached on a profile change. It is attached
                // again only by the RTK-connected event, so a new profile shows its icon but does
                // not blink until it connects.
                if (m_rtDevice != null)
                {
                    m_rtDevice.OnCorrectionDataReceived -= m_evhCorrDataReceived;
                }

                if (rtProfile == null)
                {
                    if (!this.InvokeRequired)
                    {
                        UpdateRealtimeSource(RealtimeProfileType.NONE);
                    }
                    else
                    {
                        // Profile changes can be raised off the UI thread. The image and picture
                        // box must be updated on the thread that owns them.
                        this.Invoke(m_evhUpdateRealtimeSource, RealtimeProfileType.NONE);
                    }
                    return;
                }
                // The device is captured before the source update, because the beacon branch
                // checks its connection type.
                m_rtDevice = rtProfile.Device;
                if (!this.InvokeRequired)
                {
                    UpdateRealtimeSource(rtProfile.Type);
                }
                else
                {
                    this.Invoke(m_evhUpdateRealtimeSource, rtProfile.Type);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On correction data received.
        /// </summary>
        /// <param name="Data">The raw data.</param>
        /// <param name="DataLength">The length of the raw data.</param>
        private void m_rtDevice_OnCorrectionDataReceived(byte[] Data, int DataLength)
        {
            // For a beacon profile, the corrections count as applied only once the receiver
            // reports a solution type other than plain GPS or SBAS. Until then the tick keeps the
            // arrow still.
            if (m_bBeaconProfile && !m_bCorrectionsApplied && m_gnssPosSystem != null)
            {
                if (m_gnssPosSystem.PositionType != GNSSSolutionType.GPS &&
                    m_gnssPosSystem.PositionType != GNSSSolutionType.SBAS)
                {
                    m_bCorrectionsApplied = true;
                }
            }

            m_bReceivingCorrections = true;
            // The timer is only switched on here and is never switched off. It stops only from the
            // tick's 2-second check or from a disconnect.
            if (!m_timer.Enabled)
            {
                m_bEnableTimer = true;
                // Correction data can arrive on a device thread, and the timer belongs to the UI
                // thread, so SetTimer is marshalled through Invoke.
                if (!this.InvokeRequired)
                {
                    SetTimer();
                }
                else
                {
                    this.Invoke(m_dlgSetTimer);
                }
            }
        }

        /// <summary>
        /// Set the timer.
        /// </summary>
        private void SetTimer()
        {
            m_timer.Enabled = m_bEnableTimer;
        }

        /// <summary>
        /// The delegetes of a long method SetTimer().
        /// </summary>
        private delegate void SetTimerCallBack();

        /// <summary>
        /// On RTK device connected.
        /// </summary>
        private void GNSSMeasurementEngineApp_OnRTKConnected()
        {
            try
            {
                if (m_rtProfileManager.CurrentProfile != null)
                {
                    if (m_rtDevice != null)
                    {
                        m_rtDevice.OnCorrectionDataReceived -= m_evhCorrDataReceived;
                    }

                    // The handler is moved to the current profile's device. It is removed from the
                    // previous device first, so only one device ever drives the arrow.
                    m_rtDevice = m_rtProfileManager.CurrentProfile.Device;
                    if (m_rtDevice != null)
                    {
                        m_rtDevice.OnCorrectionDataReceived += m_evhCorrDataReceived;

                        //add event handlers at the beacon profile.
                        if ((m_gnssDevice != null) &&
                            m_rtProfileManager.CurrentProfile.Type == RealtimeProfileType.BEACON)
                        {
                            // Unlike UpdateRealtimeSource, this branch subscribes the GGA handler
                            // for any beacon profile, whatever the connection type.
                            m_nmeaMsgSystemEvents.OnNewNMEAMessage += m_evhOnNewNmeaMsg;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On RTK disconnected.
        /// </summary>
        private void GNSSMeasurementEngineApp_OnRTKDisconnected()
        {
            try
            {
                // Clearing this flag before SetTimer runs is what actually stops the timer.
                m_bEnableTimer = false;

                //removed the event handler of the realtime data.
                if (m_gnssDevice != null)
                {
                    m_nmeaMsgSystemEvents.OnNewNMEAMessage -= m_evhOnNewNmeaMsg;
                }

                if (!this.InvokeRequired)
                {
                    SetTimer();
                }
                else
                {
                    this.Invoke(m_dlgSetTimer);
                }

                if (m_rtDevice != null)
                {
                    m_rtDevice.OnCorrectionDataReceived -= m_evhCorrDataReceived;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// On new nmea message received.
        /// </summary>
        /// <param name="Message">INMEAMessage</param>
        private void OnNewNMEAMessage(INMEAMessage Message)
        {
            try
            {
                if (Message is IGGAMessage)
                {
                    IGGAMessage gga = (IGGAMessage)Message;

                    //Check if the latitude of the GGA message is available.
                    if (!Double.IsNaN(gga.Latitude))
                    {
                        m_bReceivedGGAMsg = true;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Timer event handler.
        /// Implementation of the animation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            //Check if the rtk device is a beacon connection and has recived a valid GGA msg.
            if (m_bBeaconProfile && !m_bReceivedGGAMsg)
            {
                // Beacon profiles keep the arrow still until a GGA message with a usable latitude
                // arrives. The flags are not reset here, so any correction data already flagged
                // stays flagged until a fix comes in.
                return;
            }

            //Update the animation if corrections status is applied.
            if (m_bCorrectionsApplied)
            {
                //if the device is not receiving correction data, after 2 seconds, stop
                //the animation.
                if (!m_bReceivingCorrections)
                {
                    // Corrections count as ended once more than 2 seconds have passed since the
                    // last tick that saw data. At an 800 ms interval the arrow stops on the third
                    // tick without data, roughly 2.4 seconds after the last packet.
                    TimeSpan ts = (DateTime.Now).Subtract(m_dtLastReceivedTime);
                    if (ts.TotalSeconds > 2)
                    {
                        m_timer.Enabled = false;
                        return;
                    }
                }
                else
                {
                    // The last-received time is stamped on the tick, not when the data event
                    // fires, so the 2-second window is only accurate to one timer interval.
                    m_dtLastReceivedTime = DateTime.Now;
                }

                // Toggling between the short and long arrow on each 800 ms tick is what produces
                // the blink.
                m_bShortArrow = !m_bShortArrow;
                UpdateLinkArrow();
            }
            // Both flags are cleared after every tick, so the next tick shows the arrow as
            // receiving only if new data or a new GGA fix arrived within one 800 ms interval.
            m_bReceivingCorrections = false;
            m_bReceivedGGAMsg = false;
        }

        /// <summary>
        /// Resize the image when resized the picturebox.
        /// </summary>
        private void pbxRealtimeSource_Resize(object sender, EventArgs e)
        {
            m_rectImgDestination.Width = pbxRealtimeSource.Width;
            m_rectImgDestination.Height = pbxRealtimeSource.Height;
            // The arrow is drawn over the whole picture box, stretched to the same size as the
            // source image.
            m_rectImgDestination.Location = pbxRealtimeSource.Location;
        }

        /// <summary>
        /// Paint the image contained in picturebox.
        /// </summary>
        private void pbxRealtimeSource_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                Bitmap m_refBitmap = m_bShortArrow ? Resource.LinkArrowShort : Resource.LinkArrowLong;
                // With no source image there is nothing to draw an arrow on. Setting the bitmap to
                // null makes DrawImage throw, and the catch below swallows it, so only the
                // background is painted.
                if (pbxRealtimeSource.Image == null)
                {
                    m_refBitmap = null;
                }

                // The colour key uses the top-left pixel of the long arrow, so that pixel's colour
                // is drawn transparent over the source image.
                g.DrawImage(m_refBitmap, m_rectImgDestination,
                    0, 0, m_refBitmap.Width, m_refBitmap.Height, GraphicsUnit.Pixel, m_imgAttributes);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Update control.
        /// </summary>
        private void UpdateControl()
        {
            OnCurrentProfileChanged(m_rtProfileManager.CurrentProfile);
        }

        /// <summary>
        /// Attach device events.
        /// </summary>
        private void AttachDeviceEvents()
        {
            // Every device interface is optional. When a cast fails, that event group is simply
            // not subscribed.
            m_gnssDevEvents = m_gnssDevice as IGNSSDeviceEvents;
            if (m_gnssDevEvents != null)
            {
                if (m_evhOnDeviceDisconnected == null)
                {
                    m_evhOnDeviceDisconnected = new GNSSDeviceEvents.OnDisconnectedEventHandler(
                        OnDeviceDisconnected);
                }
                m_gnssDevEvents.OnDisconnected += m_evhOnDeviceDisconnected;
            }

            //NMEA messaging
            m_nmeaMsgSystemEvents = m_gnssDevice as INMEAMessagingSystemEvents;
            if (m_nmeaMsgSystemEvents != null)
            {
                if (m_evhOnNewNmeaMsg == null)
                {
                    m_evhOnNewNmeaMsg = new NMEAMessagingSystemEvents.OnNewNMEAMessageEventHandler(
                        OnNewNMEAMessage);
                }
                m_nmeaMsgSystemEvents.OnNewNMEAMessage += m_evhOnNewNmeaMsg;
            }
        }

        /// <summary>
        /// Detach device events.
        /// </summary>
        private void DetachDeviceEvents()
        {
            if (m_gnssDevEvents != null)
            {
                m_gnssDevEvents.OnDisconnected -= m_evhOnDeviceDisconnected;
            }

            if (m_nmeaMsgSystemEvents != null)
            {
                m_nmeaMsgSystemEvents.OnNewNMEAMessage -= m_evhOnNewNmeaMsg;
            }
        }

        #endregion

        #region [Event Handlers]

        /// <summary>
        /// The delegate of the UpdateLinkArrow method.
        /// </summary>
        private delegate void UpdateLinkArrowEventHandler();
        private UpdateLinkArrowEventHandler m_evhUpdateLinkArrow;

        /// <summary>
        /// The delegate of the UpdateRealTimeSource method.
        /// </summary>
        /// <param name="eProfileType"></param>
        private delegate void UpdateRealTimeSourceEventHandler(RealtimeProfileType eProfileType);
        private UpdateRealTimeSourceEventHandler m_evhUpdateRealtimeSource;

        /// <summary>
        /// event handler for GNSS device disconnected.
        /// </summary>
        private GNSSDeviceEvents.OnDisconnectedEventHandler m_evhOnDeviceDisconnected;

        /// <summary>
        /// Event handlers for nmea messages.
        /// </summary>
        private NMEAMessagingSystemEvents.OnNewNMEAMessageEventHandler m_evhOnNewNmeaMsg;

        /// <summary>
        /// handler for event OnCorrectionDataReceived
        /// </summary>
        private RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler m_evhCorrDataReceived;

        /// <summary>
        /// Event handler for event current profile changed.
        /// </summary>
        private RealtimeProfileManagerEvents.OnCurrentProfileChangedEventHandler m_evhCurrentProfileChanged;

        /// <summary>
        /// Event handler for event OnRTKConnected.
        /// </summary>
        private GNSSMeasurementEngine.OnRTKConnectedEventHandler m_evhOnRTKConnected;

        /// <summary>
        /// Event handler for event OnRTKDisconnected.
        /// </summary>
        private GNSSMeasurementEngine.OnRTKDisconnectedEventHandler m_evhOnRTKDisconnected;

        #endregion

        #region [Properties & Events]

        /// <summary>
        /// Interface ISurveyDevice.
        /// </summary>
        public ISurveyDevice Device
        {
            get
            {
                return m_gnssDevice;
            }
            set
            {
                // Events are detached from the old device before the field is replaced. Otherwise
                // the old device would keep calling into this control.
                DetachDeviceEvents();

                //set GNSS device.
                m_gnssDevice = value as IGNSSDevice;

                //GNSS Positioning system.
                m_gnssPosSystem = m_gnssDevice as IGNSSPositioningSystem;

                // The manager and engine subscriptions are created only once per control, guarded
                // by null handler fields. Changing the device again does not add them a second
                // time.
                if (m_gnssPosSystem != null)
                {
                    if (m_evhUpdateLinkArrow == null)
                    {
                        m_evhUpdateLinkArrow = new UpdateLinkArrowEventHandler(
                            InvalidateRTSourcePictureBox);
                    }

                    if (m_evhUpdateRealtimeSource == null)
                    {
                        m_evhUpdateRealtimeSource = new UpdateRealTimeSourceEventHandler(
                            UpdateRealtimeSource);
                    }

                    if (m_evhCorrDataReceived == null)
                    {
                        m_evhCorrDataReceived = new RealtimeDeviceEvents.OnCorrectionDataReceivedEventHandler(
                            m_rtDevice_OnCorrectionDataReceived);
                    }

                    if (m_evhCurrentProfileChanged == null)
                    {
                        //event handler
                        m_evhCurrentProfileChanged = new RealtimeProfileManagerEvents.OnCurrentProfileChangedEventHandler(
                            OnCurrentProfileChanged);
                        m_rtProfileManager.OnCurrentProfileChanged += m_evhCurrentProfileChanged;
                    }

                    if (m_evhOnRTKConnected == null)
                    {
                        m_evhOnRTKConnected = new GNSSMeasurementEngine.OnRTKConnectedEventHandler(
                            GNSSMeasurementEngineApp_OnRTKConnected);
                        GNSSMeasurementEngine.OnRTKConnected += m_evhOnRTKConnected;
                    }

                    if (m_evhOnRTKDisconnected == null)
                    {
                        m_evhOnRTKDisconnected = new GNSSMeasurementEngine.OnRTKDisconnectedEventHandler(
                            GNSSMeasurementEngineApp_OnRTKDisconnected);
                        GNSSMeasurementEngine.OnRTKDisconnected += m_evhOnRTKDisconnected;
                    }
                }

                AttachDeviceEvents();
                // The icon is refreshed straight away from the current profile, without waiting
                // for a profile-change event.
                UpdateControl();
            }
        }

        #endregion
    }
}
