using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The clock in a corner of a map screen: the time at UtcOffset from UTC and, under it, the
    /// name of the time zone, read again every interval seconds; or, where a screen gives it one,
    /// an image (DataSource, read from ImagePath).
    /// </summary>
    internal partial class Clock : Control
    {
        private readonly Timer timer = new Timer();

        public Clock(int interval)
        {
            this.TimeZone = "";
            this.BackColor = Color.FromArgb(229, 229, 229);
            this.Font = DisplayMetrics.SmallFont;
            this.DoubleBuffered = true;
            this.timer.Interval = interval * 1000;
            this.timer.Tick += delegate { this.Invalidate(); };
            this.timer.Enabled = true;
        }

        public string TimeZone { get; set; }
        public TimeSpan UtcOffset { get; set; }
        public Image DataSource { get; set; }
        public string ImagePath { get; set; }

        /// <summary>The time shown.</summary>
        public DateTime Time { get { return DateTime.UtcNow + this.UtcOffset; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle area = this.ClientRectangle;
            if (this.DataSource != null)
            {
                e.Graphics.DrawImage(this.DataSource, area);
                return;
            }
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, area.Width - 1, area.Height - 1);
            Rectangle top = new Rectangle(0, 0, area.Width, area.Height * 2 / 3);
            Rectangle bottom = new Rectangle(0, top.Bottom, area.Width, area.Height - top.Height);
            TextRenderer.DrawText(e.Graphics, this.Time.ToString(this.Format), DisplayMetrics.BoldFont, top, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(e.Graphics, this.TimeZone, this.Font, bottom, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
            this.PaintOrientation(e.Graphics, area);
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
