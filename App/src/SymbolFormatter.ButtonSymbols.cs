using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>The symbols of the main screens' buttons.</summary>
    internal static partial class SymbolFormatter
    {
        /// <summary>Gives the buttons among the controls the symbol of the set given, in the
        /// large icons when iconSize is not 0.</summary>
        public static void Apply(int symbolSet, int iconSize, Control first, Control second, Control third, Control fourth)
        {
            foreach (Control control in new[] { first, second, third, fourth })
            {
                ActionButton button = control as ActionButton;
                if (button != null)
                {
                    button.ImageDefault = iconSize != 0 ? IconGalleryForm.Instance.GetHugeImage(symbolSet) : IconGalleryForm.Instance.GetMediumImage(symbolSet);
                }
            }
        }

        /// <summary>Gives the buttons the symbol of the job's state, in the site's icon size.</summary>
        public static void Apply(JobState state, int siteKind, Control first, Control second, Control third, Control fourth)
        {
            Apply((int)state, siteKind, first, second, third, fourth);
        }
    }
}
