using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace Import
{
    /// <summary>
    /// A device-sized window (240 x 320 layout units times Shared.Scale) with a caption bar at the
    /// top and a soft-key bar at the bottom whose right key is the OK button; the working area lies
    /// between the two.
    /// </summary>
    public class BaseForm : Form
    {
        private readonly Label captionBar;
        private readonly Panel keyBar;
        private readonly Button okButton;

        public BaseForm()
        {
            int scale = Shared.Scale;
            ClientSize = new Size(240 * scale, 320 * scale);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Font = new Font(FontFamily.GenericSansSerif, 12f * scale, FontStyle.Regular, GraphicsUnit.Pixel);
            captionBar = new Label { Dock = DockStyle.Top, Height = 20 * scale, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };
            keyBar = new Panel { Dock = DockStyle.Bottom, Height = 26 * scale, BackColor = SystemColors.Control };
            okButton = new Button { Dock = DockStyle.Right, Width = 80 * scale, Visible = false };
            okButton.Click += delegate { OkClick?.Invoke(this, EventArgs.Empty); };
            keyBar.Controls.Add(okButton);
            Controls.Add(captionBar);
            Controls.Add(keyBar);
            AcceptButton = okButton;
        }

        public string Caption
        {
            get { return captionBar.Text; }
            set { captionBar.Text = value; Text = value; }
        }

        public string OkButtonText
        {
            get { return okButton.Text; }
            set { okButton.Text = value; }
        }

        public bool OkButtonVisible
        {
            get { return okButton.Visible; }
            set { okButton.Visible = value; }
        }

        public event EventHandler OkClick;

        /// <summary>The client area between the caption bar and the soft-key bar.</summary>
        public Rectangle WorkArea
        {
            get { return new Rectangle(0, captionBar.Height, ClientSize.Width, ClientSize.Height - captionBar.Height - keyBar.Height); }
        }

        public Color BackgroundColor
        {
            get { return SystemColors.Window; }
        }

        /// <summary>A panel over the given part of the working area.</summary>
        public TouchPanel CreateTouchPanel(Rectangle bounds)
        {
            TouchPanel panel = new TouchPanel();
            panel.Bounds = bounds;
            panel.BackColor = BackgroundColor;
            return panel;
        }

        /// <summary>Called once the panel holds its controls: it scrolls over any that reach past
        /// its edges.</summary>
        public void FinishLayout(TouchPanel panel)
        {
            panel.AutoScroll = true;
        }
    }
}
