using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Asks for one length, starting at the one given (a line panel's spacing, from the distance it
    /// computes). The field keeps the spacing's lower bound; OK gives the value typed in Value.
    /// </summary>
    internal sealed class InputDialog : ScreenBase
    {
        private Resco.Controls.CommonControls.TouchPanel touchPanel;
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
            base.Caption = this.texts[0];
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.Style = WindowStyle.Dialog;
            base.OkClick += new EventHandler(this.OnOk);
            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ContentBounds;
            this.touchPanel = base.CreateTouchPanel(bounds);
            base.RegisterTouchPanel(this.touchPanel);
            this.valueLabel = new CaptionLabel(true);
            this.valueLabel.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            this.valueLabel.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.valueLabel.Text = this.texts[2];
            this.valueField = new ValueField(this.valueLabel);
            this.valueField.Location = new Point(92 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.valueField.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.valueField.Unit = NavigationForm.Instance.Importer.Items2.Headings.LengthUnit;
            ((IValueEditor)this.valueField).Decimals = (int)NavigationForm.Instance.Importer.Items2.Metrics.LengthDecimals;
            ((IValueEditor)this.valueField).Minimum = 0.001;
            ((IValueEditor)this.valueField).UseMinimum = true;
            ((IValueEditor)this.valueField).Value = this.initialValue;
            this.touchPanel.Controls.Add(this.valueLabel);
            this.touchPanel.Controls.Add(this.valueField);
            base.Controls.Add(this.touchPanel);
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
