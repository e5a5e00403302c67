using System;

namespace App
{
    // The box as the grid planner's editors set it: what it takes as a ViewState, where its
    // caption stands, and the number typed changing (NumValueChanging, as it is typed) and
    // changed (NumValueChanged, once the box is left with another text).
    public partial class DomainTextBox
    {
        private string committedText = "";

        /// <summary>What the box takes (InputMode) as a ViewState: Numeric, a number.</summary>
        public ViewState InputState
        {
            get { return this.InputMode is ViewState ? (ViewState)this.InputMode : ViewState.Normal; }
            set { this.InputMode = value; }
        }

        public event EventHandler NumValueChanging;
        public event EventHandler NumValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (this.Focused && this.NumValueChanging != null)
            {
                this.NumValueChanging(this, e);
            }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (this.Text != this.committedText)
            {
                this.committedText = this.Text;
                if (this.NumValueChanged != null)
                {
                    this.NumValueChanged(this, e);
                }
            }
        }
    }
}
