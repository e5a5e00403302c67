using System.Windows.Forms;

namespace App
{
    /// <summary>What the navigation view takes from its session for its value fields.</summary>
    internal static class Navigator
    {
        /// <summary>Gives the value fields among the controls the unit of the session's view
        /// settings (SymbolFormatter.Apply); their decimals stay, as the coordinate format
        /// bears on coordinates only.</summary>
        public static void Configure(int coordinateFormat, UnitKind units, Control first, Control second, Control third, Control fourth)
        {
            foreach (Control control in new[] { first, second, third, fourth })
            {
                IValueEditor editor = control as IValueEditor;
                if (editor != null)
                {
                    editor.UnitIndex = (int)units;
                }
            }
        }
    }
}
