using System;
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
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.nameLabel = base.AddCaption(this.texts[2], 10);
            this.nameBox = base.AddField(new InputBox(this.nameLabel), 6);
            this.northingLabel = base.AddCaption(this.texts[3], 44);
            this.northingField = this.NewCoordinateField(this.northingLabel, 40);
            this.eastingLabel = base.AddCaption(this.texts[4], 78);
            this.eastingField = this.NewCoordinateField(this.eastingLabel, 74);
            base.Load += new EventHandler(this.ItemEditorForm_Load);
            base.ResumeLayout();
        }

        private ValueField NewCoordinateField(CaptionLabel label, int top)
        {
            ValueField field = base.AddField(new ValueField(label), top);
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
