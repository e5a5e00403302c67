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

        /// <summary>The value the field starts with.</summary>
        public double InitialValue { get { return Value; } set { Value = value; } }
    }
}
