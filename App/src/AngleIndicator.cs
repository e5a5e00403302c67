namespace App
{
    /// <summary>
    /// A value editor for an angle: Value is in radians and the box shows it in AngleUnit (0
    /// degrees, 1 gon, 2 radians) with Decimals places, written as an angle of kind AngleFormat.
    /// What it edits is Mode's angle: a Vertical one is shown as it is, any other is first wrapped
    /// into one turn.
    /// </summary>
    internal partial class AngleIndicator : IValueEditor
    {
        private int unit;
        private EditMode format = EditMode.Azimuth;
        private EditMode mode = EditMode.Horizontal;

        public int AngleUnit
        {
            get { return this.unit; }
            set
            {
                double radians = this.Value;
                this.unit = value;
                this.Value = radians;
            }
        }

        public EditMode AngleFormat
        {
            get { return this.format; }
            set
            {
                double radians = this.Value;
                this.format = value;
                this.Value = radians;
            }
        }

        public EditMode Mode
        {
            get { return this.mode; }
            set
            {
                double radians = this.Value;
                this.mode = value;
                this.Value = radians;
            }
        }

        public override double Value
        {
            get
            {
                bool failed;
                double radians = Geometry.ParseAngle(this.Text, this.unit, this.format, this.mode == EditMode.Vertical, out failed);
                return failed ? 0.0 : radians;
            }
            set { this.Text = Geometry.FormatAngle(value, this.unit, this.format, this.Decimals, this.mode == EditMode.Vertical, false); }
        }
    }
}
