using System.Windows.Forms;

namespace App
{
    /// <summary>A value editor for a quantity of the kind UnitKind names, in that kind's unit
    /// BaseUnit; both are kept for the caller, the box shows the number as it is.</summary>
    internal class Magnitude : ValueField
    {
        public Magnitude(Control caption) : base(caption)
        {
        }

        public int UnitKind { get; set; }

        public int BaseUnit { get; set; }

        /// <summary>The level and post-processing of the session it was set up from.</summary>
        public int Level { get; set; }

        public bool Postprocess { get; set; }
    }
}
