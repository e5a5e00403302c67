using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;

namespace App
{
    /// <summary>
    /// An image button that shows a value under its caption: the value's text (a number and its
    /// unit, in ValueColor and UnitColor, the number in the Style font) and, for a signed value, an
    /// arrow up (positive) or down (negative), so a distance to go can be shown by its size and
    /// sense. The value is hidden while the button's axis kind (SetAnimator) is the one excluded.
    /// </summary>
    internal class ActionButton2 : ActionButton
    {
        private bool hasValue;
        private double value;
        private string valueText = "";
        private Font style;
        private Color valueColor, unitColor;
        private AxisKind animator;
        private bool isExcluded;
        private AxisKind excluded;

        public ActionButton2(Font style, Image normal, Image pressed, Image disabled) : this(normal, pressed, disabled)
        {
            this.style = style;
        }

        /// <summary>A button holding value, shown once SetValue gives its text.</summary>
        public ActionButton2(double value, Image normal, Image pressed, Image disabled) : this(normal, pressed, disabled)
        {
            this.value = value;
        }

        private ActionButton2(Image normal, Image pressed, Image disabled)
        {
            ImageDefault = normal;
            ImagePressed = pressed;
            ImageDisabled = disabled;
            StretchImage = true;
            TextAlignment = Resco.Controls.OutlookControls.Alignment.TopCenter;
            valueColor = unitColor = ForeColor;
        }

        /// <summary>The size of a value button in the screens' side column, which place it but do
        /// not size it: 90 units wide and the border it shares with its neighbour, 47 high.</summary>
        protected override Size DefaultSize { get { return new Size(90 * DisplayMetrics.Factor + 1, 47 * DisplayMetrics.Factor); } }

        public Font Style { get { return style ?? Font; } set { style = value; Invalidate(); } }
        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }
        public Color ValueColor { get { return valueColor; } set { valueColor = value; Invalidate(); } }
        public Color UnitColor { get { return unitColor; } set { unitColor = value; Invalidate(); } }

        public void SetValue(double value, string text)
        {
            hasValue = true;
            this.value = value;
            valueText = text ?? "";
            Invalidate();
        }

        public void ShowValue(double value, string text) { SetValue(value, text); }

        public void ClearValue()
        {
            hasValue = false;
            valueText = "";
            Invalidate();
        }

        public void Clear() { ClearValue(); }

        public void SetAnimator(AxisKind kind)
        {
            animator = kind;
            Invalidate();
        }

        public void Exclude(AxisKind kind)
        {
            isExcluded = true;
            excluded = kind;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!hasValue || isExcluded && excluded == animator)
            {
                return;
            }
            Graphics graphics = e.Graphics;
            int split = valueText.LastIndexOf(' ');
            string number = split > 0 ? valueText.Substring(0, split) : valueText;
            string unit = split > 0 ? valueText.Substring(split) : "";
            Size numberSize = TextRenderer.MeasureText(graphics, number, Style, Size.Empty, TextFormatFlags.NoPadding);
            Size unitSize = TextRenderer.MeasureText(graphics, unit, Font, Size.Empty, TextFormatFlags.NoPadding);
            // Centred; where the text is wider than the button, the number starts right of the
            // arrow and the unit is cut at the right.
            int left = System.Math.Max((Width - numberSize.Width - unitSize.Width) / 2, 12 * DisplayMetrics.Factor);
            int top = Height - numberSize.Height - 4 * DisplayMetrics.Factor;
            TextRenderer.DrawText(graphics, number, Style, new Point(left, top), valueColor, TextFormatFlags.NoPadding);
            TextRenderer.DrawText(graphics, unit, Font, new Point(left + numberSize.Width, top + numberSize.Height - unitSize.Height), unitColor, TextFormatFlags.NoPadding);
            if (value != 0.0)
            {
                int half = 4 * DisplayMetrics.Factor, middle = top + numberSize.Height / 2, x = 3 * DisplayMetrics.Factor + half;
                int tip = value > 0.0 ? -half : half;
                using (Brush brush = new SolidBrush(valueColor))
                {
                    graphics.FillPolygon(brush, new[] { new Point(x, middle + tip), new Point(x + half, middle - tip), new Point(x - half, middle - tip) });
                }
            }
        }
    }

    /// <summary>The value button of the list page's side bar: as wide as a value button of the
    /// side column (90 units, the three view buttons above it), so its value shows; three of them
    /// under the view buttons leave the footer's two lines (32 units) under the map on the
    /// landscape page too.</summary>
    internal class ActionButton3 : ActionButton2
    {
        public ActionButton3(Font style, Image normal, Image pressed, Image disabled) : base(style, normal, pressed, disabled)
        {
            Height = 27 * DisplayMetrics.Factor;
        }
    }
}
