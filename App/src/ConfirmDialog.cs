using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Shows the lines of a result (a measure, a point's details) under a title. Set up with an OK
    /// text, it asks for a confirmation: its right soft key closes it with OK. Without one it only
    /// informs, and its close box closes it. One dialog is set up again for each result.
    /// </summary>
    internal sealed class ConfirmDialog : ScreenBase
    {
        private Resco.Controls.RichTextBox.RichTextBox textBox;

        public ConfirmDialog(bool isDialog)
        {
            this.IsDialog = isDialog;
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.BackColor = ScreenBase.DefaultBackground;
            base.RightButtonClick += new EventHandler(this.OkButton_Click);
            Rectangle bounds = base.ContentBounds;
            this.textBox = new Resco.Controls.RichTextBox.RichTextBox();
            this.textBox.BackColor = Color.White;
            this.textBox.BorderStyle = BorderStyle.None;
            this.textBox.Font = DisplayMetrics.TextFont;
            this.textBox.Location = new Point(0, bounds.Top);
            this.textBox.Size = new Size(bounds.Width, bounds.Height);
            this.textBox.ReadOnly = true;
            base.Controls.Add(this.textBox);
            base.ResumeLayout();
        }

        /// <summary>Shows the lines under the title, with a right soft key of this text that confirms.</summary>
        public void Setup(string title, ArrayList lines, string okText)
        {
            this.Setup(title, lines);
            base.RightButtonText = okText;
            base.ShowRightButton = true;
        }

        /// <summary>Shows the lines under the title, to be read and closed.</summary>
        public void Setup(string title, ArrayList lines)
        {
            base.Caption = title;
            base.RightButtonText = "";
            base.ShowRightButton = false;
            StringBuilder text = new StringBuilder();
            foreach (object line in lines)
            {
                text.Append(line).Append(Environment.NewLine);
            }
            this.textBox.Text = text.ToString();
        }

        public void SetContent(string title, ArrayList lines)
        {
            this.Setup(title, lines);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }
    }
}
