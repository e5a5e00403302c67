using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Asks for the table item and the name of a line record that CoordinateEditor makes: a new
    /// one (its vertices are picked afterwards) or one made from a line already drawn, whose item
    /// and name it offers. An empty item is refused.
    /// </summary>
    internal sealed class PromptDialog : ScreenBase
    {
        private CaptionLabel itemLabel;
        private InputBox itemBox;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private readonly string[] texts;

        /// <summary>For a new line record.</summary>
        public PromptDialog(DataImporter session)
        {
            // The dialog's own label table: caption, OK text, the two captions, the refusal of an
            // empty item, and the caption for a record made from a line.
            this.texts = ResourceStrings.GetTexts(176);
            this.InitializeComponent();
            this.nameBox.Text = session.GetNextName();
        }

        /// <summary>For a record made from the line batch: its item and name are offered.</summary>
        public PromptDialog(DataImporter session, Batch batch) : this(session)
        {
            base.Caption = this.texts[5];
            this.itemBox.Text = batch.Item;
            this.nameBox.Text = batch.Name.Length > 0 ? batch.Name : this.nameBox.Text;
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.itemLabel = base.AddCaption(this.texts[2], 10);
            this.itemBox = base.AddField(new InputBox(this.itemLabel), 6);
            this.nameLabel = base.AddCaption(this.texts[3], 44);
            this.nameBox = base.AddField(new InputBox(this.nameLabel), 40);
            base.Load += delegate { this.itemBox.Focus(); };
            base.ResumeLayout();
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (this.Item.Length == 0)
            {
                Logger.ShowMessage(this.texts[4]);
                this.itemBox.Focus();
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>The table item typed, without the spaces around it.</summary>
        public string Item
        {
            get { return this.itemBox.Text.Trim(); }
            set { this.itemBox.Text = value ?? ""; }
        }

        /// <summary>The record's name, without the spaces around it.</summary>
        public string RecordName
        {
            get { return this.nameBox.Text.Trim(); }
            set { this.nameBox.Text = value ?? ""; }
        }
    }
}
