using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The activation prompt shown when the licence is missing, out of date or for another
    /// version: it asks for a licence key. Activating one (checking it with the maker and storing
    /// it) is not part of this build, so the key typed is kept nowhere: OK and Cancel both close
    /// the prompt and the run goes on as it was.
    /// </summary>
    internal sealed class ActivationForm : ScreenBase
    {
        private readonly string[] labelTexts = ResourceStrings.GetStrings(3);
        private Label promptLabel;
        private TextBox keyBox;

        public ActivationForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.labelTexts[0];
            base.Style = WindowStyle.Dialog;
            base.LeftButtonText = this.labelTexts[1];
            base.RightButtonText = this.labelTexts[2];
            Rectangle bounds = base.WorkingArea;
            int factor = DisplayMetrics.Factor;
            this.promptLabel = new Label();
            this.promptLabel.Bounds = new Rectangle(bounds.Left + 6 * factor, bounds.Top + 6 * factor, bounds.Width - 12 * factor, 60 * factor);
            this.promptLabel.Font = DisplayMetrics.NormalFont;
            this.promptLabel.Text = this.labelTexts[3];
            this.keyBox = new TextBox();
            this.keyBox.Bounds = new Rectangle(bounds.Left + 6 * factor, this.promptLabel.Bottom + 4 * factor, bounds.Width - 12 * factor, 20 * factor);
            this.keyBox.Font = DisplayMetrics.NormalFont;
            base.Controls.Add(this.promptLabel);
            base.Controls.Add(this.keyBox);
            base.ResumeLayout(false);
        }
    }
}
