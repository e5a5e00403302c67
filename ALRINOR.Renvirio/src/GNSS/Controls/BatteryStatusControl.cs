/*
 * Shows battery charge as one of five images, refreshed by a Windows Forms timer that the
 * constructor starts and Dispose releases. On each tick, the native power-status call fills one
 * shared status object. The handler reads the percentage from it and swaps the picture-box image
 * for the matching 20 % band. A Windows Forms timer raises Tick on the UI thread, so the handler
 * sets the image directly without Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ALRINOR.Renvirio.GNSS.Devices;

namespace ALRINOR.Renvirio.GNSS.Controls
{
    /// <summary>
    /// Status-bar tile that polls the system power status once a second and shows one of five
    /// battery images in 20 % steps.
    /// </summary>
    internal class BatteryStatusControl : System.Windows.Forms.UserControl
	{
        #region Constructor ------------------------------------------------------------

        public BatteryStatusControl()
		{
            InitializeComponent();

            // Shows the full image until the first tick, one second later.
            pbxBatteryStatus.Image = Resource.BatteryState4;

            // 1000 ms gives one update per second, so a change in charge can take up to a second
            // to appear.
            m_timer.Interval = 1000;
            m_timer.Tick += new EventHandler(m_timer_Tick);
            // Enabling comes last, so the handler is attached before the first tick can fire.
            m_timer.Enabled = true;
		}

        #endregion Constructor ---------------------------------------------------------

        #region Protected Methods ------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is not held in components, so it is disposed separately here, which stops
            // further ticks.
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }

        #endregion Protected Methods ---------------------------------------------------

        #region Private Methods --------------------------------------------------------

        private void InitializeComponent()
        {
            this.pbxBatteryStatus = new PictureBox();
            this.SuspendLayout();
            // 
            // pbxBatteryStatus
            // 
            this.pbxBatteryStatus.Dock = DockStyle.Fill;
            this.pbxBatteryStatus.Location = new Point(0, 0);
            this.pbxBatteryStatus.Name = "pbxBatteryStatus";
            this.pbxBatteryStatus.Size = new Size(46, 46);
            this.pbxBatteryStatus.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // BatteryStatusControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            this.Controls.Add(this.pbxBatteryStatus);
            this.Name = "BatteryStatusControl";
            this.Size = new Size(46, 46);
            this.ResumeLayout(false);
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            // Any exception is swallowed, so a failed tick keeps the previous image and the next
            // tick simply tries again.
            try
            {
                float fBatteryLife = 0;
                // If the query fails, the level stays at 0 and the lowest image is shown.
                if (0 < NativeMethods.GetSystemPowerStatusEx(m_sysPowerStatus, false))
                {
                    fBatteryLife = m_sysPowerStatus.BatteryLifePercent;
                }

                // Example bands: 19 % gives state 0, 20 % gives state 1, and 80 % or more gives
                // state 4. A BatteryLifePercent above 100 also falls into state 4.
                if (fBatteryLife < 20)
                    pbxBatteryStatus.Image = Resource.BatteryState0;
                else if (fBatteryLife >= 20 && fBatteryLife < 40)
                    pbxBatteryStatus.Image = Resource.BatteryState1;
                else if (fBatteryLife >= 40 && fBatteryLife < 60)
                    pbxBatteryStatus.Image = Resource.BatteryState2;
                else if (fBatteryLife >= 60 && fBatteryLife < 80)
                    pbxBatteryStatus.Image = Resource.BatteryState3;
                else if (fBatteryLife >= 80)
                    pbxBatteryStatus.Image = Resource.BatteryState4;
                pbxBatteryStatus.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        #endregion Private Methods -----------------------------------------------------

        #region Private Attributes -----------------------------------------------------

        private IContainer components = null;
        private PictureBox pbxBatteryStatus;

        // create the timer
        private Timer m_timer = new Timer();
        /// <summary>
        /// Reused on every tick; BatteryLifePercent is read from it only when the query returns a
        /// positive result.
        /// </summary>
        private NativeMethods.SYSTEM_POWER_STATUS_EX m_sysPowerStatus = new NativeMethods.SYSTEM_POWER_STATUS_EX();

        #endregion Private Attributes --------------------------------------------------
    }
}
