using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The header strip as the main screens use it: the customer's logo and name it is made for,
    /// the map scale it shows, the way back (PreviousClicked, Escape) and home (HomeClicked, the
    /// Home key, shown with ShowHomeButton), and as a screen's edit panel: expanded or collapsed
    /// by a key (ToggleExpand), the readings switched (SwitchColumn) and shown again (UpdateStatus).
    /// </summary>
    internal sealed partial class NavigationState
    {
        public event EventHandler PreviousClicked;
        public event EventHandler HomeClicked;

        public Image Logo { get; set; }
        public string CustomerName { get; set; }
        public bool ShowHomeButton { get; set; }
        public float ScaleValue { get; set; }

        /// <summary>Whether the panel has the keys (the Left and Right keys switch the readings).</summary>
        public bool IsEditing { get { return this.Focused; } }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Escape || keyData == Keys.Home || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            EventHandler handler = e.KeyCode == Keys.Escape ? this.PreviousClicked : e.KeyCode == Keys.Home && this.ShowHomeButton ? this.HomeClicked : null;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
                e.Handled = true;
            }
        }

        /// <summary>Expands a collapsed panel and collapses an expanded one.</summary>
        public void ToggleExpand()
        {
            this.ToggleExpand(!this.expanded);
        }

        /// <summary>Expands (expand) or collapses the panel.</summary>
        public void ToggleExpand(bool expand)
        {
            if (this.expanded == expand)
            {
                return;
            }
            this.expanded = expand;
            EventHandler handler = expand ? this.Expanded : this.Collapsed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            this.Invalidate();
        }

        /// <summary>Switches the readings between the raw and the reduced distance.</summary>
        public void SwitchColumn()
        {
            this.mode = this.mode == ReductionMode.Normal ? ReductionMode.Reduced : ReductionMode.Normal;
            if (this.ModeChanged != null)
            {
                this.ModeChanged(this.mode, this.mode == ReductionMode.Reduced);
            }
        }

        public void UpdateStatus()
        {
            this.Invalidate();
        }
    }
}
