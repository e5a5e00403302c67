using System;

namespace App
{
    /// <summary>The side column as the point screen uses it: its first button is the store
    /// button (MainButton, ActionClick), showing the antenna's height.</summary>
    internal sealed partial class Selection
    {
        public ActionButton MainButton { get { return this.first; } }

        public event EventHandler ActionClick
        {
            add { this.FirstRequested += value; }
            remove { this.FirstRequested -= value; }
        }

        /// <summary>Shows the antenna's height (metres) on the store button.</summary>
        public void RefreshButtonImage(double offset)
        {
            this.first.Tag = offset;
            this.first.Text = this.formats.FormatOffset(offset);
        }
    }
}
