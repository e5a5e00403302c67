using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    // The layout the small dialogs share: a dialog window with an OK soft key, and rows of a
    // caption with its field beside it on the client panel (layout units, times the factor).
    public partial class ScreenBase
    {
        /// <summary>Makes the screen a dialog with the caption and an OK soft key of the text
        /// given, whose tap runs onOk.</summary>
        private protected void SetUpDialog(string caption, string okText, EventHandler onOk)
        {
            Caption = caption;
            Style = WindowStyle.Dialog;
            ShowOkButton = true;
            OkButtonText = okText;
            OkClick += onOk;
        }

        /// <summary>The OK of a dialog that names what it makes: while the name box is blank it
        /// shows the refusal and goes back to the box, else the dialog closes with OK.</summary>
        private protected void CloseIfNamed(Control nameBox, string refusal)
        {
            if (nameBox.Text.Trim().Length == 0)
            {
                Logger.ShowMessage(refusal);
                nameBox.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>A caption at the client panel's left, top units down.</summary>
        private protected CaptionLabel AddCaption(string text, int top)
        {
            CaptionLabel label = new CaptionLabel(true);
            label.Location = new Point(6 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            label.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            label.Text = text;
            ClientPanel.Controls.Add(label);
            return label;
        }

        /// <summary>The field on the client panel right of the captions, top units down, one row
        /// high and as wide as the panel leaves.</summary>
        private protected T AddField<T>(T field, int top) where T : Control
        {
            field.Location = new Point(92 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            field.Size = new Size(ClientPanel.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            ClientPanel.Controls.Add(field);
            return field;
        }
    }
}
