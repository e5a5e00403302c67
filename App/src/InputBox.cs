using Resco.Controls.CommonControls;

namespace App
{
    // The input box of CoordinateEditor's footer: what it takes under the names the prompts set,
    // and its side button.
    internal partial class InputBox : ControlExtension
    {
        /// <summary>The box's input mode (DomainTextBox.InputMode): numeric or normal, either taking any text.</summary>
        public LabelKind LabelMode
        {
            get { return this.InputMode is LabelKind ? (LabelKind)this.InputMode : LabelKind.Normal; }
            set { this.InputMode = value; }
        }

        public LabelKind Kind { get { return this.LabelMode; } set { this.LabelMode = value; } }

        /// <summary>What the box takes as a ViewState: Digits, digits alone.</summary>
        public ViewState InputState
        {
            get { return this.InputMode is ViewState ? (ViewState)this.InputMode : ViewState.Normal; }
            set { this.InputMode = value; }
        }

        /// <summary>Whether the side button shows.</summary>
        public bool ButtonEnabled
        {
            get { return this.ButtonType != ButtonDisplayMode.None; }
            set { this.ButtonType = value ? ButtonDisplayMode.EllipsisButton : ButtonDisplayMode.None; }
        }
    }
}
