using System;

namespace App
{
    /// <summary>The box's databook as its screen follows it: opened (HistoryOpened) and closed
    /// again (HistoryClosed).</summary>
    public sealed partial class HistoryTextBox
    {
        public event EventHandler HistoryOpened;
        public event EventHandler HistoryClosed;

        /// <summary>The value was changed from the databook (ValueChanged), as the point editor
        /// names it.</summary>
        public event EventHandler TextCommitted { add { this.ValueChanged += value; } remove { this.ValueChanged -= value; } }

        private void RaiseHistory(bool opened)
        {
            EventHandler handler = opened ? this.HistoryOpened : this.HistoryClosed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
