using System;
using System.Drawing;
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
        private Resco.Controls.CommonControls.TouchPanel touchPanel;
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
            base.Caption = this.texts[0];
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.Style = WindowStyle.Dialog;
            base.OkClick += new EventHandler(this.OnOk);
            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ContentBounds;
            this.touchPanel = base.CreateTouchPanel(bounds);
            base.RegisterTouchPanel(this.touchPanel);
            this.prefixLabel = NewCaption(this.texts[2], 10);
            this.prefixBox = NewBox(this.prefixLabel, bounds, 6);
            this.nameLabel = NewCaption(this.texts[3], 44);
            this.nameBox = NewBox(this.nameLabel, bounds, 40);
            this.suffixLabel = NewCaption(this.texts[4], 78);
            this.suffixBox = NewBox(this.suffixLabel, bounds, 74);
            this.touchPanel.Controls.Add(this.prefixLabel);
            this.touchPanel.Controls.Add(this.prefixBox);
            this.touchPanel.Controls.Add(this.nameLabel);
            this.touchPanel.Controls.Add(this.nameBox);
            this.touchPanel.Controls.Add(this.suffixLabel);
            this.touchPanel.Controls.Add(this.suffixBox);
            base.Controls.Add(this.touchPanel);
            base.VisibleChanged += new EventHandler(this.NameDialog_VisibleChanged);
            base.ResumeLayout();
        }

        private static CaptionLabel NewCaption(string text, int top)
        {
            CaptionLabel label = new CaptionLabel(true);
            label.Location = new Point(6 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            label.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            label.Text = text;
            return label;
        }

        private static InputBox NewBox(CaptionLabel label, Rectangle bounds, int top)
        {
            InputBox box = new InputBox(label);
            box.Location = new Point(92 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            box.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            return box;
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
