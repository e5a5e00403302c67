using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The catalogue as the stake-out screens' indicator: the target (a line, seen in the
    /// direction it runs) upright through the middle, the position beside it by its offset
    /// (positive to the right) at the indicator's scale (RangeScale or Scale, the metres half the width
    /// stands for), with an arrow the way to go (a bearing, clockwise from up) and a text under it.
    /// </summary>
    internal partial class CatalogSource
    {
        private double indicatorAngle = double.NaN;
        private double across;
        private string indicatorText = "";

        /// <summary>The metres half the indicator's width stands for (Scale).</summary>
        public double RangeScale
        {
            get { return this.Scale; }
            set
            {
                this.Scale = value;
                this.Invalidate();
            }
        }

        /// <summary>The same scale as the total-station stake-out screen names it.</summary>
        public double Extent { get { return this.RangeScale; } set { this.RangeScale = value; } }

        /// <summary>The receiver's images as the total-station stake-out screen names them.</summary>
        public Image ItemIcon { get { return this.NormalImage; } set { this.NormalImage = value; } }
        public Image SelectedIcon { get { return this.PressedImage; } set { this.PressedImage = value; } }
        public Image FooterIcon { get { return this.SmallImage; } set { this.SmallImage = value; } }

        public bool ShowPictures { get; set; }
        public int HideLastValueFlag { get; set; }

        /// <summary>The position's offset across the target, without an arrow.</summary>
        public void DrawMarker(double x, double y, double across, double along, double z, string text, bool refresh)
        {
            this.ShowIndicator(double.NaN, x, across, along, y, text, false);
        }

        public void ClearMarkers() { this.Reset(); }

        /// <summary>Shows the way to go (angle, radians) and the position's offset across the target.</summary>
        public void ShowIndicator(double angle, double x, double across, double along, double y, string text, bool rotated)
        {
            this.indicatorAngle = angle;
            this.across = across;
            this.indicatorText = text ?? "";
            this.Paint -= this.PaintIndicator;
            this.Paint += this.PaintIndicator;
            this.Invalidate();
        }

        /// <summary>Shows no indicator.</summary>
        public void Reset()
        {
            this.Paint -= this.PaintIndicator;
            this.Invalidate();
        }

        public void ClearSelection() { this.Reset(); }

        public void Redraw() { this.Repaint(); }

        private void PaintIndicator(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            int middle = this.Width / 2;
            int top = this.Items.Count * this.RowHeight;
            int centre = (top + this.Height) / 2;
            int size = 6 * DisplayMetrics.Factor;
            double half = this.Scale > 0d ? this.Scale : 1d;
            int x = middle + (int)Math.Round(Math.Max(-1d, Math.Min(1d, this.across / half)) * (middle - size));
            using (Pen line = new Pen(Color.Red, 2 * DisplayMetrics.Factor))
            {
                graphics.DrawLine(line, middle, top, middle, this.Height);
            }
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                graphics.FillEllipse(brush, x - size / 2, centre - size / 2, size, size);
                if (!double.IsNaN(this.indicatorAngle))
                {
                    int length = 4 * size;
                    double dx = Math.Sin(this.indicatorAngle), dy = -Math.Cos(this.indicatorAngle);
                    PointF tip = new PointF((float)(x + dx * length), (float)(centre + dy * length));
                    using (Pen pen = new Pen(this.ForeColor, DisplayMetrics.Factor))
                    {
                        graphics.DrawLine(pen, x, centre, tip.X, tip.Y);
                    }
                    graphics.FillPolygon(brush, new[]
                    {
                        tip,
                        new PointF((float)(tip.X - dx * size - dy * size / 2), (float)(tip.Y - dy * size + dx * size / 2)),
                        new PointF((float)(tip.X - dx * size + dy * size / 2), (float)(tip.Y - dy * size - dx * size / 2))
                    });
                }
            }
            TextRenderer.DrawText(graphics, this.indicatorText, this.Font, new Rectangle(0, this.Height - this.RowHeight, this.Width, this.RowHeight), this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
