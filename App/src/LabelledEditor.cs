using System.Windows.Forms;

namespace App
{
    /// <summary>A value editor with its caption, which also keeps what it edits (Mode: an angle
    /// kind, a length, a linked value) and the display format the value is shown in.</summary>
    internal partial class LabelledEditor : IValueEditor
    {
        public LabelledEditor(Control caption) : base(caption)
        {
        }

        public EditMode Mode { get; set; }

        public OptionLimit Format { get; set; }
    }
}
