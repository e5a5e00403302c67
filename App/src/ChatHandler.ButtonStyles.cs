using System.Drawing;

namespace App
{
    /// <summary>The fonts the total-station stake-out screen's value buttons show values in: the
    /// station's and offset's, and the height difference's.</summary>
    public sealed partial class ChatHandler
    {
        public Font ButtonStyle { get { return DisplayMetrics.BoldFont; } }
        public Font HelpButtonStyle { get { return DisplayMetrics.BoldFont; } }
    }
}
