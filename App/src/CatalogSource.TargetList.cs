using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>The catalogue as the way-to-target screen's list of targets: its font (Style), its
    /// rows' scale (Zoom, Octave) and a frame round it (ShowBorder).</summary>
    internal partial class CatalogSource
    {
        private bool showBorder;

        public Font Style { get { return this.Font; } set { this.Font = value; } }

        public float Zoom { get { return (float)this.Octave; } set { this.Octave = value; } }

        public bool ShowBorder
        {
            get { return this.showBorder; }
            set
            {
                this.Paint -= this.PaintBorder;
                if (value)
                {
                    this.Paint += this.PaintBorder;
                }
                this.showBorder = value;
                this.Invalidate();
            }
        }

        private void PaintBorder(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);
        }
    }
}
