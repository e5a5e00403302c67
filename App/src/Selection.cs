using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The side column a map screen shows in landscape in place of its footer buttons: the first
    /// (FirstRequested) above the previous one (PreviousRequested).
    /// </summary>
    internal sealed partial class Selection : BrushStyle
    {
        private readonly ActionButton first = new ActionButton();
        private readonly ActionButton previous = new ActionButton();
        private readonly DocumentModel formats;

        public Selection(DocumentModel formats)
        {
            this.formats = formats;
            this.BackColor = Color.FromArgb(51, 51, 51);
            foreach (ActionButton button in new[] { this.first, this.previous })
            {
                button.BackColor = Color.FromArgb(51, 51, 51);
                button.ForeColor = Color.White;
                button.Font = DisplayMetrics.ButtonFont;
                this.Controls.Add(button);
            }
            this.first.Click += delegate { Raise(this.FirstRequested); };
            this.previous.Click += delegate { Raise(this.PreviousRequested); };
        }

        public event EventHandler FirstRequested;
        public event EventHandler PreviousRequested;

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int half = this.ClientSize.Height / 2;
            this.first.Bounds = new Rectangle(0, 0, this.ClientSize.Width, half);
            this.previous.Bounds = new Rectangle(0, half, this.ClientSize.Width, this.ClientSize.Height - half);
        }
    }
}
