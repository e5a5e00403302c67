using System.Windows.Forms;

namespace App.Resources {
    /// <summary>
    /// KeyPress event delegate
    /// </summary>
    public delegate void KeyPressHandler(System.Windows.Forms.KeyPressEventArgs e);
}
