using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The header strip of a measuring screen: its title over the latest observation of the
    /// measuring session (horizontal angle, zenith angle and slope distance in the profile's
    /// units), which it shows again (Refreshed) as each epoch comes in. A tap on its arrow expands
    /// or collapses the screen's view (Expanded, Collapsed); a tap on the readings switches them
    /// between the raw and the reduced distance (ModeChanged).
    /// </summary>
    internal sealed partial class NavigationState : Control
    {
        private readonly DocumentModel profile;
        private readonly AppContext2 session;
        private readonly ObservationCallback observed;
        private string title;
        private string readings = "";
        private bool expanded = true;
        private ReductionMode mode = ReductionMode.Normal;

        public NavigationState(DocumentModel profile, string title, AppContext2 session)
        {
            this.profile = profile;
            this.title = title ?? "";
            this.session = session;
            this.TitleColor = SystemColors.ControlText;
            this.TitleFont = DisplayMetrics.TitleFont;
            this.BackColor = Color.FromArgb(229, 229, 229);
            this.DoubleBuffered = true;
            this.observed = new ObservationCallback(this.OnObservation);
            if (session != null)
            {
                session.ObservationReceived += this.observed;
            }
        }

        public event EventHandler Expanded;
        public event EventHandler Collapsed;
        public event EventHandler Refreshed;
        public event ModeChangedHandler ModeChanged;

        public Color TitleColor { get; set; }
        public Font TitleFont { get; set; }
        public bool ShowArrow { get; set; }

        private Rectangle ArrowBounds { get { return new Rectangle(this.Width - this.Height, 0, this.Height, this.Height); } }

        private void OnObservation(double horizontalAngle, double zenithAngle, Measurement slopeDistance)
        {
            double distance = slopeDistance.Value;
            if (this.mode == ReductionMode.Reduced)
            {
                distance *= Math.Sin(zenithAngle);
            }
            this.readings = this.profile.FormatHorizontalAngle(horizontalAngle, true) + "  " + this.profile.FormatVerticalAngle(zenithAngle, true)
                + "  " + this.profile.FormatDistance(distance);
            this.Invalidate();
            if (this.Refreshed != null)
            {
                this.Refreshed(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.ShowArrow && this.ArrowBounds.Contains(e.Location))
            {
                this.expanded = !this.expanded;
                EventHandler handler = this.expanded ? this.Expanded : this.Collapsed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                this.Invalidate();
                return;
            }
            this.mode = this.mode == ReductionMode.Normal ? ReductionMode.Reduced : ReductionMode.Normal;
            if (this.ModeChanged != null)
            {
                this.ModeChanged(this.mode, this.mode == ReductionMode.Reduced);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle text = new Rectangle(2 * DisplayMetrics.Factor, 0, this.Width - (this.ShowArrow ? this.Height : 0) - 4 * DisplayMetrics.Factor, this.Height / 2);
            TextRenderer.DrawText(e.Graphics, this.title, this.TitleFont, text, this.TitleColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            text.Offset(0, this.Height / 2);
            TextRenderer.DrawText(e.Graphics, this.readings, this.Font, text, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (this.ShowArrow)
            {
                Rectangle arrow = this.ArrowBounds;
                int cx = arrow.Left + arrow.Width / 2, cy = arrow.Top + arrow.Height / 2, s = arrow.Height / 6;
                Point[] head = this.expanded
                    ? new[] { new Point(cx - s, cy + s / 2), new Point(cx + s, cy + s / 2), new Point(cx, cy - s / 2) }
                    : new[] { new Point(cx - s, cy - s / 2), new Point(cx + s, cy - s / 2), new Point(cx, cy + s / 2) };
                using (Brush brush = new SolidBrush(this.TitleColor))
                {
                    e.Graphics.FillPolygon(brush, head);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.session != null)
            {
                this.session.ObservationReceived -= this.observed;
            }
            base.Dispose(disposing);
        }
    }
}
