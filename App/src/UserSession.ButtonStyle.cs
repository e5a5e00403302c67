using System.Drawing;

namespace App
{
    /// <summary>The font of the values on the navigation view's buttons and gauge.</summary>
    public sealed partial class UserSession
    {
        public Font ButtonStyle { get { return DisplayMetrics.BoldFont; } }
    }
}
