using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Asks for one length, starting at the one given (a line panel's spacing, from the distance it
    /// computes). The field keeps the spacing's lower bound; OK gives the value typed in Value.
    /// </summary>
    internal sealed class InputDialog : ScreenBase
    {
        private CaptionLabel valueLabel;
        private ValueField valueField;
        private double initialValue;
        private string[] texts;

        public InputDialog(double value)
        {
            this.initialValue = value;
            // The dialog's own label table: caption, OK text, the field's caption.
            this.texts = ResourceStrings.GetTexts(171);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.valueLabel = base.AddCaption(this.texts[2], 10);
            this.valueField = base.AddField(new ValueField(this.valueLabel), 6);
            this.valueField.Unit = NavigationForm.Instance.Importer.Items2.Headings.LengthUnit;
            ((IValueEditor)this.valueField).Decimals = (int)NavigationForm.Instance.Importer.Items2.Metrics.LengthDecimals;
            ((IValueEditor)this.valueField).Minimum = 0.001;
            ((IValueEditor)this.valueField).UseMinimum = true;
            ((IValueEditor)this.valueField).Value = this.initialValue;
            base.Load += new EventHandler(this.InputDialog_Load);
            base.ResumeLayout();
        }

        private void InputDialog_Load(object sender, EventArgs e)
        {
            this.valueField.Focus();
        }

        /// <summary>The value is kept within its bound, as leaving the field does, before OK.</summary>
        private void OnOk(object sender, EventArgs e)
        {
            if (((IValueEditor)this.valueField).Value < 0.001)
            {
                ((IValueEditor)this.valueField).Value = 0.001;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        public double Value
        {
            get { return ((IValueEditor)this.valueField).Value; }
        }
    }
}
