using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>The text field as the measuring screen shows its target's name: the state of the
    /// measurement it goes with, its caption, a change of its text (ValueChanged) and the action
    /// key in it (ActionRequested, the Enter key).</summary>
    internal partial class CurveSeries
    {
        /// <summary>What the measurement the field goes with is doing.</summary>
        public enum PlaybackMode
        {
            None,
            Running,
            Paused
        }

        public PlaybackMode State { get; set; }

        /// <summary>Whether the field's caption shows beside it.</summary>
        public bool ShowLabel { get; set; }

        public event EventHandler ValueChanged;
        public event EventHandler ActionRequested;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Return && this.ActionRequested != null)
            {
                this.ActionRequested(this, EventArgs.Empty);
                e.Handled = true;
            }
        }
    }
}
