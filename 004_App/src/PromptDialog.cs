using System;
using System.Drawing;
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
        private Resco.Controls.CommonControls.TouchPanel touchPanel;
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
            base.Caption = this.texts[0];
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
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.Style = WindowStyle.Dialog;
            base.OkClick += new EventHandler(this.OnOk);
            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ContentBounds;
            this.touchPanel = base.CreateTouchPanel(bounds);
            base.RegisterTouchPanel(this.touchPanel);
            this.itemLabel = NewCaption(this.texts[2], 10);
            this.itemBox = NewBox(this.itemLabel, bounds, 6);
            this.nameLabel = NewCaption(this.texts[3], 44);
            this.nameBox = NewBox(this.nameLabel, bounds, 40);
            this.touchPanel.Controls.Add(this.itemLabel);
            this.touchPanel.Controls.Add(this.itemBox);
            this.touchPanel.Controls.Add(this.nameLabel);
            this.touchPanel.Controls.Add(this.nameBox);
            base.Controls.Add(this.touchPanel);
            base.Load += delegate { this.itemBox.Focus(); };
            base.ResumeLayout();
        }

        private static CaptionLabel NewCaption(string text, int top)
        {
            CaptionLabel label = new CaptionLabel(true);
            label.Location = new Point(6 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            label.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            label.Text = text;
            return label;
        }

        private static InputBox NewBox(CaptionLabel label, Rectangle bounds, int top)
        {
            InputBox box = new InputBox(label);
            box.Location = new Point(92 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            box.Size = new Size(bounds.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            return box;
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
