using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Alignment = Resco.Controls.AdvancedList.Alignment;

namespace App
{
    /// <summary>
    /// The store-point dialog: the name and two texts of a point about to be stored, over the
    /// list of what is known of it (its coordinates, or the rows the measuring screen adds). A
    /// screen sets it up with the offered name, text and point (Prepare), shows it, reads it into
    /// the new entry (Fill), stores the entry and hands it back (Update): the next point set up
    /// in the same dialog is offered that entry's code. The measuring screen sets it up with the
    /// point's name, comment and remark instead (Initialize, with its own rows) and reads those
    /// back (ReadResult). An empty name is refused; a name already used is taken as typed, the
    /// screens make names unique only when they store without the dialog. The other names the
    /// screens use for these members are in Snapshot.OtherNames.cs.
    /// </summary>
    internal sealed partial class Snapshot : ScreenBase
    {
        // The dialog's label table: caption, OK text, the field captions, the refusal, the
        // position's caption.
        private const int LabelTable = 180;

        // Row templates of the list.
        private const int ValueTemplate = 0;
        private const int SeparatorTemplate = 1;
        private const int MarkedTemplate = 2;

        private readonly DataImporter context;
        private readonly string[] texts;
        private CaptionLabel nameLabel;
        private InputBox nameBox;
        private CaptionLabel firstLabel;
        private InputBox firstBox;
        private CaptionLabel secondLabel;
        private InputBox secondBox;
        private DateCellSet rowList;
        private Point2D position;
        private string lastCode = "";

        public Snapshot(DataImporter context)
        {
            this.context = context;
            this.texts = ResourceStrings.GetTexts(LabelTable);
            this.InitializeComponent();
        }

        /// <summary>The measuring screen's dialog; the rows it adds show what its position source
        /// and document state give, the dialog reads neither.</summary>
        public Snapshot(DataImporter context, DataSource document, ConnectionState state) : this(context)
        {
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            int f = DisplayMetrics.Factor;
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            base.Load += new EventHandler(this.Snapshot_Load);
            Rectangle bounds = base.ClientBounds;
            TouchPanel panel = base.CreateTouchPanel(new Rectangle(bounds.Left, bounds.Top, bounds.Width, 106 * f));
            base.Controls.Add(panel);
            this.nameLabel = new CaptionLabel(true);
            this.nameBox = this.AddField(panel, this.nameLabel, this.texts[2], 6);
            this.firstLabel = new CaptionLabel(true);
            this.firstBox = this.AddField(panel, this.firstLabel, this.texts[3], 40);
            this.secondLabel = new CaptionLabel(true);
            this.secondBox = this.AddField(panel, this.secondLabel, this.texts[4], 74);

            LabelCell captionCell = this.NewCell(0, 4, 70, Alignment.MiddleLeft);
            LabelCell axisCell = this.NewCell(1, 74, 24, Alignment.MiddleLeft);
            LabelCell textCell = this.NewCell(2, 98, -1, Alignment.MiddleLeft);
            LabelCell valueCell = this.NewCell(3, 98, bounds.Width / f - 102, Alignment.MiddleRight);
            DividerLine valueRow = new DividerLine();
            valueRow.CellTemplates.Add(captionCell);
            valueRow.CellTemplates.Add(axisCell);
            valueRow.CellTemplates.Add(textCell);
            valueRow.CellTemplates.Add(valueCell);
            valueRow.Height = 20 * f;
            valueRow.GradientBackColor = DateCellSet.RowGradient;
            DividerLine separatorRow = new DividerLine();
            separatorRow.Height = 4 * f;
            separatorRow.BackColor = DateCellSet.SeparatorColor;
            DividerLine markedRow = valueRow.Clone();
            markedRow.ForeColor = DateCellSet.ValueForeColor;
            markedRow.GradientBackColor = DateCellSet.SummaryGradientColor;

            this.rowList = new DateCellSet();
            this.rowList.Location = new Point(bounds.Left, panel.Bottom);
            this.rowList.Size = new Size(bounds.Width, bounds.Bottom - panel.Bottom);
            this.rowList.Templates.Add(valueRow);
            this.rowList.Templates.Add(separatorRow);
            this.rowList.Templates.Add(markedRow);
            this.rowList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.None;
            base.Controls.Add(this.rowList);
            base.ResumeLayout();
        }

        private InputBox AddField(TouchPanel panel, CaptionLabel label, string caption, int top)
        {
            int f = DisplayMetrics.Factor;
            label.Location = new Point(6 * f, (top + 4) * f);
            label.Size = new Size(86 * f, 16 * f);
            label.Text = caption;
            InputBox box = new InputBox(label);
            box.Location = new Point(92 * f, top * f);
            box.Size = new Size(panel.Width - 98 * f, 24 * f);
            panel.Controls.Add(label);
            panel.Controls.Add(box);
            return box;
        }

