using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>The group's caption (Title, Caption), written in its caption band.</summary>
    internal partial class GroupPanel
    {
        private Label captionText;

        public string Caption
        {
            get { return this.captionText == null ? "" : this.captionText.Text; }
            set
            {
                if (this.captionText == null)
                {
                    this.captionText = new Label();
                    this.captionText.Tag = SkipHitTest;
                    this.captionText.BackColor = Color.Transparent;
                    this.captionText.Font = DisplayMetrics.BoldFont;
                    this.captionText.TextAlign = ContentAlignment.MiddleLeft;
                    this.captionText.Location = new Point(4 * DisplayMetrics.Factor, DisplayMetrics.Factor);
                    this.captionText.Size = new Size(this.ClientSize.Width - 8 * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
                    this.captionText.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    this.Controls.Add(this.captionText);
                    this.SetCaptionHeight(22 * DisplayMetrics.Factor);
                }
                this.captionText.Text = value ?? "";
            }
        }

        public string Title { get { return this.Caption; } set { this.Caption = value; } }
    }
}
