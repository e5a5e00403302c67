using System.Windows.Forms;

namespace App
{
    /// <summary>A length field that names its unit as Primary and keeps a second unit (AltUnit)
    /// for the caller, the line panel's station.</summary>
    internal class ExtraMarker : ValueField
    {
        public ExtraMarker(Control caption) : base(caption)
        {
        }

        public int Primary { get { return this.Unit; } set { this.Unit = value; } }

        public int AltUnit { get; set; }
    }
}
