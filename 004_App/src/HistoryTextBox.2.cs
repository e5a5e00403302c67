using System;

namespace App
{
    // The box's events under the names the point editor and the points list listen by.
    public sealed partial class HistoryTextBox
    {
        /// <summary>The value was changed from the databook (ValueChanged).</summary>
        public event EventHandler TextCommitted { add { this.ValueChanged += value; } remove { this.ValueChanged -= value; } }

        /// <summary>A databook list was chosen in the picker (HistorySelected).</summary>
        public event EventHandler HistoryOpened { add { this.HistorySelected += value; } remove { this.HistorySelected -= value; } }
    }
}
