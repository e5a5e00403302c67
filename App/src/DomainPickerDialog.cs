using System;
using System.Globalization;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
    /// <summary>
    /// The stationing picker EmailEntryDialog opens: the vertices of a branch (a named line of
    /// the current layer), numbered from 1, each with its station, the metres along the branch
    /// from its first vertex. The row of the point number given is scrolled to the top; a
    /// tapped row gives its number (PNum) and station in whole metres (MNum) and closes with OK.
    /// Without a branch the list is empty and the picker can only be cancelled.
    /// </summary>
    internal sealed class DomainPickerDialog : ScreenBase
    {
        private DateCellSet list;
        private DividerLine rowTemplate;
        private DividerLine alternateTemplate;
        private DividerLine selectedTemplate;
        private LabelCell numberCell;
        private LabelCell stationCell;
        private readonly ListRecord branch;
        private readonly string name;
        private readonly string pointNumber;
        private string pnum = "";
        private string mnum = "";

        public DomainPickerDialog(ListRecord branch, string name, string pointNumber)
        {
            this.branch = branch;
            this.name = name;
            this.pointNumber = pointNumber;
            InitializeComponent();
        }

        private int PointCount { get { return branch == null ? 0 : branch.Points.Count; } }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            base.ShowToolbar = false;
            base.Caption = name;
            System.Drawing.Rectangle b = this.ClientArea;
            numberCell = new LabelCell();
            numberCell.CellSource.ColumnIndex = 0;
            numberCell.Location = new System.Drawing.Point(4 * DisplayMetrics.Factor, 0);
            numberCell.Size = new System.Drawing.Size(60 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            numberCell.TextFont = DisplayMetrics.BoldFont;
            stationCell = new LabelCell();
            stationCell.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            stationCell.CellSource.ColumnIndex = 1;
            stationCell.Location = new System.Drawing.Point(64 * DisplayMetrics.Factor, 0);
            stationCell.Size = new System.Drawing.Size(-1, 24 * DisplayMetrics.Factor);
            stationCell.TextFont = DisplayMetrics.RegularFont;
            rowTemplate = new DividerLine();
            rowTemplate.CellTemplates.Add(numberCell);
            rowTemplate.CellTemplates.Add(stationCell);
            rowTemplate.GradientBackColor = DateCellSet.RowBackColor;
            rowTemplate.Height = 24 * DisplayMetrics.Factor;
            alternateTemplate = rowTemplate.CloneTemplate();
            alternateTemplate.GradientBackColor = DateCellSet.AlternateBackColor;
            selectedTemplate = rowTemplate.CloneTemplate();
            selectedTemplate.ForeColor = DateCellSet.SelectedForeColor;
            selectedTemplate.GradientBackColor = DateCellSet.SelectedBackColor;
            list = new DateCellSet();
            list.Location = new System.Drawing.Point(0, b.Top);
            list.Size = new System.Drawing.Size(b.Width, b.Height);
            list.Templates.Add(rowTemplate);
            list.Templates.Add(alternateTemplate);
            list.Templates.Add(selectedTemplate);
            list.RowAdding += new RowAddingEventHandler(this.OnRowAdding);
            list.ActiveRowChanged += new EventHandler(this.OnActiveRowChanged);
            this.Controls.Add(list);
            list.LoadDataManually();
            int start;
            if (int.TryParse(pointNumber, NumberStyles.None, CultureInfo.InvariantCulture, out start) && start >= 1 && start <= PointCount)
            {
                list.EnsureVisible(start - 1, true);
            }
            this.ResumeLayout();
        }

        private string StationText(int index)
        {
            return ((long)Math.Round(branch.StationOf(index))).ToString(CultureInfo.InvariantCulture);
        }

        private void OnRowAdding(object sender, RowAddingEventArgs e)
        {
            if (e.RowIndex < PointCount)
            {
                e.Row = new Row();
                e.Row.TemplateIndex = 0;
                e.Row.AlternateTemplateIndex = 1;
                e.Row.SelectedTemplateIndex = 2;
                e.Row.StringData = new string[] { (e.RowIndex + 1).ToString(CultureInfo.InvariantCulture), StationText(e.RowIndex) };
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void OnActiveRowChanged(object sender, EventArgs e)
        {
            if (list.SelectedRow != null)
            {
                int index = list.SelectedRow.Index;
                pnum = (index + 1).ToString(CultureInfo.InvariantCulture);
                mnum = StationText(index);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>The number of the point picked.</summary>
        public string PNum { get { return pnum; } }

        /// <summary>The station of the point picked, in whole metres.</summary>
        public string MNum { get { return mnum; } }
    }
}
