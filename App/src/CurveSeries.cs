using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>A text field beside its caption (made over the program's context); TextValidated is
    /// raised when the text typed has been validated (the field was left). It may stand on its
    /// panel with a transparent background.</summary>
    internal partial class CurveSeries : DomainTextBox
    {
        public CurveSeries(DataImporter context, Control caption) : base(caption)
        {
            this.context = context;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public event EventHandler TextValidated;

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (this.TextValidated != null)
            {
                this.TextValidated(this, e);
            }
        }
    }
}
