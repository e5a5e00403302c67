using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A value editor for a length: Value is in metres and the box shows it in Unit (an index in
    /// UnitKind's order, as Geometry.FormatLength takes it).
    /// </summary>
    internal class ValueField : IValueEditor, ControlExtension
    {
        private int unit;

        public ValueField()
        {
        }

        public ValueField(Control caption) : base(caption)
        {
        }

        public int Unit
        {
            get { return unit; }
            set
            {
                double metres = Value;
                unit = value;
                Value = metres;
            }
        }

        public override double Value
        {
            get { return base.Value * Geometry.MetresPer(unit); }
            set { base.Value = value / Geometry.MetresPer(unit); }
        }

        /// <summary>Whether a decimal separator may be typed (AllowFloat).</summary>
        public bool AllowDecimals { get { return AllowFloat; } set { AllowFloat = value; } }

        /// <summary>Values from Minimum up only: no minus sign is taken, and a smaller value is
        /// raised to Minimum once the box is left.</summary>
        public bool PositiveOnly
        {
            get { return UseMinimum; }
            set
            {
                UseMinimum = value;
                AllowNegative = !value;
            }
        }

        /// <summary>The limit of the profile's editor settings (EditorOptions.Limit): None, the
        /// only one, lifts the upper limit (Limited).</summary>
        public new OptionLimit Limit { get { return OptionLimit.None; } set { Limited = false; } }

        /// <summary>The decimals shown (Decimals).</summary>
        public int Precision { get { return Decimals; } set { Decimals = value; } }

        public new int Scale { get { return Decimals; } set { Decimals = value; } }

        /// <summary>Whether the up and down keys step the value by Increment (ShowSpinButtons).</summary>
        public bool UseSpinner { get { return ShowSpinButtons; } set { ShowSpinButtons = value; } }

        /// <summary>The display format of the profile the field shows values in.</summary>
        public OptionLimit DisplayFormat { get; set; }
        public OptionLimit Format { get { return DisplayFormat; } set { DisplayFormat = value; } }
        /// <summary>The unit (Unit) under the name the data transfer panel sets it by.</summary>
        public int GPSCoordinatesMaterialDataSourceTableInfo { get { return Unit; } set { Unit = value; } }

        /// <summary>The value the field starts with.</summary>
        public double InitialValue { get { return Value; } set { Value = value; } }

        /// <summary>Whether the side button shows.</summary>
        public bool ButtonEnabled
        {
            get { return ButtonType != Resco.Controls.CommonControls.ButtonDisplayMode.None; }
            set { ButtonType = value ? Resco.Controls.CommonControls.ButtonDisplayMode.EllipsisButton : Resco.Controls.CommonControls.ButtonDisplayMode.None; }
        }

        /// <summary>Whether focus selects the text (else the caret goes after it).</summary>
        public bool AutoSelect { get { return !CursorAtEnd; } set { CursorAtEnd = !value; } }

        /// <summary>The unit the caller names the value by (a number it keeps for its own use).</summary>
        public int Heading { get; set; }
    }
}
