using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A value field of a map screen, with its caption (a tap on it focuses the field), over the
    /// position source and the document state the screen hands it.
    /// </summary>
    internal partial class ColorScheme : IValueEditor
    {
        protected readonly DataSource source;

        public ColorScheme(DataSource source, ConnectionState state, DataImporter context, Control caption)
        {
            this.source = source;
            if (caption != null)
            {
                caption.Click += delegate { this.Focus(); };
            }
        }

        /// <summary>The list kind of the coordinates the field goes with.</summary>
        public OptionLimit DisplayCoordSysId { get; set; }
    }

    /// <summary>A whole-number value field with the format the number is shown in.</summary>
    internal class AmountInput : ColorScheme
    {
        public AmountInput(DataSource source, ConnectionState state, DataImporter context, Control caption) : base(source, state, context, caption)
        {
            this.InputMode = NumericMode.Integer;
        }

        public int ExtendedFormat { get; set; }
    }

    /// <summary>
    /// The display format of the position source (DataSource.DisplayFormat) as a number: a
    /// value typed in is the source's once the field is left.
    /// </summary>
    internal sealed class ExportOptions : AmountInput
    {
        public ExportOptions(DataSource source, ConnectionState state, DataImporter context, Control caption) : base(source, state, context, caption)
        {
            this.AllowNegative = false;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (this.source != null)
            {
                this.source.DisplayFormat = (int)this.Value;
            }
        }
    }
}
