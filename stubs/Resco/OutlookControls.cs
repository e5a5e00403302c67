// Stand-in for Resco.Controls.OutlookControls and the RescoBorderStyle enum of Resco.Controls (Resco
// MobileForms Toolkit, not shipped): the owner-drawn image button, with the members LorviVel calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls
{
    public enum RescoBorderStyle { FixedSingle, Rounded, Gradient, VistaButton }
}

namespace Resco.Controls.OutlookControls
{
    public enum Alignment { TopCenter = 1, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomCenter = 9 }

    /// <summary>A button that draws its image (the pressed or disabled one where set) and text, with a
    /// border in BorderStyle. A CheckBox button toggles Checked on each click; a NoEvents button ignores
    /// the mouse.</summary>
    public class ImageButton : Control
    {
        public enum ButtonType { Normal, NormalButton, NoBorder, CheckBox, NoEvents }

        bool pressed, isChecked;

        public ImageButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
        }

        public Image ImageDefault { get; set; }
        public Image ImageVgaDefault { get; set; }
        public Image ImagePressed { get; set; }
        public Image ImageDisabled { get; set; }
        public Image ImageVgaDisabled { get; set; }
        public bool StretchImage { get; set; }
        public Alignment ImageAlignment { get; set; } = Alignment.MiddleCenter;
        public Alignment TextAlignment { get; set; } = Alignment.MiddleCenter;
        public Point ImageLocation { get; set; }
        public Color BorderColor { get; set; } = Color.Black;
        public Color FocusedBorderColor { get; set; } = Color.Transparent;
        public Color PressedBorderColor { get; set; } = Color.Black;
        public Color PressedBackColor { get; set; } = SystemColors.Highlight;
        public Color PressedForeColor { get; set; } = SystemColors.HighlightText;
        public ButtonType ButtonStyle { get; set; } = ButtonType.Normal;
        public RescoBorderStyle BorderStyle { get; set; } = RescoBorderStyle.FixedSingle;
        public int BorderCornerSize { get; set; } = 4;
        public Size VistaButtonInflate { get; set; }

        public event EventHandler CheckStateChanged;

        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; Invalidate(); CheckStateChanged?.Invoke(this, EventArgs.Empty); }
        }

        bool Down => pressed || (ButtonStyle == ButtonType.CheckBox && isChecked);

        // The VGA image is the one set for high-resolution screens, so it wins where it is set.
        Image CurrentImage => !Enabled ? ImageVgaDisabled ?? ImageDisabled ?? ImageVgaDefault ?? ImageDefault
            : Down && ImagePressed != null ? ImagePressed : ImageVgaDefault ?? ImageDefault;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            Color border = Down ? PressedBorderColor : Focused && FocusedBorderColor.A > 0 ? FocusedBorderColor : BorderColor;
            if (Down) Draw.Fill(g, PressedBackColor, r);
            else if (BorderStyle == RescoBorderStyle.Gradient || BorderStyle == RescoBorderStyle.VistaButton)
                Draw.Gradient(g, Rectangle.Inflate(r, VistaButtonInflate.Width, VistaButtonInflate.Height), new[] { ControlPaint.Light(BackColor), BackColor }, true);
            Image image = CurrentImage;
            if (image != null && !ImageLocation.IsEmpty && !StretchImage) g.DrawImage(image, new Rectangle(ImageLocation, image.Size));
            else Draw.Image(g, image, r, (int)ImageAlignment, StretchImage, false);
            Draw.Text(g, Text, Font, !Enabled ? SystemColors.GrayText : Down ? PressedForeColor : ForeColor, r, (int)TextAlignment);
            if (ButtonStyle == ButtonType.NoBorder || border.A == 0) return;
            using (var pen = new Pen(border))
            {
                Rectangle edge = new Rectangle(0, 0, Width - 1, Height - 1);
                if (BorderStyle == RescoBorderStyle.FixedSingle) { g.DrawRectangle(pen, edge); return; }
                int d = Math.Max(1, Math.Min(2 * BorderCornerSize, Math.Min(edge.Width, edge.Height)));
                using (var path = new GraphicsPath())
                {
                    path.AddArc(edge.Left, edge.Top, d, d, 180, 90);
                    path.AddArc(edge.Right - d, edge.Top, d, d, 270, 90);
                    path.AddArc(edge.Right - d, edge.Bottom - d, d, d, 0, 90);
                    path.AddArc(edge.Left, edge.Bottom - d, d, d, 90, 90);
                    path.CloseFigure();
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawPath(pen, path);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (ButtonStyle == ButtonType.NoEvents || e.Button != MouseButtons.Left) return;
            pressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!pressed) return;
            pressed = false;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            if (ButtonStyle == ButtonType.NoEvents) return;
            if (ButtonStyle == ButtonType.CheckBox) Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space) OnClick(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    }
}
