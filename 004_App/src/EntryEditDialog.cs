using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Adds or edits a pattern entry of EntryPickerDialog: its name (the part of the key the
    /// picker shows, after the first '@'), the pattern and whether it is active. OK refuses an
    /// empty name. Entry gives a new entry made from the fields; read-only shows the entry without
    /// letting it change.
    /// </summary>
    internal sealed class EntryEditDialog : ScreenBase
    {
        private Resco.Controls.CommonControls.TouchPanel touchPanel;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private CaptionLabel textLabel;
        private InputBox textBox;
        private ConfirmBox activeBox;
        private DataImporter dataSource;
        private IEntryStore store;
        private bool readOnly;
        private string keyPrefix = "";
        private string[] texts;

        public EntryEditDialog(DataImporter importer, IEntryStore entryStore, bool readOnly)
        {
            this.dataSource = importer;
            this.store = entryStore;
            this.readOnly = readOnly;
            // The dialog's own label table: caption, OK text, captions, the empty-name message.
            this.texts = ResourceStrings.GetTexts(173);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.texts[0];
            base.ShowOkButton = !this.readOnly;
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
            this.nameBox.ReadOnly = this.readOnly;
            this.textLabel = new CaptionLabel(true);
            this.textLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            this.textLabel.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            this.textLabel.Text = this.texts[3];
            this.textBox = new InputBox(this.textLabel);
            this.textBox.Location = new Point(92 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            this.textBox.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 58 * DisplayMetrics.Factor);
            this.textBox.MultiLine = true;
            this.textBox.ReadOnly = this.readOnly;
            this.activeBox = new ConfirmBox();
            this.activeBox.Location = new Point(6 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
            this.activeBox.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.activeBox.Text = this.texts[4];
            this.activeBox.Checked = true;
            this.activeBox.Enabled = !this.readOnly;
            this.touchPanel.Controls.Add(this.nameLabel);
            this.touchPanel.Controls.Add(this.nameBox);
            this.touchPanel.Controls.Add(this.textLabel);
            this.touchPanel.Controls.Add(this.textBox);
            this.touchPanel.Controls.Add(this.activeBox);
            base.Controls.Add(this.touchPanel);
            base.Load += new EventHandler(this.EntryEditDialog_Load);
            base.ResumeLayout();
        }

        private void EntryEditDialog_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (this.nameBox.Text.Trim().Length == 0)
            {
                Logger.ShowMessage(this.texts[5]);
                this.nameBox.Focus();
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Set: shows the entry (its key's part before the first '@' is kept for the result).
        /// Get: a new entry with the name typed after that part, the pattern and the state.
        /// </summary>
        public PatternData Entry
        {
            get
            {
                PatternData entry = new PatternData();
                entry.Key = this.keyPrefix + this.nameBox.Text.Trim();
                entry.Text = this.textBox.Text;
                entry.IsActive = this.activeBox.Checked;
                return entry;
            }
            set
            {
                int at = value.Key.IndexOf('@');
                this.keyPrefix = at >= 0 ? value.Key.Substring(0, at + 1) : "";
                this.nameBox.Text = value.Key.Substring(at + 1);
                this.textBox.Text = value.Text;
                this.activeBox.Checked = value.IsActive;
                base.Subtitle = this.nameBox.Text;
            }
        }
    }
}
