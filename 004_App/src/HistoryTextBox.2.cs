using System;

namespace App
{
    /// <summary>The box's databook as its screen follows it: opened (HistoryOpened) and closed
    /// again (HistoryClosed).</summary>
    public sealed partial class HistoryTextBox
    {
        public event EventHandler HistoryOpened;
        public event EventHandler HistoryClosed;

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
