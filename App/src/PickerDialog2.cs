using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The route picker of the points screen: the drawing's alignments to follow, or the name of
    /// a new route typed below them. OK gives the alignment picked (SelectedRoute), or with a
    /// name typed a new route of that name (NewRouteName, SelectedRoute its new alignment); with
    /// neither it is refused. Cancel gives no route. Routes are not deleted here (RoutesDeleted).
    /// </summary>
    internal sealed class PickerDialog2 : ScreenBase
    {
        private readonly DataImporter context;
        private readonly string[] texts;
        private ListBox routeList;
        private InputBox nameBox;

        public PickerDialog2(DataImporter context)
        {
            this.context = context;
            // The dialog's label table: caption, OK text, the new route's caption, the refusal of
            // no route.
            this.texts = ResourceStrings.GetTexts(178);
            this.NewRouteName = "";
            this.InitializeComponent();
        }

        public PendingAction SelectedRoute { get; private set; }
        public string NewRouteName { get; private set; }
        public bool RoutesDeleted { get; private set; }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            Rectangle bounds = base.ContentBounds;
            int f = DisplayMetrics.Factor;
            this.routeList = new ListBox();
            this.routeList.Font = DisplayMetrics.ButtonFont;
            this.routeList.Location = new Point(bounds.Left + 4 * f, bounds.Top + 4 * f);
            this.routeList.Size = new Size(bounds.Width - 8 * f, bounds.Height - 44 * f);
            for (int i = 0; i < this.context.Quest.Count; i++)
            {
                this.routeList.Items.Add(((PendingAction)this.context.Quest.GetItem(i)).Name);
            }
            CaptionLabel caption = new CaptionLabel(true);
            caption.Location = new Point(bounds.Left + 4 * f, bounds.Bottom - 34 * f);
            caption.Size = new Size(60 * f, 24 * f);
            caption.Text = this.texts[2];
            this.nameBox = new InputBox(caption);
            this.nameBox.Location = new Point(bounds.Left + 66 * f, bounds.Bottom - 36 * f);
            this.nameBox.Size = new Size(bounds.Width - 70 * f, 24 * f);
            base.Controls.Add(this.routeList);
            base.Controls.Add(caption);
            base.Controls.Add(this.nameBox);
            base.ResumeLayout();
        }

        private void OnOk(object sender, EventArgs e)
        {
            string name = this.nameBox.Text.Trim();
            if (name.Length > 0)
            {
                this.NewRouteName = name;
                this.SelectedRoute = new PendingAction(this.context, name);
            }
            else if (this.routeList.SelectedIndex >= 0)
            {
                this.SelectedRoute = (PendingAction)this.context.Quest.GetItem(this.routeList.SelectedIndex);
            }
            else
            {
                Logger.ShowMessage(this.texts[3]);
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }
    }
}
