using System.Drawing;

namespace App
{
    /// <summary>The fonts and clock settings the way-to-target screen takes its buttons, list and
    /// clock from.</summary>
    public sealed partial class UserSession
    {
        public Font PrimaryStyle { get { return this.PrimaryFont; } }
        public Font SecondaryStyle { get { return this.SecondaryFont; } }

        /// <summary>The colour and the time format (DateTime format string) of the clock.</summary>
        public Color ClockStyle { get; set; } = SystemColors.ControlText;
        public string ClockFormat { get; set; } = "HH:mm";
    }
}
