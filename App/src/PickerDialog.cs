using System;
using System.Collections;
using System.Drawing;
using Resco.Controls.AdvancedList;

namespace App
{
    /// <summary>
    /// The databook window of a HistoryTextBox: the values of the databook with its id (the one
    /// opened last for id 0), those containing the search text, newest first; a tap on one picks
    /// it (SelectedItem) and closes the window.
    /// </summary>
    internal sealed class PickerDialog : ScreenBase
    {
        // The window's label table: its caption.
        private const int LabelTable = 184;

        private static int lastId;
        private readonly HistoryList history;
        private readonly string[] labels;
        private readonly ArrayList shown = new ArrayList();
        private DateCellSet list;
        private string searchText;

        public PickerDialog(DataImporter owner, int historyId, bool maximized, string searchText)
        {
            if (historyId > 0)
            {
                lastId = historyId;
            }
            this.history = owner.GetHistoryList(historyId > 0 ? historyId : lastId);
            this.Maximized = maximized;
            this.searchText = searchText ?? "";
            this.labels = ResourceStrings.GetStrings(LabelTable);
            this.InitializeComponent();
        }

        /// <summary>The value picked, null while none is.</summary>
        public ConfigEntry SelectedItem { get; private set; }

        /// <summary>Whether the value came from the databook: one was picked from the list since
        /// the window was last listed.</summary>
        public bool ListSelected { get { return this.SelectedItem != null; } }

        /// <summary>Whether the window is shown over the whole screen.</summary>
        public bool Maximized { get; private set; }

        /// <summary>The text the values shown contain; setting it lists them again.</summary>
        public string SearchText
        {
            get { return this.searchText; }
            set
            {
                this.searchText = value ?? "";
                this.SelectedItem = null;
                this.FillList();
            }
        }

        /// <summary>Set when a value was added to the databook: it is listed again.</summary>
        public bool ListChanged
        {
            set
            {
                if (value)
                {
                    this.FillList();
                }
            }
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.labels[0];
            Rectangle b = this.ClientArea;
            LabelCell labelCell = new LabelCell();
            labelCell.CellSource.ColumnIndex = 0;
            labelCell.Location = new Point(4 * DisplayMetrics.Factor, 0);
            labelCell.Size = new Size(-1, 24 * DisplayMetrics.Factor);
            labelCell.TextFont = DisplayMetrics.NormalFont;
            DividerLine rowTemplate = new DividerLine();
            rowTemplate.CellTemplates.Add(labelCell);
            rowTemplate.Height = 24 * DisplayMetrics.Factor;
            rowTemplate.GradientBackColor = DateCellSet.RowBackColor;
            DividerLine selectedTemplate = rowTemplate.CloneTemplate();
            selectedTemplate.ForeColor = DateCellSet.SelectedForeColor;
            selectedTemplate.GradientBackColor = DateCellSet.SelectedBackColor;
            this.list = new DateCellSet();
            this.list.Location = new Point(0, b.Top);
            this.list.Size = new Size(b.Width, b.Height);
            this.list.Templates.Add(rowTemplate);
            this.list.Templates.Add(selectedTemplate);
            this.list.ActiveRowChanged += new EventHandler(this.OnActiveRowChanged);
            base.Controls.Add(this.list);
            this.FillList();
            base.ResumeLayout();
        }

        private void FillList()
        {
            this.shown.Clear();
            foreach (ConfigEntry entry in this.history.Items)
            {
                if (entry.Label.IndexOf(this.searchText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    this.shown.Add(entry);
                }
            }
            this.shown.Sort(new RecencyComparer());
            this.list.BeginUpdate();
            this.list.DataRows.Clear();
            foreach (ConfigEntry entry in this.shown)
            {
                Row row = new Row();
                row.StringData = new string[] { entry.Label };
                row.SelectedTemplateIndex = 1;
                this.list.DataRows.Add(row);
            }
            this.list.EndUpdate();
        }

        private void OnActiveRowChanged(object sender, EventArgs e)
        {
            int row = this.list.ActiveRowIndex;
            if (row >= 0 && row < this.shown.Count)
            {
                this.SelectedItem = (ConfigEntry)this.shown[row];
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
                base.Close();
            }
        }
    }
}
