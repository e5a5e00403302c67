using System;
using System.Windows.Forms;

namespace App
{
    // The kind of text the box takes.
    public partial class DomainTextBox
    {
        /// <summary>ViewState.Numeric takes a number, ViewState.Digits digits alone, anything else any text
        /// (LabelKind.Numeric, the numeric input mode, refuses no key: the map's prompts take point names in it).</summary>
        public Enum InputMode { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            if (!char.IsControl(key) && !char.IsDigit(key))
            {
                bool numberSign = key == '.' || key == ',' || key == '-' || key == '+';
                if (Equals(this.InputMode, ViewState.Digits) || (Equals(this.InputMode, ViewState.Numeric) && !numberSign))
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }
    }
}
