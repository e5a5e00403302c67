/*
 * Builds the list on the second tab from one row template. Four cells show data columns 0 to 3,
 * placed by offsets scaled by DisplayMetrics.Factor. The row is cloned into three variants that
 * differ in height and colours. All four templates go into a DateCellSet that fills the tab below
 * a top strip.
 */
using System.Drawing;

namespace App
{
sealed partial class ListPage : ScreenBase
{
void BuildLayout()
{
    var b = SecondTab.ClientRectangle;
    SecondTab.BackColor = DefaultBackground;
    PrepareTabPage(b, SecondTab);

    ItemStyle = new LabelCell();
    ItemStyle.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
    ItemStyle.CellSource.ColumnIndex = 0;
    // Cells sit side by side at x = 4, 104 and 124 scaled units, so each Location must match the
    // previous cell's end if sizes change.
    ItemStyle.Location = new Point(4 * DisplayMetrics.Factor, 0);
    ItemStyle.Size = new Size(100 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
    ItemStyle.TextFont = DisplayMetrics.ListFont;

    ThumbnailCell = new Resco.Controls.AdvancedList.ImageCell();
    ThumbnailCell.Alignment = Resco.Controls.AdvancedList.Alignment.TopLeft;
    ThumbnailCell.CellSource.ColumnIndex = 1;
    ThumbnailCell.Location = new Point(104 * DisplayMetrics.Factor, 0);
    ThumbnailCell.Size = new Size(20 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
    // High-resolution displays get the larger icon list to match the scaled 20-unit cell.
    if (DisplayMetrics.IsHighResolution)
        ThumbnailCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
    else
        ThumbnailCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
    ThumbnailCell.AutoTransparent = true;

    SelectedStyle = new LabelCell();
    SelectedStyle.Alignment = Resco.Controls.AdvancedList.Alignment.TopRight;
    SelectedStyle.CellSource.ColumnIndex = 2;
    SelectedStyle.Location = new Point(124 * DisplayMetrics.Factor, 0);
    // Fills the rest of the row; with Factor 2 and a 480-wide tab, width is 480 - 248 = 232.
    SelectedStyle.Size = new Size(b.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
    SelectedStyle.TextFont = DisplayMetrics.ListFont;
    SelectedStyle.ForeColor = DateCellSet.SecondaryTextColor;

    HoverStyle = new LabelCell();
    HoverStyle.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
    HoverStyle.CellSource.ColumnIndex = 3;
    // Starts at the same x and width as SelectedStyle, so columns 2 and 3 share one area.
    HoverStyle.Location = new Point(124 * DisplayMetrics.Factor, 0);
    HoverStyle.Size = new Size(b.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
    HoverStyle.TextFont = DisplayMetrics.ListFont;
    HoverStyle.ForeColor = DateCellSet.SecondaryTextColor;

    FooterSummary = new DividerLine();
    var q = FooterSummary.CellTemplates.Add(ItemStyle);
    var s = FooterSummary.CellTemplates.Add(ThumbnailCell);
    var u = FooterSummary.CellTemplates.Add(SelectedStyle);
    var w = FooterSummary.CellTemplates.Add(HoverStyle);
    FooterSummary.GradientBackColor = DateCellSet.RowGradientColor;
    FooterSummary.Height = 26 * DisplayMetrics.Factor;

    // Clones are made only after FooterSummary has its cells, gradient and height, so every
    // variant starts from that full row.
    HeaderSummary = FooterSummary.CloneTemplate();
    HeaderSummary.Height = 10 * DisplayMetrics.Factor;
    HeaderSummary.ResetGradientBackColor();
    HeaderSummary.BackColor = DateCellSet.DividerBackColor;

    LeftSummary = FooterSummary.CloneTemplate();

    RightSummary = FooterSummary.CloneTemplate();
    RightSummary.ForeColor = DateCellSet.SummaryForeColor;
    RightSummary.GradientBackColor = DateCellSet.SummaryGradientColor;

    Renderer = new DateCellSet();
    Renderer.DataRows.Clear();
    // The list starts 32 scaled units below the tab top, and its height shrinks by the same amount
    // so it stays inside the tab.
    Renderer.Location = new Point(0, b.Top + 32 * DisplayMetrics.Factor);
    Renderer.Size = new Size(b.Width, b.Height - 32 * DisplayMetrics.Factor);

    var al = Renderer.Templates.Add(FooterSummary);
    var an = Renderer.Templates.Add(LeftSummary);
    var ap = Renderer.Templates.Add(RightSummary);
    var ar = Renderer.Templates.Add(HeaderSummary);

    SecondTab.Controls.Add(Renderer);
}
}
}
