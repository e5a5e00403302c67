using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A toggle for the direction of an axis: checked is the positive direction ("+"), cleared
    /// the negative ("−"); each tap flips it and raises CheckedChanged. ShowAsButton draws it as a
    /// button rather than a check box.
    /// </summary>
    internal class Axis : CheckBox, ICheckable
    {
        public Axis()
        {
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.Font = DisplayMetrics.BoldFont;
        }

        public bool ShowAsButton
        {
            get { return this.Appearance == Appearance.Button; }
            set { this.Appearance = value ? Appearance.Button : Appearance.Normal; }
        }

        /// <summary>Drawn flat rather than raised.</summary>
        public bool Flat
        {
            get { return this.FlatStyle == FlatStyle.Flat; }
            set { this.FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; }
        }

        public bool IsChecked
        {
            get { return this.Checked; }
        }

        /// <summary>The sign the toggle shows for its state.</summary>
        protected virtual string StateText(bool positive)
        {
            return positive ? "+" : "\u2212";
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            this.Text = this.StateText(this.Checked);
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>An Axis for a height: up (checked) or down.</summary>
    internal class PeerHandle : Axis
    {
        protected override string StateText(bool positive)
        {
            return positive ? "\u25B2" : "\u25BC";
        }
    }
}
