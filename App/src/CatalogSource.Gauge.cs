using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The catalogue as the navigation view's gauge: the target at the middle (a cross), the
    /// position beside it by its offsets across (positive to the right) and along (positive
    /// upward) at the gauge's scale (Scale, the metres half the gauge stands for), with a line
    /// from the target to it and a text (the distance) under it.
    /// </summary>
    internal partial class CatalogSource
    {
        private bool hasGauge;
        private double gaugeX, gaugeY, gaugeAlong, gaugeAcross;
        private string gaugeText = "";

        /// <summary>The metres half the gauge stands for.</summary>
        public new double Scale { get; set; } = 1d;

        /// <summary>The gauge of the preview mode.</summary>
        public bool IsPreview { get; set; }

        /// <summary>Shows the target at (x, y) from the middle and the position at along and
        /// across from the target (metres), with text; refresh paints it at once.</summary>
        public void DrawGauge(double x, double y, double distance, double along, double across, string text, bool refresh)
        {
            this.hasGauge = true;
            this.gaugeX = x;
            this.gaugeY = y;
            this.gaugeAlong = along;
            this.gaugeAcross = across;
            this.gaugeText = text ?? "";
            this.Paint -= this.PaintGauge;
            this.Paint += this.PaintGauge;
            if (refresh)
            {
                this.Repaint();
            }
        }

        /// <summary>Shows no gauge.</summary>
        public void ResetGauge()
        {
            this.hasGauge = false;
            this.gaugeText = "";
            this.Paint -= this.PaintGauge;
        }

        public void Repaint()
        {
            this.Invalidate();
        }

        private void PaintGauge(object sender, PaintEventArgs e)
        {
            if (!this.hasGauge)
            {
                return;
            }
            int top = this.Items.Count * this.RowHeight;
            int half = Math.Max(1, Math.Min(this.Width, this.Height - top - this.RowHeight) / 2);
            double pixels = half / (this.Scale > 0d ? this.Scale : 1d);
            int cx = this.Width / 2, cy = top + half;
            int tx = cx + (int)Math.Round(this.gaugeX * pixels), ty = cy - (int)Math.Round(this.gaugeY * pixels);
            int px = tx + (int)Math.Round(this.gaugeAcross * pixels), py = ty - (int)Math.Round(this.gaugeAlong * pixels);
            int size = 5 * DisplayMetrics.Factor;
            using (Pen pen = new Pen(Color.Red, DisplayMetrics.Factor))
            {
                e.Graphics.DrawEllipse(Pens.LightGray, cx - half, cy - half, 2 * half, 2 * half);
                e.Graphics.DrawLine(pen, tx - size, ty, tx + size, ty);
                e.Graphics.DrawLine(pen, tx, ty - size, tx, ty + size);
                e.Graphics.DrawLine(Pens.Gray, tx, ty, px, py);
            }
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.FillEllipse(brush, px - size / 2, py - size / 2, size, size);
            }
            TextRenderer.DrawText(e.Graphics, this.gaugeText, this.Font, new Rectangle(0, this.Height - this.RowHeight, this.Width, this.RowHeight), this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
