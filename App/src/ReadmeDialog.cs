/////////////////////////////////////////////////////////////
//
// implementation of class ReadmeDialog
// Usage: displaying static rich text loaded from a language-specific file
//
/////////////////////////////////////////////////////////////

using Resco.Controls.RichTextBox;
using RichTextBox = Resco.Controls.RichTextBox.RichTextBox;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace App
{
    internal sealed class ReadmeDialog : ScreenBase
    {
        private RichTextBox richTextBox;
        private string[] labelTexts;
        public ReadmeDialog()
        {
            // Only indices 0 and 1 of this text set are used, for the caption and the action
            // button.
            this.labelTexts = ResourceStrings.GetTexts(80);
            this.InitializeComponent();
        }

        private void
        InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.labelTexts[0];
            base.ActionButtonText = this.labelTexts[1];
            base.ShowActionButton = true;
            base.Style = WindowStyle.Dialog;
            base.ActionButtonClick +=
            new EventHandler(this.ActionButton_Click);
            Rectangle bounds = base.ContentBounds;
            // 
            // richTextBox
            // 
            this.richTextBox = new Resco.Controls.RichTextBox.RichTextBox();
            this.richTextBox.BackColor = System.Drawing.Color.White;
            this.richTextBox.BorderStyle = BorderStyle.None;
            this.richTextBox.Font = DisplayMetrics.TextFont;
            this.richTextBox.Location = new System.Drawing.Point(0, bounds.Top);
            this.richTextBox.Size = new Size(bounds.Width, bounds.Height);
            this.richTextBox.ReadOnly = true;
            try
            {
                Controls.Add(this.richTextBox);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            Load +=
            new EventHandler(this.ReadmeDialog_Load);
            base.ResumeLayout();
        }

        private void
        ReadmeDialog_Load(object sender, EventArgs e)
        {
            string text;
            // The local-language file is used only when it is the current setting; every other
            // language falls back to the default-language file.
            if (NavigationForm.Instance.Settings.Language == ResourceStrings.LocalLanguage)
            {
                text = NavigationForm.AppPath + Strings.Get(37174) + NavigationForm.Instance.Settings.Language + Strings.Get(37185);
            }
            else
            {
                text = NavigationForm.AppPath + Strings.Get(37174) + ResourceStrings.DefaultLanguage + Strings.Get(37185);
            }

            // A missing file is not an error: the box just stays empty.
            if (File.Exists(text))
            {
                // Format 0 loads the file as RTF.
                this.richTextBox.LoadFile(text, 0); // 0 is rtf
            }
        }

        private void
        ActionButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
