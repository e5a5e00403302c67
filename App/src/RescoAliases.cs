using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;

namespace App
{
    // The names App gives to Resco controls and list parts.
    internal class LabelCell : TextCell { }

    internal class ListRowTemplate : RowTemplate
    {
        public new ListRowTemplate CloneTemplate() { return (ListRowTemplate)base.CloneTemplate(); }
    }

    /// <summary>A row template; every copy has its own cells, so a copy's colours can change alone.</summary>
    internal class DividerLine : RowTemplate
    {
        public new DividerLine CloneTemplate() { return (DividerLine)base.CloneTemplate(); }
        public DividerLine Copy() { return CloneTemplate(); }
        public DividerLine Clone() { return CloneTemplate(); }
        public DividerLine Duplicate() { return CloneTemplate(); }
        public DividerLine CreateSelectedTemplate() { return CloneTemplate(); }
        public DividerLine CreatePressedRowTemplate() { return CloneTemplate(); }
    }

    internal class ActionButton : Resco.Controls.OutlookControls.ImageButton
    {
        public static readonly Color PressedColor = SystemColors.Highlight;
    }

    internal class AmountComboBox : Resco.Controls.AdvancedComboBox.AdvancedComboBox { }

    internal class ProgressIndicator : Resco.Controls.ProgressBar.ProgressBar { }

    /// <summary>A caption: one line in the middle of its height, or (false) text that wraps from the top.</summary>
    internal class CaptionLabel : TransparentLabel
    {
        public CaptionLabel(bool singleLine) { TextAlignment = singleLine ? Resco.Controls.CommonControls.Alignment.MiddleLeft : Resco.Controls.CommonControls.Alignment.TopLeft; }
    }

    /// <summary>A text box with a side button; a tap on its caption label focuses it.</summary>
    public partial class DomainTextBox : TouchTextBox
    {
        public DomainTextBox() { }
        public DomainTextBox(Control caption) { caption.Click += delegate { Focus(); }; }
    }

    internal partial class InputBox : DomainTextBox
    {
        public InputBox() { }
        public InputBox(Control caption) : base(caption) { }
    }

    /// <summary>A number field; with AllowWrap the spin buttons step past one end to the other.</summary>
    internal class CountField : NumericUpDown
    {
        public CountField() { }
        public CountField(Control caption) { caption.Click += delegate { Focus(); }; }

        public bool AllowWrap { get; set; }
        public bool ShowSpinButtons { get => Controls[0].Visible; set => Controls[0].Visible = value; }

        /// <summary>The text of the number box (Controls[1]); an empty text shows no number.</summary>
        public new string Text { get => Controls[1].Text; set => Controls[1].Text = value; }

        public override void UpButton() { if (AllowWrap && Value >= Maximum) Value = Minimum; else base.UpButton(); }
        public override void DownButton() { if (AllowWrap && Value <= Minimum) Value = Maximum; else base.DownButton(); }
    }
}
