using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The point dialog (NavigationForm.PointPicker): the name, code and coordinates (east, north
    /// and an optional height) of the point entry it is prepared with. OK writes them into the
    /// entry; an empty name, a name another point has (for a new point) and coordinates that are
    /// no number are refused. A new point's name is kept as the last point's.
    /// </summary>
    internal sealed class Picker : ScreenBase
    {
        private InputBox nameBox;
        private InputBox codeBox;
        private InputBox eastBox;
        private InputBox northBox;
        private InputBox heightBox;
        private readonly string[] texts;
        private DataImporter session;
        private EntryEventArgs entry;
        private bool isNew;

        public Picker()
        {
            // The dialog's own label table: caption, OK text, the five captions, the refusals of
            // an empty name, a name in use and a coordinate that is no number.
            this.texts = ResourceStrings.GetTexts(177);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.nameBox = this.NewRow(this.texts[2], 6, LabelKind.Normal);
            this.codeBox = this.NewRow(this.texts[3], 40, LabelKind.Normal);
            this.eastBox = this.NewRow(this.texts[4], 74, LabelKind.Numeric);
            this.northBox = this.NewRow(this.texts[5], 108, LabelKind.Numeric);
            this.heightBox = this.NewRow(this.texts[6], 142, LabelKind.Numeric);
            base.Load += delegate { this.nameBox.Focus(); };
            base.ResumeLayout();
        }

        private InputBox NewRow(string caption, int top, LabelKind kind)
        {
            InputBox box = base.AddField(new InputBox(base.AddCaption(caption, top + 4)), top);
            box.LabelMode = kind;
            return box;
        }

        /// <summary>
        /// Sets the dialog up for entry: a new point (isNew: its name must not be another
        /// point's), read only or to be edited, with its coordinates shown (showPosition) or not.
        /// A new point without a name is offered the name after the last point's.
        /// </summary>
        public void Prepare(DataImporter session, bool isNew, bool readOnly, bool showPosition, EntryEventArgs entry)
        {
            this.session = session;
            this.entry = entry;
            this.isNew = isNew;
            this.nameBox.Text = entry.Name.Length == 0 && isNew ? session.NextPointName() : entry.Name;
            this.codeBox.Text = entry.Code;
            this.eastBox.Text = Format(entry.Position.X);
            this.northBox.Text = Format(entry.Position.Y);
            this.heightBox.Text = entry.Position.Z.IsSet ? Format(entry.Position.Z.Value) : "";
            foreach (InputBox box in new InputBox[] { this.nameBox, this.codeBox, this.eastBox, this.northBox, this.heightBox })
            {
                box.ReadOnly = readOnly;
            }
            foreach (InputBox box in new InputBox[] { this.eastBox, this.northBox, this.heightBox })
            {
                box.Visible = showPosition;
            }
        }

        private static string Format(double value)
        {
            return value.ToString("0.000", System.Globalization.CultureInfo.CurrentCulture);
        }

        private void OnOk(object sender, EventArgs e)
        {
            string name = this.nameBox.Text.Trim();
            EntryEventArgs other;
            if (name.Length == 0)
            {
                this.Refuse(this.texts[7], this.nameBox);
                return;
            }
            if (this.isNew && this.session.Project.TryFindByName(name, true, true, out other) && other != this.entry)
            {
                this.Refuse(this.texts[8], this.nameBox);
                return;
            }
            bool failed;
            double east = DisplayMetrics.ParseDouble(this.eastBox.Text, out failed);
            if (failed)
            {
                this.Refuse(this.texts[9], this.eastBox);
                return;
            }
            double north = DisplayMetrics.ParseDouble(this.northBox.Text, out failed);
            if (failed)
            {
                this.Refuse(this.texts[9], this.northBox);
                return;
            }
            bool hasHeight = this.heightBox.Text.Trim().Length > 0;
            double height = hasHeight ? DisplayMetrics.ParseDouble(this.heightBox.Text, out failed) : 0d;
            if (hasHeight && failed)
            {
                this.Refuse(this.texts[9], this.heightBox);
                return;
            }
            this.entry.Name = name;
            this.entry.Code = this.codeBox.Text.Trim();
            this.entry.Position.X = east;
            this.entry.Position.Y = north;
            this.entry.Position.Z = new Measurement(height, hasHeight);
            this.entry.HasPosition = true;
            if (this.isNew)
            {
                // The next point is offered the name after this one, as the store-point dialog does.
                this.session.Items2.LastPoint.PointName = name;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void Refuse(string message, InputBox box)
        {
            Logger.ShowMessage(message);
            box.Focus();
        }
    }
}
