using System;
using System.Drawing;

namespace App
{
    /// <summary>The clock as the way-to-target screen shows it: its colour (Style), its time
    /// format (Format) and, while a compass gives one, the heading as a stroke from its centre
    /// (dashed while the compass has no fix).</summary>
    internal partial class Clock
    {
        private bool hasOrientation;
        private double heading;
        private bool orientationFixed;

        public Color Style { get { return this.ForeColor; } set { this.ForeColor = value; } }

        public string Format { get; set; } = "HH:mm";

        /// <summary>Shows the compass's heading x (degrees clockwise from north); y and z, its
        /// tilts, are not shown.</summary>
        public void ShowOrientation(double x, double y, double z, bool isFixed)
        {
            this.hasOrientation = true;
            this.heading = x;
            this.orientationFixed = isFixed;
            this.Invalidate();
        }

        public void HideOrientation()
        {
            if (this.hasOrientation)
            {
                this.hasOrientation = false;
                this.Invalidate();
            }
        }

        private void PaintOrientation(Graphics graphics, Rectangle area)
        {
            if (!this.hasOrientation)
            {
                return;
            }
            float radius = Math.Min(area.Width, area.Height) / 2f;
            double angle = Geometry.ToRadians(this.heading);
            using (Pen pen = new Pen(this.ForeColor, 2f))
            {
                if (!this.orientationFixed)
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                }
                PointF centre = new PointF(area.Width / 2f, area.Height / 2f);
                graphics.DrawLine(pen, centre, new PointF(centre.X + radius * (float)Math.Sin(angle), centre.Y - radius * (float)Math.Cos(angle)));
            }
        }
    }
}
