using System.Drawing;

namespace App
{
    /// <summary>The value field as the navigation view makes it for the target height: the
    /// profile's font setting of its title, its text colour, its frame, and that it must hold a
    /// number (never empty).</summary>
    internal partial class ColorScheme
    {
        public OptionLimit TitleFont { get; set; }

        public Color TextColor { get { return this.ForeColor; } set { this.ForeColor = value; } }

        public bool Bordered { get { return this.ShowBorder; } set { this.ShowBorder = value; } }

        public bool NumericOnly { get { return !this.AllowEmpty; } set { this.AllowEmpty = !value; } }
    }
}
