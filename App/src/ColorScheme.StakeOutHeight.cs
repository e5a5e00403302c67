using System.Drawing;

namespace App
{
    /// <summary>The value field as the total-station stake-out screen makes it for the target
    /// height: the profile's list kind it goes with, its frame's colour, flat (no frame), and
    /// whether it shows the picture file's value.</summary>
    internal partial class ColorScheme
    {
        public OptionLimit CurrentProfile { get; set; }
        public Color BorderColor { get; set; }
        public bool PictureFile { get; set; }

        /// <summary>Flat: no frame (Bordered is the contrary).</summary>
        public bool Flat { get { return !this.ShowBorder; } set { this.ShowBorder = !value; } }
    }
}
