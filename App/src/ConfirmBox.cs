using System.Windows.Forms;

namespace App
{
    /// <summary>A check box with its text, as the option screens show one.</summary>
    internal class ConfirmBox : CheckBox
    {
    }
}
