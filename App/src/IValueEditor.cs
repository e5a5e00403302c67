using System;
using System.Globalization;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>What a value editor takes: whole numbers or decimals.</summary>
    public enum NumericMode
    {
        Decimal,
        Integer
    }

    /// <summary>
    /// A text box that edits a number. It shows Value with Decimals places, takes either decimal
    /// separator, refuses keys that make no number, keeps the value within Minimum (when
    /// UseMinimum) and Limit (when Limited) once the box is left, and steps it by Step with the
    /// up and down keys. Its side button, when shown, raises EditRequested.
    /// </summary>
    internal partial class IValueEditor : TouchTextBox
    {
        private int decimals = 2;

        public IValueEditor()
        {
            TextAlign = HorizontalAlignment.Right;
            ButtonClick += delegate { EditRequested?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>A tap on the caption moves the focus into the box.</summary>
        public IValueEditor(Control caption) : this()
        {
            caption.Click += delegate { Focus(); };
        }

        public event EventHandler EditRequested;

        public int Decimals
        {
            get { return decimals; }
            set
            {
                double current = Value;
                decimals = Math.Max(0, value);
                Value = current;
            }
        }

        public int DecimalPlaces { get { return Decimals; } set { Decimals = value; } }
        public int DecimalDigits { get { return Decimals; } set { Decimals = value; } }

        public NumericMode InputMode
        {
            get { return AllowFloat ? NumericMode.Decimal : NumericMode.Integer; }
            set
            {
                AllowFloat = value == NumericMode.Decimal;
                if (!AllowFloat)
                {
                    Decimals = 0;
                }
            }
        }

        public bool AllowFloat { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool AllowEmpty { get; set; }

        /// <summary>Whether the box takes any text, kept as typed (a name rather than a number).</summary>
        public bool TakesText { get; set; }

        public double Minimum { get; set; }
        public bool UseMinimum { get; set; }
        public bool MinimumEnabled { get { return UseMinimum; } set { UseMinimum = value; } }
        public double MinValue { get { return Minimum; } set { Minimum = value; UseMinimum = true; } }

        public double Limit { get; set; }
        public bool Limited { get; set; }
        public double MaxValue { get { return Limit; } set { Limit = value; Limited = true; } }

        public double Step { get; set; } = 1.0;
        public double Increment { get { return Step; } set { Step = value; } }
        public bool ShowSpinButtons { get; set; }

        // Numbers the caller keeps with the editor for its own use.
        public int DataType { get; set; }
        public int EpsgCode { get; set; }
        public int MaterialFieldID { get; set; }
        public int UnitIndex { get; set; }

        /// <summary>The number in the box; an empty box or text that is no number gives 0.</summary>
        public virtual double Value
        {
            get { return DisplayMetrics.ParseDouble(Text); }
            set { Text = value.ToString("F" + decimals, CultureInfo.CurrentCulture); }
        }

        /// <summary>The value kept within the editor's bounds.</summary>
        protected double Bounded(double value)
        {
            if (UseMinimum && value < Minimum)
            {
                value = Minimum;
            }
            if (Limited && value > Limit)
            {
                value = Limit;
            }
            return value;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            bool separator = key == '.' || key == ',';
            if (!TakesText && !char.IsControl(key) && !char.IsDigit(key)
                && !(separator && AllowFloat) && !(key == '-' && AllowNegative))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (ShowSpinButtons && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                Value = Bounded(Value + (e.KeyCode == Keys.Up ? Step : -Step));
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!TakesText && !(AllowEmpty && Text.Trim().Length == 0))
            {
                Value = Bounded(Value);
            }
            base.OnLeave(e);
        }
    }
}
