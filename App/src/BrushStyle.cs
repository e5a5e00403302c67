using System.Windows.Forms;

namespace App
{
    /// <summary>A plain panel in its own colour, or its gradient, that holds a bar of controls (a
    /// list's header, a screen's footer).</summary>
    internal partial class BrushStyle : Resco.Controls.CommonControls.TouchPanel
    {
    }
}
