using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The new-item dialog of the list screens' menus: the name of the item to make. item may be
    /// null, which means a new item; CreateItem then makes one (a traverse, for the project's
    /// items), CreateRecord a point record for the project's records. The screen stamps it with
    /// its user and puts it first in the list. An empty name is refused.
    /// </summary>
    internal sealed class ItemModel : ScreenBase
    {
        // The dialog's label table: caption, OK text, the name's caption, the refusal.
        private const int LabelTable = 181;

        private readonly DataImporter context;
        private readonly string[] texts;
        private ProjectItem item;
        private CaptionLabel nameLabel;
        private InputBox nameBox;

        public ItemModel(DataImporter context, ProjectItem item)
        {
            this.context = context;
            this.item = item;
            this.texts = ResourceStrings.GetTexts(LabelTable);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            base.Subtitle = this.item != null ? this.item.Name : this.context.GetTitle();
            base.Load += new EventHandler(this.ItemModel_Load);
            this.nameLabel = base.AddCaption(this.texts[2], 10);
            this.nameBox = base.AddField(new InputBox(this.nameLabel), 6);
            if (this.item != null)
            {
                this.nameBox.Text = this.item.Name;
            }
            base.ResumeLayout();
        }

        private void ItemModel_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            this.CloseIfNamed(this.nameBox, this.texts[3]);
        }

        /// <summary>After OK: the item given, or a new one, with the name typed (trimmed).</summary>
        public ProjectItem CreateItem()
        {
            if (this.item == null)
            {
                this.item = new ProjectItem();
            }
            this.item.Name = this.nameBox.Text.Trim();
            return this.item;
        }

        /// <summary>After OK: a new point record with the name typed (trimmed).</summary>
        public FolderNode CreateRecord()
        {
            FolderNode record = new FolderNode();
            record.Name = this.nameBox.Text.Trim();
            return record;
        }

        /// <summary>
        /// The hub's new-item job: the dialog for a new item; its OK makes the item as the list
        /// screens do, by the program's user and first in the project's items, which the drawing
        /// keeps.
        /// </summary>
        internal static ItemModel NewItemJob(NavigationForm hub)
        {
            DataImporter context = hub.Importer;
            ItemModel dialog = new ItemModel(context, null);
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult == DialogResult.OK)
                {
                    ProjectItem newItem = dialog.CreateItem();
                    newItem.SetOwner(context.Owner);
                    context.Project.Items.Insert(0, newItem);
                }
            };
            return dialog;
        }
    }
}
