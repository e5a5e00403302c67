/*
 * Shows the importer's filtered items as a full-screen list, each row with a bold name over a
 * description, and closes with OK as soon as a row is selected. Rows are built on demand in
 * OnRowAdding, and SelectedIndex then gives the chosen row.
 */
namespace App {
internal sealed class ListPickerDialog : ScreenBase {
private DateCellSet list;
private DividerLine rowTemplate;
private LabelCell titleCell;
private LabelCell detailCell;
private DividerLine alternateTemplate;
private DividerLine selectedTemplate;
private DataImporter importer;
/// <summary>
/// Stays -1 unless a row was selected before closing.
/// </summary>
private int selectedIndex;
private string[] labels;
public ListPickerDialog(DataImporter b, string c) {
  importer = b;
  selectedIndex = -1;
  labels = ResourceStrings.GetStrings(5);
  InitializeComponent();
}

private void InitializeComponent() {
  this.SuspendLayout();
  base.ShowToolbar = false;
  base.Caption = labels[1];
  System.Drawing.Rectangle b = this.ClientArea;
  titleCell = new LabelCell();
  titleCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
  titleCell.CellSource.ColumnIndex = 0;
  titleCell.Location = new System.Drawing.Point(4 * DisplayMetrics.Factor, 0);
  titleCell.Size = new System.Drawing.Size(-1, 18 * DisplayMetrics.Factor);
  titleCell.TextFont = DisplayMetrics.BoldFont;
  detailCell = new LabelCell();
  detailCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
  detailCell.CellSource.ColumnIndex = 1;
  detailCell.Location = new System.Drawing.Point(4 * DisplayMetrics.Factor, 18 * DisplayMetrics.Factor);
  detailCell.Size = new System.Drawing.Size(-1, 18 * DisplayMetrics.Factor);
  detailCell.TextFont = DisplayMetrics.RegularFont;
  rowTemplate = new DividerLine();
  int g = rowTemplate.CellTemplates.Add(titleCell);
  int i = rowTemplate.CellTemplates.Add(detailCell);
  rowTemplate.GradientBackColor = DateCellSet.RowBackColor;
  rowTemplate.Height = 36 * DisplayMetrics.Factor;
  alternateTemplate = rowTemplate.CloneTemplate();
  alternateTemplate.GradientBackColor = DateCellSet.AlternateBackColor;
  selectedTemplate = rowTemplate.CloneTemplate();
  selectedTemplate.ForeColor = DateCellSet.SelectedForeColor;
  selectedTemplate.GradientBackColor = DateCellSet.SelectedBackColor;
  list = new DateCellSet();
  list.Location = new System.Drawing.Point(0, b.Top);
  list.Size = new System.Drawing.Size(b.Width, b.Height);
  int u = list.Templates.Add(rowTemplate);
  int w = list.Templates.Add(alternateTemplate);
  int y = list.Templates.Add(selectedTemplate);
  list.DelayLoad = true;
  list.RowAdding += new Resco.Controls.AdvancedList.RowAddingEventHandler(this.OnRowAdding);
  list.ActiveRowChanged += new System.EventHandler(this.OnActiveRowChanged);
  this.Controls.Add(list);
  list.ExpectedRows = importer.Filter.Count;
  list.LoadDataManually();
  this.ResumeLayout();
}

private void OnActiveRowChanged(object b, System.EventArgs c) {
  // Selection changes raised during loading do not close the dialog.
  if (list.IsLoading) {
    return;
  }
  if (list.SelectedRow != null) {
    selectedIndex = list.SelectedRow.Index;
    this.DialogResult = System.Windows.Forms.DialogResult.OK;
    this.Close();
  }
}

private void OnRowAdding(object b, Resco.Controls.AdvancedList.RowAddingEventArgs c) {
  if (c.RowIndex < importer.Filter.Count) {
    c.Row = new Resco.Controls.AdvancedList.Row();
    // These indices follow the order the templates were added: 0 normal, 1 alternate, 2 selected.
    c.Row.AlternateTemplateIndex = 1;
    c.Row.SelectedTemplateIndex = 2;
    c.Row.TemplateIndex = 0;
    RowItem d = (RowItem)importer.Filter.GetItem(c.RowIndex);
    c.Row.StringData = new string[] { d.Name,d.Description };
  } else {
    // Cancelling stops loading once the row index reaches the filter count.
    c.Cancel = true;
  }
}

public int SelectedIndex {
  get {
    return selectedIndex;
  }
}
}
}
