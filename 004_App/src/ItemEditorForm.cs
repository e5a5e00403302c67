using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Adds or edits a named coordinate record of ItemSelectionForm: its name, northing and
    /// easting. OK refuses an empty name and a name another record of the store has, since the
    /// store knows records by name. GetCapL writes the fields into a record, which then holds
    /// valid coordinates.
    /// </summary>
    internal sealed class ItemEditorForm : ScreenBase
    {
        private Resco.Controls.CommonControls.TouchPanel touchPanel;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private CaptionLabel northingLabel;
        private ValueField northingField;
        private CaptionLabel eastingLabel;
        private ValueField eastingField;
        private DataImporter work;
        private IEntryStore data;
        private string originalName;
        private string[] texts;

        public ItemEditorForm(DataImporter work, IEntryStore data)
        {
            this.work = work;
            this.data = data;
            this.originalName = null;
            // The form's own label table: caption, OK text, captions, the two refusals.
            this.texts = ResourceStrings.GetTexts(174);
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
            this.nameLabel = new CaptionLabel(true);
            this.nameLabel.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            this.nameLabel.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.nameLabel.Text = this.texts[2];
            this.nameBox = new InputBox(this.nameLabel);
            this.nameBox.Location = new Point(92 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            this.nameBox.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.northingLabel = new CaptionLabel(true);
            this.northingLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.northingLabel.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.northingLabel.Text = this.texts[3];
            this.northingField = this.NewCoordinateField(this.northingLabel, bounds, 40);
            this.eastingLabel = new CaptionLabel(true);
            this.eastingLabel.Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            this.eastingLabel.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.eastingLabel.Text = this.texts[4];
            this.eastingField = this.NewCoordinateField(this.eastingLabel, bounds, 74);
            this.touchPanel.Controls.Add(this.nameLabel);
            this.touchPanel.Controls.Add(this.nameBox);
            this.touchPanel.Controls.Add(this.northingLabel);
            this.touchPanel.Controls.Add(this.northingField);
            this.touchPanel.Controls.Add(this.eastingLabel);
            this.touchPanel.Controls.Add(this.eastingField);
            base.Controls.Add(this.touchPanel);
            base.Load += new EventHandler(this.ItemEditorForm_Load);
            base.ResumeLayout();
        }

        private ValueField NewCoordinateField(CaptionLabel label, Rectangle bounds, int top)
        {
            ValueField field = new ValueField(label);
            field.Location = new Point(92 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            field.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            field.Unit = this.work.Items2.Headings.LengthUnit;
            ((IValueEditor)field).Decimals = (int)this.work.Items2.Metrics.CoordinateDecimals;
            ((IValueEditor)field).Value = 0;
            return field;
        }

        private void ItemEditorForm_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            string name = this.nameBox.Text.Trim();
            if (name.Length == 0)
            {
                Logger.ShowMessage(this.texts[5]);
                this.nameBox.Focus();
                return;
            }
            if (name != this.originalName)
            {
                foreach (ExportRecord record in this.data.GetCapLList())
                {
                    if (record.Name == name)
                    {
                        Logger.ShowMessage(this.texts[6] + DisplayMetrics.ErrorSeparator + name);
                        this.nameBox.Focus();
                        return;
                    }
                }
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>Shows the record to edit.</summary>
        public void SetCapL(ExportRecord record)
        {
            this.originalName = record.Name;
            this.nameBox.Text = record.Name;
            ((IValueEditor)this.northingField).Value = record.Northing;
            ((IValueEditor)this.eastingField).Value = record.Easting;
            base.Subtitle = record.Name;
        }

        /// <summary>Writes the fields into the record.</summary>
        public void GetCapL(ExportRecord record)
        {
            record.Name = this.nameBox.Text.Trim();
            record.Northing = ((IValueEditor)this.northingField).Value;
            record.Easting = ((IValueEditor)this.eastingField).Value;
            record.IsValid = true;
        }
    }
}
