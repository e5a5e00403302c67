/*
 * Shows how many GPS and GLONASS satellites the current GNSS device tracks, as a small status-bar
 * tile. The tile is a stretched background image with a "G" row in the top half and, for
 * GPS+GLONASS receivers, an "R" row in the bottom half, each with its count right-aligned. The
 * Device setter unhooks the previous device, hooks the connect, disconnect and tracked-satellite
 * events of the new one, and pulls its current state through UpdateControl. Because callbacks can
 * arrive on other threads, each handler checks InvokeRequired and either calls SetImage and
 * UpdateNumberOfSatellites directly or marshals them through cached delegates. Counts live in
 * fields and are drawn by the picture box's Paint handler, which rebuilds its font only after the
 * control has been resized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.Devices;

namespace ALRINOR.Renvirio.GNSS.Controls
{
    internal class NumUsedSatellitesStatusControl : System.Windows.Forms.UserControl, ISurveyStatusbarControl
	{
        #region Constructor / Destructor -----------------------------------------------

		public NumUsedSatellitesStatusControl()
		{
            InitializeComponent();

            try
            {
                // Read once here; the Paint handler adds one point to every computed font size
                // while this is set.
                m_bIsSysBigFont = AppUtilities.IsSystemSetToBigFont;

                // Goes through the Device setter, so events are hooked and the counts loaded at
                // once; any exception here is swallowed so construction still completes.
                Device = GNSSMeasurementEngine.Device;
            }
            catch
            {
            }
		}

        /// <summary>
        /// Dispose unhooks the device events, which otherwise keep this control alive; the
        /// finalizer unhooks them too.
        /// </summary>
        ~NumUsedSatellitesStatusControl()
        {
            DetachDeviceEvents();
        }

        #endregion Constructor / Destructor --------------------------------------------

        #region Properties -------------------------------------------------------------

        /// <summary>
        /// The getter returns the stored IGNSSDevice. A value that is not an IGNSSDevice is stored
        /// as null, so no events are hooked and UpdateControl does nothing.
        /// </summary>
        public ISurveyDevice Device
        {
            get
            {
                return m_gnssDevice;
            }
            set
            {
                // Must run before the fields are replaced, because it unsubscribes through the
                // event interfaces cached from the previous device.
                DetachDeviceEvents();

                m_gnssDevice = value as IGNSSDevice;
                m_gnssSatelliteInfoSys = m_gnssDevice as IGNSSSatelliteInfoSystem;

                // The Invoke delegates are created once, and only for devices that expose
                // satellite info; the cross-thread paths of UpdateControl and the event handlers
                // pass them to Invoke.
                if (m_gnssSatelliteInfoSys != null)
                {
                    if (m_evhSetNrSatellitesImage == null)
                        m_evhSetNrSatellitesImage = new SetNumberOfSatellitesImageEventHandler(SetImage);

                    if (m_evhUpdateNrSatellites == null)
                        m_evhUpdateNrSatellites = new UpdateNumberOfSatellitesEventHandler(UpdateNumberOfSatellites);
                }

                AttachDeviceEvents();

                // Loads the antenna type, image and both counts straight away instead of waiting
                // for the next device event.
                UpdateControl();
            }
        }

        #endregion Properties ----------------------------------------------------------

        #region Protected Methods ------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // Only the disposing path unhooks the device events; the finalizer handles the other
            // path.
            if (disposing)
                DetachDeviceEvents();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods ---------------------------------------------------
        
        #region Private Methods --------------------------------------------------------

        private void InitializeComponent()
        {
            this.pbxSatellitesInfo = new PictureBox();
            this.SuspendLayout();
            // 
            // pbxSatellitesInfo
            // 
            this.pbxSatellitesInfo.Dock = DockStyle.Fill;
            this.pbxSatellitesInfo.Location = new Point(0, 0);
            this.pbxSatellitesInfo.Name = "pbxSatellitesInfo";
            this.pbxSatellitesInfo.Size = new Size(46, 46);
            this.pbxSatellitesInfo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxSatellitesInfo.Resize += new EventHandler(this.pbxSatellitesInfo_Resize);
            this.pbxSatellitesInfo.Paint += new PaintEventHandler(this.pbxSatellitesInfo_Paint);
            // 
            // NumUsedSatellitesStatusControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            this.Controls.Add(this.pbxSatellitesInfo);
            this.Name = "NumUsedSatellitesStatusControl";
            this.Size = new Size(46, 46);
            this.Resize += new EventHandler(this.NumUsedSatellitesStatusControl_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The image is picked from the m_eAntennaType field: GPS gets the GPS-only image, while
        /// GPSGLONASS and every other value get the combined image.
        /// </summary>
        private void SetImage(AlrinorAntennaConfigType eAntennaType)
        {
            try
            {
                switch (m_eAntennaType)
                {
                    case AlrinorAntennaConfigType.GPS:
                        pbxSatellitesInfo.Image = Resource.NumSatellitesGPS;
                        break;

                    case AlrinorAntennaConfigType.GPSGLONASS:
                        pbxSatellitesInfo.Image = Resource.NumSatellites;
                        break;

                    default:
                        pbxSatellitesInfo.Image = Resource.NumSatellites;
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the largest whole point size, less one, at which "G" in bold Arial fits inside
        /// the given box. It starts from the box's smaller side and counts down. Example: a 23x23
        /// limit starts at 23; if 15 is the first size that fits, the result is 14. If no size
        /// fits, the loop runs out and 0 is returned.
        /// </summary>
        private float GetOptimalFontSize(SizeF szfSizeLimit)
        {
            float fBestSize = szfSizeLimit.Height < szfSizeLimit.Width ? szfSizeLimit.Height : szfSizeLimit.Width;
            Graphics grpObject = CreateGraphics();

            try
            {
                Font font;
                SizeF textSizeF = new SizeF();

                // Sizes are tried in steps of one point, and each try creates a new Font and
                // measures it with the control's Graphics.
                for (; fBestSize > 0; fBestSize--)
                {
                    font = new Font(c_strFontName, fBestSize, FontStyle.Bold);
                    textSizeF = grpObject.MeasureString(c_strGpsSatellites, font);

                    if (textSizeF.Height <= szfSizeLimit.Height && textSizeF.Width <= szfSizeLimit.Width)
                    {
                        // This extra step returns one point below the first size that fits.
                        fBestSize--;

                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                grpObject = null;
            }

            return fBestSize;
        }

        private void NumUsedSatellitesStatusControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // The font is only marked stale here; the next paint recomputes it, so a series of
                // resizes costs a single font search.
                m_bResized = true;
            }
            catch (Exception)
            {
            }
        }

        private void pbxSatellitesInfo_Paint(object sender, PaintEventArgs e)
        {
            try 
            {
                if (m_bResized)
                {
                    // The limit is half the picture box in each direction, using integer division,
                    // because each row and each column holds one piece of text. Example: a 46x46
                    // box gives a 23x23 limit.
                    SizeF szfSizeLimit = new SizeF(pbxSatellitesInfo.Width / 2, pbxSatellitesInfo.Height / 2);
                    float fFontSize = GetOptimalFontSize(szfSizeLimit);

                    if (m_bIsSysBigFont)
                        ++fFontSize;

                    // Until the first resize is seen, the 4-point font from the field initializer
                    // is used.
                    m_fntTextFont = new Font(c_strFontName, fFontSize, FontStyle.Bold);

                    m_bResized = false;
                }

                Graphics grpDrawing = e.Graphics;
                // The height of "G" in the current font is used to centre both text rows
                // vertically.
                SizeF textSizeF = grpDrawing.MeasureString("G", m_fntTextFont);

                float fPosX = 3;
                // Centres the label on the quarter line of the box. Example: Height 46 and a text
                // height of 14 give 11.5 - 7 = 4.5.
                float fPosY = ((float)pbxSatellitesInfo.Height / 4) - ((float)textSizeF.Height / 2);

                grpDrawing.DrawString(c_strGpsSatellites, m_fntTextFont, m_sbrTextBrush, fPosX, fPosY);

                if (m_eAntennaType == AlrinorAntennaConfigType.GPSGLONASS)
                {
                    // Moves down by half the box, using integer division, so the GLONASS row sits
                    // in the bottom half. Example: 4.5 + 23 = 27.5.
                    fPosY += pbxSatellitesInfo.Height / 2;
                    grpDrawing.DrawString(c_strGlonassSatellites, m_fntTextFont, m_sbrTextBrush, fPosX, fPosY);
                }

                float fSizeDecrement = 0;
                // With a decrement of 0, the count is drawn in the same size and style as the
                // labels.
                Font fntDataFont = new Font(c_strFontName, m_fntTextFont.Size - fSizeDecrement, m_fntTextFont.Style);

                textSizeF = grpDrawing.MeasureString(m_nNrGPSSatellites.ToString(), fntDataFont);
                fPosY = ((float)pbxSatellitesInfo.Height / 4) - ((float)textSizeF.Height / 2);
                // Right-aligns the count against the box's right edge, less the horizontal offset.
                // Example: Location.X 0, Width 46, a text width of 16 and an offset of 3 give x =
                // 27.
                fPosX = (float) pbxSatellitesInfo.Location.X + pbxSatellitesInfo.Width - textSizeF.Width - m_nNrTextHorizontalOffset;

                string strNrSatellites = "";

                // A count of zero or less is drawn as "-".
                strNrSatellites = m_nNrGPSSatellites > 0 ? m_nNrGPSSatellites.ToString() : c_strNoSatelliteFound;
                grpDrawing.DrawString(strNrSatellites, fntDataFont, m_sbrTextBrush, fPosX, fPosY);

                if (m_eAntennaType == AlrinorAntennaConfigType.GPSGLONASS)
                {
                    textSizeF = grpDrawing.MeasureString(m_nNrGLONASSSatellites.ToString(), fntDataFont);
                    fPosX = (float)pbxSatellitesInfo.Location.X + pbxSatellitesInfo.Width - textSizeF.Width - m_nNrTextHorizontalOffset;

                    fPosY += pbxSatellitesInfo.Height / 2;

                    strNrSatellites = m_nNrGLONASSSatellites > 0 ? m_nNrGLONASSSatellites.ToString() : c_strNoSatelliteFound;
                    grpDrawing.DrawString(strNrSatellites, fntDataFont, m_sbrTextBrush, fPosX, fPosY);
                }
            }
            catch
            {
            }
        }

        private void UpdateNumberOfSatellites(GNSSSystem gnssSystem, int nNumSatellites)
        {
            try
            {
                // Without a device, or while it is disconnected, any incoming count is stored as
                // 0.
                if (m_gnssDevice == null || !m_gnssDevice.IsConnected())
                    nNumSatellites = 0;

                // Systems other than GPS and GLONASS change no count, but the box is still
                // repainted.
                switch (gnssSystem)
                {
                    case GNSSSystem.GPS:
                        m_nNrGPSSatellites = nNumSatellites;
                        break;

                    case GNSSSystem.GLONASS:
                        m_nNrGLONASSSatellites = nNumSatellites;
                        break;

                    default:
                        break;
                }

                // Only queues a repaint; the drawing itself happens in pbxSatellitesInfo_Paint.
                pbxSatellitesInfo.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        private void OnDeviceConnected()
        {
            try
            {
                AlrinorAntennaConfigType eAntennaType;
                // The supported systems are read from the engine's current device, not from
                // m_gnssDevice.
                GNSSSystemFlag eSupportedSysFlag = GNSSMeasurementEngine.Device.SupportedSatelliteSystems;

                // GPSGLONASS requires every bit of GPS_Glonass to be set; a device with only some
                // of those bits counts as GPS.
                if ((eSupportedSysFlag & GNSSSystemFlag.GPS_Glonass) == GNSSSystemFlag.GPS_Glonass)
                    eAntennaType = AlrinorAntennaConfigType.GPSGLONASS;
                else
                    eAntennaType = AlrinorAntennaConfigType.GPS;

                // The image is swapped only when the antenna type changes, so repeated connects do
                // not reload it.
                if (m_eAntennaType != eAntennaType)
                {
                    m_eAntennaType = eAntennaType;

                    if (m_eAntennaType != AlrinorAntennaConfigType.Unknown)
                    {
                        if (!InvokeRequired)
                            SetImage(m_eAntennaType);
                        else
                            Invoke(m_evhSetNrSatellitesImage, new object[] { m_eAntennaType });
                    }
                }

                // Both counts are queried on the calling thread before any marshalling, so only
                // the field updates and the repaint run on the UI thread.
                int nNrGPSSatellites = m_gnssSatelliteInfoSys.QueryNumTrackedSatellites(GNSSSystem.GPS);
                int nNrGlonassSatellites = m_gnssSatelliteInfoSys.QueryNumTrackedSatellites(GNSSSystem.GLONASS);

                // Invoke blocks until the UI thread has applied each update; the GPS count is
                // applied before the GLONASS count.
                if (!InvokeRequired)
                {
                    UpdateNumberOfSatellites(GNSSSystem.GPS, nNrGPSSatellites);
                    UpdateNumberOfSatellites(GNSSSystem.GLONASS, nNrGlonassSatellites);
                }
                else
                {
                    Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GPS, nNrGPSSatellites });
                    Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GLONASS, nNrGlonassSatellites });
                }
            }
            catch
            {
            }
        }

        private void OnDeviceDisconnected()
        {
            try
            {
                if (!InvokeRequired)
                {
                    // Both counts are reset explicitly, so the tile shows "-" even before any
                    // later event arrives.
                    UpdateNumberOfSatellites(GNSSSystem.GPS, 0);
                    UpdateNumberOfSatellites(GNSSSystem.GLONASS, 0);
                }
                else
                {
                    this.Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GPS, 0 });
                    this.Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GLONASS, 0 });
                }
            }
            catch
            {
            }
        }

        private void OnTrackedSatellitesChanged(GNSSSystem gnssSystem, int nNumSatellites)
        {
            try
            {
                // Forwards one system's count, marshalled to the UI thread when needed.
                if (!InvokeRequired)
                    UpdateNumberOfSatellites(gnssSystem, nNumSatellites);
                else
                    this.Invoke(m_evhUpdateNrSatellites, new object[] { gnssSystem, nNumSatellites });
            }
            catch
            {
            }
        }

        private void pbxSatellitesInfo_Resize(object sender, EventArgs e)
        {
            // After the first resize of the picture box, the right margin for counts drops from
            // its initial 5 to 3.
            m_nNrTextHorizontalOffset = 3;
        }

        private void UpdateControl()
        {
            if (m_gnssDevice != null && m_gnssSatelliteInfoSys != null)
            {
                // Unlike OnDeviceConnected, this sets the antenna type and reloads the image
                // unconditionally, using m_gnssDevice.
                GNSSSystemFlag eSupportedSysFlag = m_gnssDevice.SupportedSatelliteSystems;

                if ((eSupportedSysFlag & GNSSSystemFlag.GPS_Glonass) == GNSSSystemFlag.GPS_Glonass)
                    m_eAntennaType = AlrinorAntennaConfigType.GPSGLONASS;
                else
                    m_eAntennaType = AlrinorAntennaConfigType.GPS;
                int nNrGPSSatellites = m_gnssSatelliteInfoSys.QueryNumTrackedSatellites(GNSSSystem.GPS);
                int nNrGlonassSatellites = m_gnssSatelliteInfoSys.QueryNumTrackedSatellites(GNSSSystem.GLONASS);

                // Off the UI thread, all three steps go through Invoke, so both delegates must
                // already exist at this point.
                if (!InvokeRequired)
                {
                    SetImage(m_eAntennaType);
                    UpdateNumberOfSatellites(GNSSSystem.GPS, nNrGPSSatellites);
                    UpdateNumberOfSatellites(GNSSSystem.GLONASS, nNrGlonassSatellites);
                }
                else
                {
                    Invoke(m_evhSetNrSatellitesImage, new object[] { m_eAntennaType });
                    Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GPS, nNrGPSSatellites });
                    Invoke(m_evhUpdateNrSatellites, new object[] { GNSSSystem.GLONASS, nNrGlonassSatellites });
                }
            }
        }

        private void AttachDeviceEvents()
        {
            // The cast interfaces are kept in fields so that DetachDeviceEvents later unsubscribes
            // from this same device.
            m_gnssDevEvents = m_gnssDevice as IGNSSDeviceEvents;

            if (m_gnssDevEvents != null)
            {
                // Handler delegates are created once and reused, so each detach removes the same
                // instances that were attached.
                if (m_evhOnDeviceConnected == null)
                    m_evhOnDeviceConnected = new GNSSDeviceEvents.OnConnectedEventHandler(OnDeviceConnected);

                if (m_evhOnDeviceDisconnected == null)
                    m_evhOnDeviceDisconnected = new GNSSDeviceEvents.OnDisconnectedEventHandler(OnDeviceDisconnected);

                m_gnssDevEvents.OnConnected += m_evhOnDeviceConnected;
                m_gnssDevEvents.OnDisconnected += m_evhOnDeviceDisconnected;
            }

            // Satellite-count events are a separate interface; a device may offer either one, both
            // or neither.
            m_gnssSatelliteInfoSysEvents = m_gnssDevice as IGNSSSatelliteInfoSystemEvents;

            if (m_gnssSatelliteInfoSysEvents != null)
            {
                if (m_evhTrackedSatChanged == null)
                    m_evhTrackedSatChanged = new GNSSSatelliteInfoSystemEvents.OnTrackedSatellitesChangedEventHandler(OnTrackedSatellitesChanged);

                m_gnssSatelliteInfoSysEvents.OnTrackedSatellitesChanged += m_evhTrackedSatChanged;
            }
        }

        private void DetachDeviceEvents()
        {
            // Uses the event interfaces cached at the last attach; the fields are not cleared
            // afterwards.
            if (m_gnssDevEvents != null)
            {
                m_gnssDevEvents.OnConnected -= m_evhOnDeviceConnected;
                m_gnssDevEvents.OnDisconnected -= m_evhOnDeviceDisconnected;
            }

            if (m_gnssSatelliteInfoSysEvents != null)
            {
                m_gnssSatelliteInfoSysEvents.OnTrackedSatellitesChanged -= m_evhTrackedSatChanged;
            }
        }

        #endregion Private Methods -----------------------------------------------------



        #region Private Attributes --------------------------------------------------------

        private IContainer components = null;
        private PictureBox pbxSatellitesInfo;

        /// <summary>
        /// Set by the control's Resize and cleared by Paint once the font has been rebuilt.
        /// </summary>
        private bool m_bResized = false;

        private bool m_bIsSysBigFont;
        
        /// <summary>
        /// The right margin in pixels for the counts; it starts at 5 and the picture box's Resize
        /// sets it to 3.
        /// </summary>
        private int m_nNrTextHorizontalOffset = 5;
        private int m_nNrGPSSatellites = 0;
        private int m_nNrGLONASSSatellites = 0;

        private const int c_nHorizontalOffset = 3;
        private const int c_nNrTextFontSizeFactor = 0;
        private const string c_strFontName = "Arial";
        private const string c_strGpsSatellites = "G";
        private const string c_strGlonassSatellites = "R";
        private const string c_strNoSatelliteFound = "-";
        private const float c_fHoriOffsetFactor = 0.15151516f;

        private AlrinorAntennaConfigType m_eAntennaType;
        
        /// <summary>
        /// Used with Control.Invoke to run UpdateNumberOfSatellites on the UI thread.
        /// </summary>
        private UpdateNumberOfSatellitesEventHandler m_evhUpdateNrSatellites;
        private SetNumberOfSatellitesImageEventHandler m_evhSetNrSatellitesImage;

        private SolidBrush m_sbrTextBrush = new SolidBrush(Color.White);
        /// <summary>
        /// The label font, replaced in Paint after each resize; the count font is derived from it.
        /// </summary>
        private Font m_fntTextFont = new Font(c_strFontName, 4, FontStyle.Bold);

        private IGNSSDevice m_gnssDevice;
        private IGNSSDeviceEvents m_gnssDevEvents;
        private IGNSSSatelliteInfoSystemEvents m_gnssSatelliteInfoSysEvents;
        private IGNSSSatelliteInfoSystem m_gnssSatelliteInfoSys;

        private GNSSDeviceEvents.OnConnectedEventHandler m_evhOnDeviceConnected;
        private GNSSDeviceEvents.OnDisconnectedEventHandler m_evhOnDeviceDisconnected;

        private GNSSSatelliteInfoSystemEvents.OnTrackedSatellitesChangedEventHandler m_evhTrackedSatChanged;

        #endregion Private Attributes ------------------------------------------------------

        #region Private Delegates ----------------------------------------------------------

        private delegate void UpdateNumberOfSatellitesEventHandler(GNSSSystem gnssSystem, int nNumSatellites);

        private delegate void SetNumberOfSatellitesImageEventHandler(AlrinorAntennaConfigType eAntennaType);

        #endregion Private Delegates -------------------------------------------------------

    }
}
