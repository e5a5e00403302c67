using System;
using System.Windows.Forms;

namespace App
{
    // The kind of text the box takes.
    public partial class DomainTextBox
    {
        /// <summary>LabelKind.Numeric and ViewState.Numeric take a number, ViewState.Digits digits alone, anything else any text.</summary>
        public Enum InputMode { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            if (!char.IsControl(key) && !char.IsDigit(key))
            {
                bool numberSign = key == '.' || key == ',' || key == '-' || key == '+';
                if (Equals(this.InputMode, ViewState.Digits) || ((Equals(this.InputMode, LabelKind.Numeric) || Equals(this.InputMode, ViewState.Numeric)) && !numberSign))
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }
    }
}
