using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App
{
    /// <summary>How an OptionButton draws itself: Shaded fills the selected button with the
    /// highlight colour, Flat only marks it (for screens without colour).</summary>
    internal enum OptionDrawingMode
    {
        Shaded,
        Flat
    }

    /// <summary>
    /// A button for one of several choices: a round mark (filled when selected) and its text. A
    /// click selects it, and in a GroupPanel clears the other options tagged OptionTag, then raises
    /// Clicked. ImageIndex -1 shows no image.
    /// </summary>
    internal class OptionButton : Control
    {
        private bool selected;

        public OptionButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            ImageIndex = -1;
        }

        public event EventHandler Clicked;

        public int ImageIndex { get; set; }

        public OptionDrawingMode drawingMode { get; set; }

        public bool IsSelected
        {
            get { return selected; }
            set { selected = value; Invalidate(); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            GroupPanel group = Parent as GroupPanel;
            if (group != null && Tag == GroupPanel.OptionTag)
            {
                group.Choose(this);
            }
            else
            {
                IsSelected = true;
            }
            if (Clicked != null)
            {
                Clicked(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            Rectangle bounds = ClientRectangle;
            Color text = Enabled ? ForeColor : SystemColors.GrayText;
            if (selected && drawingMode == OptionDrawingMode.Shaded)
            {
                using (Brush shade = new SolidBrush(SystemColors.Highlight))
                {
                    graphics.FillRectangle(shade, bounds);
                }
                text = SystemColors.HighlightText;
            }
            int mark = Math.Min(bounds.Height - 4, 12 * DisplayMetrics.Factor);
            Rectangle circle = new Rectangle(bounds.Left + 2 * DisplayMetrics.Factor, bounds.Top + (bounds.Height - mark) / 2, mark, mark);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(text, DisplayMetrics.Factor))
            using (Brush brush = new SolidBrush(text))
            {
                Rectangle label = new Rectangle(circle.Right + mark, bounds.Top, Math.Max(0, bounds.Right - circle.Right - mark), bounds.Height);
                graphics.DrawEllipse(pen, circle);
                if (selected)
                {
                    circle.Inflate(-mark / 4, -mark / 4);
                    graphics.FillEllipse(brush, circle);
                }
                TextRenderer.DrawText(graphics, Text, Font, label, text, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                if (Focused)
                {
                    ControlPaint.DrawFocusRectangle(graphics, bounds);
                }
            }
        }
    }
}
