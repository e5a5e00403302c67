using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>The side column as the map page uses it: its first button opens the menu
    /// (MenuClicked), its second goes back (BackClicked); HeaderPanel is the back button, which
    /// a page without a way back hides.</summary>
    internal sealed partial class Selection
    {
        public event EventHandler MenuClicked
        {
            add { this.FirstRequested += value; }
            remove { this.FirstRequested -= value; }
        }

        public event EventHandler BackClicked
        {
            add { this.PreviousRequested += value; }
            remove { this.PreviousRequested -= value; }
        }

        public Control HeaderPanel { get { return this.previous; } }
    }
}