        private LabelCell NewCell(int column, int left, int width, Alignment alignment)
        {
            LabelCell cell = new LabelCell();
            cell.CellSource.ColumnIndex = column;
            cell.Location = new Point(left * DisplayMetrics.Factor, 0);
            cell.Size = new Size(width < 0 ? -1 : width * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
            cell.Alignment = alignment;
            cell.TextFont = column == 3 ? DisplayMetrics.BoldFont : DisplayMetrics.NormalFont;
            return cell;
        }

        /// <summary>
        /// Sets the dialog up for the point at position: the name and the text offered, the code
        /// of the entry stored last through this dialog, and the point's coordinates in the
        /// profile's axis order (the height only where the point has one).
        /// </summary>
        public void Prepare(string name, string description, Point2D position)
        {
            this.position = position;
            base.Caption = this.texts[0];
            this.SetFields(name, this.lastCode, description, this.texts[3], this.texts[4]);
            DocumentModel profile = this.context.Items2;
            this.ClearRows();
            if (profile.Translations.EastingFirst)
            {
                this.AddRow(this.texts[6], profile.Translations.EastingLabel, "", profile.FormatCoordinate(position.Easting));
                this.AddRow("", profile.Translations.NorthingLabel, "", profile.FormatCoordinate(position.Northing));
            }
            else
            {
                this.AddRow(this.texts[6], profile.Translations.NorthingLabel, "", profile.FormatCoordinate(position.Northing));
                this.AddRow("", profile.Translations.EastingLabel, "", profile.FormatCoordinate(position.Easting));
            }
            if (position.Elevation.IsSet)
            {
                this.AddRow("", profile.Translations.HeightLabel, "", profile.FormatHeight(position.Elevation.Value));
            }
            this.Complete();
        }

        /// <summary>Sets the dialog up with the measured point's name, comment and remark under
        /// the caption given; the screen then adds the rows (ClearRows ... Complete).</summary>
        public void Initialize(string name, string comment, string remark, string caption)
        {
            base.Caption = caption;
            this.SetFields(name, comment, remark, this.texts[7], this.texts[8]);
        }

        private void SetFields(string name, string first, string second, string firstCaption, string secondCaption)
        {
            this.nameBox.Text = name ?? "";
            this.firstBox.Text = first ?? "";
            this.secondBox.Text = second ?? "";
            this.firstLabel.Text = firstCaption;
            this.secondLabel.Text = secondCaption;
        }

        /// <summary>Empties the list and holds its drawing until Complete.</summary>
        public void ClearRows()
        {
            this.rowList.BeginUpdate();
            this.rowList.DataRows.Clear();
        }

        /// <summary>A row: its caption, the axis or field label, a text and a formatted value.</summary>
        public void AddRow(string caption, string label, string text, string value)
        {
            this.AddListRow(ValueTemplate, new string[] { caption, label, text, value });
        }

        public void AddSeparator()
        {
            this.AddListRow(SeparatorTemplate, new string[0]);
        }

        private void AddListRow(int template, string[] data)
        {
            Row row = new Row();
            row.StringData = data;
            row.TemplateIndex = template;
            this.rowList.DataRows.Add(row);
        }

        /// <summary>The index of the row added last (-1 while there is none).</summary>
        public int LastRow { get { return this.rowList.DataRows.Count - 1; } }

        /// <summary>Shows the row as the one of a height, which it keeps.</summary>
        public void MarkHeight(double height, int row)
        {
            this.rowList.DataRows[row].TemplateIndex = MarkedTemplate;
            this.rowList.DataRows[row].Tag = height;
        }

        /// <summary>Ends the rows: the list is drawn again.</summary>
        public void Complete()
        {
            this.rowList.EndUpdate();
        }

        /// <summary>The name (trimmed) and the code and description as typed into the entry, with
        /// the point the dialog was set up for as its position.</summary>
        public void Fill(ref EntryEventArgs entry)
        {
            entry.Name = this.nameBox.Text.Trim();
            entry.Code = this.firstBox.Text.Trim();
            entry.Description = this.secondBox.Text.Trim();
            entry.Position = this.position;
        }

        /// <summary>The name (trimmed), comment and remark into the measured point.</summary>
        public void ReadResult(ref EntryEventArgs entry)
        {
            entry.Name = this.nameBox.Text.Trim();
            entry.Comment = this.firstBox.Text.Trim();
            entry.Remark = this.secondBox.Text.Trim();
        }

        /// <summary>The entry as stored: the next point set up here is offered its code, and the
        /// store dialogs the name after its name.</summary>
        public void Update(EntryEventArgs entry)
        {
            this.lastCode = entry.Code;
            this.context.Items2.LastPoint.PointName = entry.Name;
        }

        private void Snapshot_Load(object sender, EventArgs e)
        {
            this.nameBox.Focus();
        }

        private void OnOk(object sender, EventArgs e)
        {
            this.CloseIfNamed(this.nameBox, this.texts[5]);
        }

        /// <summary>
        /// The hub's store-point job: the dialog for a point at the receiver's last position,
        /// named after the point stored last.
        /// </summary>
        internal static Snapshot StorePointJob(NavigationForm hub)
        {
            BoundsInfo accuracy;
            bool placed;
            Point2D mapPosition;
            bool known = hub.PositionSource.TryGetLastPosition(out accuracy, out placed, out mapPosition);
            return ForPoint(hub.Importer, known && placed, mapPosition);
        }

        /// <summary>
        /// The dialog set up for a new point; its OK stores the point as the point screens do: a
        /// new entry (position only where hasPosition) written to the open drawing and put first
        /// in the project's entries, and its name kept as the last point's.
        /// </summary>
        internal static Snapshot ForPoint(DataImporter context, bool hasPosition, Point2D position)
        {
            Snapshot dialog = new Snapshot(context);
            dialog.Prepare(context.NextPointName(), "", position);
            if (!hasPosition)
            {
                dialog.ClearRows();
                dialog.Complete();
            }
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                EntryEventArgs entry = new EntryEventArgs();
                dialog.Fill(ref entry);
                entry.HasPosition = hasPosition;
                entry.Filter = FilterKind.Point;
                entry.Style = DisplayMetrics.DefaultStyle;
                if (context.Storage != null)
                {
                    entry.Store(context.Storage);
                }
                context.Project.Entries.Insert(0, entry);
                dialog.Update(entry);
            };
            return dialog;
        }
    }
}
