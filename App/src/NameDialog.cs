using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Asks for a name label's text, with the prefix and suffix that are written around it. The
    /// caller keeps one dialog for a series of labels, so prefix and suffix carry over; an empty
    /// text is the caller's to skip.
    /// </summary>
    internal sealed class NameDialog : ScreenBase
    {
        private CaptionLabel prefixLabel;
        private InputBox prefixBox;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private CaptionLabel suffixLabel;
        private InputBox suffixBox;
        private DataImporter session;
        private string[] texts;

        public NameDialog(DataImporter session)
        {
            this.session = session;
            // The dialog's own label table: caption, OK text, the three captions.
            this.texts = ResourceStrings.GetTexts(172);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.prefixLabel = base.AddCaption(this.texts[2], 10);
            this.prefixBox = base.AddField(new InputBox(this.prefixLabel), 6);
            this.nameLabel = base.AddCaption(this.texts[3], 44);
            this.nameBox = base.AddField(new InputBox(this.nameLabel), 40);
            this.suffixLabel = base.AddCaption(this.texts[4], 78);
            this.suffixBox = base.AddField(new InputBox(this.suffixLabel), 74);
            base.VisibleChanged += new EventHandler(this.NameDialog_VisibleChanged);
            base.ResumeLayout();
        }

        /// <summary>Each time the dialog shows, the text starts empty and takes the focus.</summary>
        private void NameDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (!base.Visible)
            {
                return;
            }
            this.nameBox.Text = "";
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        public string Prefix
        {
            get { return this.prefixBox.Text; }
            set { this.prefixBox.Text = value; }
        }

        public string Suffix
        {
            get { return this.suffixBox.Text; }
            set { this.suffixBox.Text = value; }
        }

        /// <summary>The text typed, without the spaces around it.</summary>
        public string NameText
        {
            get { return this.nameBox.Text.Trim(); }
        }
    }
}
