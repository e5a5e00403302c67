using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using App.Resources;

namespace App
{
    /// <summary>
    /// The map view the drawing's objects draw themselves into: a window onto the plane (its
    /// centre and the map units one pixel spans) and a picture the objects draw on, shown when
    /// the control paints. Colours are indexes into Colors; a drawing call in the Deferred or
    /// None mode waits for the next refresh, any other shows at once.
    /// </summary>
    public partial class ItemListView : Control
    {
        /// <summary>The palette the colour indexes of the drawing calls point into (ARGB).</summary>
        public static readonly uint[] Colors =
        {
            0xFF000000, 0xFFFF0000, 0xFF00A000, 0xFF0000FF, 0xFFFFC000, 0xFFFF00FF, 0xFF00C0C0, 0xFF808080,
            0xFF800000, 0xFF008000, 0xFF000080, 0xFF808000, 0xFF800080, 0xFF008080, 0xFFC0C0C0, 0xFFFFFFFF
        };

        private Bitmap surface;
        private Graphics canvas;
        private double centerX;
        private double centerY;
        private double unitsPerPixel = 1d;
        private IntPtr hdc;
        private BoundingBox extent;
        private bool hasExtent;

        /// <summary>A pen of the colour; solid, or dashed when not.</summary>
        public static Pen CreateStyle(Color color, bool solid)
        {
            Pen pen = new Pen(color);
            pen.DashStyle = solid ? DashStyle.Solid : DashStyle.Dash;
            return pen;
        }

        public static Pen CreateTint(Color color, bool solid)
        {
            return CreateStyle(color, solid);
        }

        public void ToScreen(double x, double y, double z, out int screenX, out int screenY)
        {
            PointF point = this.Project(x, y);
            screenX = (int)Math.Round(point.X);
            screenY = (int)Math.Round(point.Y);
        }

        public double ToScreenLength(double length)
        {
            return length / this.unitsPerPixel;
        }

        private PointF Project(double x, double y)
        {
            return new PointF((float)(this.Width / 2d + (x - this.centerX) / this.unitsPerPixel),
                              (float)(this.Height / 2d - (y - this.centerY) / this.unitsPerPixel));
        }

        /// <summary>Set for a pass that only gathers the drawing's extent (ExtendBounds).</summary>
        public bool BoundsOnly { get; set; }

        /// <summary>The smallest box holding every point given to ExtendBounds.</summary>
        public BoundingBox GetExtent()
        {
            return this.extent;
        }

        public void ExtendBounds(double x, double y, double z)
        {
            if (!this.hasExtent)
            {
                this.extent.MinX = this.extent.MaxX = x;
                this.extent.MinY = this.extent.MaxY = y;
                this.hasExtent = true;
                return;
            }
            this.extent.MinX = Math.Min(this.extent.MinX, x);
            this.extent.MinY = Math.Min(this.extent.MinY, y);
            this.extent.MaxX = Math.Max(this.extent.MaxX, x);
            this.extent.MaxY = Math.Max(this.extent.MaxY, y);
        }

        /// <summary>A device context onto the view's picture; it is given back before the next
        /// drawing call.</summary>
        public IntPtr GetHdc()
        {
            Graphics graphics = this.Canvas;
            this.hdc = graphics.GetHdc();
            return this.hdc;
        }

        private Graphics Canvas
        {
            get
            {
                if (this.hdc != IntPtr.Zero)
                {
                    this.canvas.ReleaseHdc(this.hdc);
                    this.hdc = IntPtr.Zero;
                }
                Size size = new Size(Math.Max(1, this.Width), Math.Max(1, this.Height));
                if (this.surface == null || this.surface.Size != size)
                {
                    if (this.canvas != null)
                    {
                        this.canvas.Dispose();
                        this.surface.Dispose();
                    }
                    this.surface = new Bitmap(size.Width, size.Height);
                    this.canvas = Graphics.FromImage(this.surface);
                    this.canvas.Clear(this.BackColor);
                }
                return this.canvas;
            }
        }

