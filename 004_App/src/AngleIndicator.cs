namespace App
{
    /// <summary>
    /// A value editor for an angle: Value is in radians and the box shows it in AngleFormat (the
    /// angle unit: 0 degrees, 1 gon, 2 radians) with Decimals places. A Vertical angle is shown as
    /// it is; any other kind is first wrapped into one turn.
    /// </summary>
    internal partial class AngleIndicator : IValueEditor
    {
        private int unit;
        private EditMode mode = EditMode.Horizontal;

        public int AngleFormat
        {
            get { return this.unit; }
            set
            {
                double radians = this.Value;
                this.unit = value;
                this.Value = radians;
            }
        }

        public int AngleUnit { get { return this.AngleFormat; } set { this.AngleFormat = value; } }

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
                double radians = Geometry.ParseAngle(this.Text, this.unit, this.mode, this.mode == EditMode.Vertical, out failed);
                return failed ? 0.0 : radians;
            }
            set { this.Text = Geometry.FormatAngle(value, this.unit, this.mode, this.Decimals, this.mode == EditMode.Vertical, false); }
        }
    }
}
