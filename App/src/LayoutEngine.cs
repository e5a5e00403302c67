using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The status strip of the map screens: the position source's solution, its satellites (used
    /// of visible) and horizontal accuracy, read again every interval milliseconds. A tap asks the
    /// screen to refresh (RefreshRequested); DataChanged tells it the status shown has changed.
    /// The document state is taken as the screens hand it, and not read.
    /// </summary>
    internal sealed partial class LayoutEngine : Control
    {
        private readonly DocumentModel formats;
        private readonly DataSource source;
        private readonly Timer timer = new Timer();
        private string statusText = "";

        public LayoutEngine(DocumentModel formats, ConnectionState state, DataSource source, int interval)
        {
            this.formats = formats;
            this.source = source;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.ForeColor = Color.White;
            this.Font = DisplayMetrics.SmallFont;
            this.DoubleBuffered = true;
            this.timer.Interval = interval;
            this.timer.Tick += delegate { this.UpdateStatus(); };
            this.timer.Enabled = true;
            this.UpdateStatus();
        }

        public event EventHandler RefreshRequested;
        public event EventHandler DataChanged;

        /// <summary>Reads the source's status; raises DataChanged when what is shown changes.</summary>
        public void UpdateStatus()
        {
            RecordHeader solution;
            short used, visible, station, age;
            float pdop, hdop, vdop, tdop, sigmaNorth, sigmaEast, sigmaHeight, sigmaPosition;
            double latitude, longitude;
            DateTime start, end;
            this.source.ReadStatus(out solution, out used, out visible, out station, out age, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sigmaNorth, out sigmaEast, out sigmaHeight, out sigmaPosition, out start, out end);
            string text = solution + "  " + used + "/" + visible;
            if (solution != RecordHeader.Default)
            {
                text += "  " + this.formats.FormatDistance(this.source.Accuracy);
            }
            if (text == this.statusText)
            {
                return;
            }
            this.statusText = text;
            this.Invalidate();
            if (this.DataChanged != null)
            {
                this.DataChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (this.RefreshRequested != null)
            {
                this.RefreshRequested(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, this.statusText, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