        private Pen PenFor(short color, short style, float width, UpdateMode mode)
        {
            Color shade = mode == UpdateMode.Erase ? this.BackColor
                : mode == UpdateMode.Highlight || mode == UpdateMode.Selected ? Color.FromArgb(unchecked((int)Colors[1]))
                : Color.FromArgb(unchecked((int)Colors[Math.Abs(color) % Colors.Length]));
            return CreateStyle(shade, style == 0);
        }

        private void Shown(UpdateMode mode)
        {
            if (mode != UpdateMode.Deferred && mode != UpdateMode.None)
            {
                this.Invalidate();
            }
        }

        public bool DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, short style, short width, float lineWidth, UpdateMode mode)
        {
            using (Pen pen = this.PenFor(color, style, Math.Max(width, lineWidth), mode))
            {
                pen.Width = Math.Max(1f, Math.Max(width, lineWidth));
                this.Canvas.DrawLine(pen, this.Project(x1, y1), this.Project(x2, y2));
            }
            this.Shown(mode);
            return true;
        }

        /// <summary>Draws the arc of the circle around (cx, cy) from startAngle to endAngle
        /// (radians, counterclockwise from the X axis), the short way round in the given sense.</summary>
        public bool DrawArc(double cx, double cy, double cz, double radius, double startAngle, double endAngle, bool counterclockwise, short color, short style, short width, float lineWidth, UpdateMode mode)
        {
            if (radius <= 0d)
            {
                return false;
            }
            double sweep = counterclockwise ? endAngle - startAngle : startAngle - endAngle;
            while (sweep < 0d)
            {
                sweep += 2d * Math.PI;
            }
            PointF corner = this.Project(cx - radius, cy + radius);
            float size = (float)(2d * radius / this.unitsPerPixel);
            if (size < 1f)
            {
                return false;
            }
            // Screen angles run clockwise, map angles counterclockwise.
            float start = (float)(-startAngle * 180d / Math.PI);
            float span = (float)((counterclockwise ? -sweep : sweep) * 180d / Math.PI);
            using (Pen pen = this.PenFor(color, style, lineWidth, mode))
            {
                pen.Width = Math.Max(1f, Math.Max(width, lineWidth));
                this.Canvas.DrawArc(pen, corner.X, corner.Y, size, size, start, span);
            }
            this.Shown(mode);
            return true;
        }

        public bool DrawText(string text, double x, double y, double z, int size, bool bold, bool centered, UpdateMode mode)
        {
            PointF at = this.Project(x, y);
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(1, size) * DisplayMetrics.Factor, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(mode == UpdateMode.Erase ? this.BackColor : this.ForeColor))
            {
                if (centered)
                {
                    SizeF extent = this.Canvas.MeasureString(text, font);
                    at = new PointF(at.X - extent.Width / 2f, at.Y - extent.Height / 2f);
                }
                this.Canvas.DrawString(text, font, brush, at);
            }
            this.Shown(mode);
            return true;
        }

        /// <summary>Draws a small cross at the point.</summary>
        public void DrawMarker(double x, double y, double z)
        {
            PointF at = this.Project(x, y);
            float arm = 3f * DisplayMetrics.Factor;
            using (Pen pen = new Pen(this.ForeColor))
            {
                this.Canvas.DrawLine(pen, at.X - arm, at.Y, at.X + arm, at.Y);
                this.Canvas.DrawLine(pen, at.X, at.Y - arm, at.X, at.Y + arm);
            }
            this.Invalidate();
        }

        /// <summary>Marks the point (an object's start) with a cross.</summary>
        public void MarkPosition(double x, double y, double z)
        {
            this.DrawMarker(x, y, z);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.surface != null)
            {
                e.Graphics.DrawImage(this.surface, 0, 0);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.canvas != null)
            {
                this.canvas.Dispose();
                this.surface.Dispose();
                this.canvas = null;
                this.surface = null;
            }
            base.Dispose(disposing);
        }
    }
}
