using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The reading strip a measuring screen shows in landscape above its list: the measuring
    /// session's latest observation, its horizontal angle and zenith angle, and with
    /// showDistance its slope distance, in the profile's units.
    /// </summary>
    internal sealed partial class CanvasRenderer : Control
    {
        private readonly DocumentModel profile;
        private readonly AppContext2 session;
        private readonly bool showDistance;
        private readonly ObservationCallback observed;

        public CanvasRenderer(DocumentModel profile, AppContext2 session, bool showDistance)
        {
            this.profile = profile;
            this.session = session;
            this.showDistance = showDistance;
            this.BackColor = Color.FromArgb(51, 51, 51);
            this.ForeColor = Color.White;
            this.Font = DisplayMetrics.SmallFont;
            this.DoubleBuffered = true;
            this.observed = new ObservationCallback(this.OnObservation);
            if (session != null)
            {
                session.ObservationReceived += this.observed;
            }
        }

        private void OnObservation(double horizontalAngle, double zenithAngle, Measurement slopeDistance)
        {
            string text = this.profile.FormatHorizontalAngle(horizontalAngle, true) + "  " + this.profile.FormatVerticalAngle(zenithAngle, true);
            if (this.showDistance && slopeDistance.IsSet)
            {
                text += "  " + this.profile.FormatDistance(slopeDistance.Value);
            }
            this.Text = text;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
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
