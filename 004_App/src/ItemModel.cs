using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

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
            int f = DisplayMetrics.Factor;
            base.Caption = this.texts[0];
            base.Subtitle = this.item != null ? this.item.Name : this.context.GetTitle();
            base.Style = WindowStyle.Dialog;
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.OkClick += new EventHandler(this.OnOk);
            base.Load += new EventHandler(this.ItemModel_Load);
            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ClientBounds;
            TouchPanel panel = base.CreateTouchPanel(bounds);
            base.Controls.Add(panel);
            this.nameLabel = new CaptionLabel(true);
            this.nameLabel.Location = new Point(6 * f, 10 * f);
            this.nameLabel.Size = new Size(86 * f, 16 * f);
            this.nameLabel.Text = this.texts[2];
            this.nameBox = new InputBox(this.nameLabel);
            this.nameBox.Location = new Point(92 * f, 6 * f);
            this.nameBox.Size = new Size(bounds.Width - 98 * f, 24 * f);
            if (this.item != null)
            {
                this.nameBox.Text = this.item.Name;
            }
            panel.Controls.Add(this.nameLabel);
            panel.Controls.Add(this.nameBox);
            base.ResumeLayout();
        }

        private void ItemModel_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (this.nameBox.Text.Trim().Length == 0)
            {
                Logger.ShowMessage(this.texts[3]);
                this.nameBox.Focus();
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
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
