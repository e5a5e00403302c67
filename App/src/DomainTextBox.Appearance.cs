using System;
using System.Windows.Forms;

namespace App
{
    // How the box is shown: its state, where its caption stands, its frame, and (Format) the kind
    // of text it takes, as InputMode.
    public partial class DomainTextBox
    {
        public ViewState State { get; set; }
        public LabelKind LabelKind { get; set; }

        public BorderKind Border
        {
            get { return this.BorderStyle == BorderStyle.None ? BorderKind.None : BorderKind.Single; }
            set { this.BorderStyle = value == BorderKind.None ? BorderStyle.None : BorderStyle.FixedSingle; }
        }

        public Enum Format { get { return this.InputMode; } set { this.InputMode = value; } }
    }
}
