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
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            base.ShowOkButton = !this.readOnly;
            this.nameLabel = base.AddCaption(this.texts[2], 10);
            this.nameBox = base.AddField(new InputBox(this.nameLabel), 6);
            this.nameBox.ReadOnly = this.readOnly;
            this.textLabel = base.AddCaption(this.texts[3], 44);
            this.textBox = base.AddField(new InputBox(this.textLabel), 40);
            this.textBox.Height = 58 * DisplayMetrics.Factor;
            this.textBox.MultiLine = true;
            this.textBox.ReadOnly = this.readOnly;
            this.activeBox = new ConfirmBox();
            this.activeBox.Location = new Point(6 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
            this.activeBox.Size = new Size(base.ClientPanel.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            this.activeBox.Text = this.texts[4];
            this.activeBox.Checked = true;
            this.activeBox.Enabled = !this.readOnly;
            base.ClientPanel.Controls.Add(this.activeBox);
            base.Load += new EventHandler(this.EntryEditDialog_Load);
            base.ResumeLayout();
        }

        private void EntryEditDialog_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            this.CloseIfNamed(this.nameBox, this.texts[5]);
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
