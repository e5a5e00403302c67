/*
 * Builds three row templates for an advanced list control and places the list on a tab page. The
 * first is a 32-unit header row whose icon, text, signal-image and status cells are bound to data
 * columns 0 through 6. The second is a single full-width message row. The third is a footer of six
 * label cells in a three-by-two grid, which collapses to one line when the display is not
 * portrait. Every coordinate and size is multiplied by DisplayMetrics.Factor, so the whole layout
 * scales together. The templates are added in a fixed order, and the footer row selects its
 * template by that index.
 */
using System.Drawing;
using Resco.Controls.AdvancedList;
using Alignment = Resco.Controls.AdvancedList.Alignment;
using SelectionMode = Resco.Controls.AdvancedList.SelectionMode;
using System.Windows.Forms;
using GpsToolsNET;
using OpenNETCF;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using Resco.Controls.OutlookControls;
using Leadtools;
using OpenNETCF.Drawing;
using Leadtools.WinForms;
using Resco.Controls.AdvancedComboBox;
using System.Xml.Serialization;
using System.Net.Sockets;



namespace App
{
    internal sealed partial class AdvancedListScreen : ScreenBase
    {
		private void BuildListLayout()
		{
			// b is the client area of secondTabPage. Its width anchors the right-hand header
			// cells, and its full size becomes the list's bounds.
			Rectangle b = secondTabPage.ClientRectangle;

			#region Row0
			imageCellNinth = new ImageCell();
			ImageCell _0_icon = imageCellNinth;
			// The icon occupies the top-left 32x32 units, which matches the header row height set
			// below.
			_0_icon.Location = new Point(0 * DisplayMetrics.Factor, 0 * DisplayMetrics.Factor);
			_0_icon.Size = new Size(32 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			// row0ImageCell
			imageCellNinth.ImageList = imageListLarge;
            _0_icon.AutoResize = true;
			// ColumnIndex binds each header cell to one column of the row data. Across this row
			// they run 0 through 6 in the order the cells are created.
			_0_icon.CellSource.ColumnIndex = 0;
			// row0TextCell
			_0_icon.AutoTransparent = true;
			textCellSixteenth = new LabelCell();
			LabelCell _0_floc = textCellSixteenth;
			_0_floc.Alignment = Alignment.TopLeft;
			_0_floc.CellSource.ColumnIndex = 1;
			// Text cells start one icon width in (1*32). The y terms 0*16 and 1*16 stack two
			// 16-unit lines. With Factor 2, this cell sits at x=64, y=0 and the next one at x=64,
			// y=32.
			_0_floc.Location = new Point(1 * 32 * DisplayMetrics.Factor, 0 * 16 * DisplayMetrics.Factor);
			_0_floc.Size = new Size(36 * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
			_0_floc.TextFont = DisplayMetrics.TitleFont;
			textCellSeventeenth = new LabelCell();
			LabelCell _0_floc_sbc = textCellSeventeenth;
			_0_floc_sbc.Alignment = Alignment.TopLeft;
			_0_floc_sbc.CellSource.ColumnIndex = 2;
			_0_floc_sbc.Location = new Point(1 * 32 * DisplayMetrics.Factor, 1 * 16 * DisplayMetrics.Factor);
			_0_floc_sbc.Size = new Size(36 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			_0_floc_sbc.TextFont = DisplayMetrics.SmallFont;
			textCellEighteenth = new LabelCell();
			LabelCell _0_floc_ndc = textCellEighteenth;
			_0_floc_ndc.Alignment = Alignment.TopRight;
			_0_floc_ndc.CellSource.ColumnIndex = 3;
			// The right-aligned pair starts at 2*35 = 70 units and is 100 units wide. With Factor
			// 2, that is x=140 and width 200.
			_0_floc_ndc.Location = new Point(2 * 35 * DisplayMetrics.Factor, 0 * 16 * DisplayMetrics.Factor);
			_0_floc_ndc.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			_0_floc_ndc.TextFont = DisplayMetrics.SmallFont;
			textCellNineteenth = new LabelCell();
			LabelCell _0_floc_ned = textCellNineteenth;
			_0_floc_ned.Alignment = Alignment.TopRight;
			_0_floc_ned.CellSource.ColumnIndex = 4;
			_0_floc_ned.Location = new Point(2 * 35 * DisplayMetrics.Factor, 1 * 16 * DisplayMetrics.Factor);
			_0_floc_ned.Size = new Size(100 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			_0_floc_ned.TextFont = DisplayMetrics.SmallFont;
			// row0ImageCell2
			imageCellTenth = new ImageCell();
			ImageCell _0_signalIcon = imageCellTenth;
			// This cell is anchored to the right edge: it starts 66 units before the edge and is
			// 63 wide, leaving a 3-unit margin. With b.Width 480 and Factor 2, x = 480 - 132 = 348
			// and the cell ends at 474.
			_0_signalIcon.Location = new Point(b.Width - 66 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
			_0_signalIcon.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
			_0_signalIcon.ImageList = imageListSmall;
			_0_signalIcon.AutoResize = true;
			_0_signalIcon.CellSource.ColumnIndex = 5;

			textCellTwentieth = new LabelCell();
			LabelCell _0_statusText = textCellTwentieth;
			_0_statusText.Alignment = Alignment.TopLeft;
			_0_statusText.CellSource.ColumnIndex = 6;
			// The status text shares the signal icon's x and width and sits on the second 16-unit
			// line beneath it.
			_0_statusText.Location = new Point(b.Width - 66 * DisplayMetrics.Factor, 1 * 16 * DisplayMetrics.Factor);
			_0_statusText.Size = new Size(63 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			_0_statusText.TextFont = DisplayMetrics.SmallFont;
			_0_statusText.ForeColor = DateCellSet.StatusForeColor;
			labelValue = new DividerLine();
			DividerLine row0 = labelValue;
			row0.CellTemplates.Add(imageCellNinth);

			row0.CellTemplates.Add(textCellSixteenth);
			row0.CellTemplates.Add(textCellSeventeenth);

			row0.CellTemplates.Add(textCellEighteenth);
			row0.CellTemplates.Add(textCellNineteenth);

			row0.CellTemplates.Add(imageCellTenth);

			row0.CellTemplates.Add(textCellTwentieth);
			
			row0.GradientBackColor = DateCellSet.HeaderGradient;
            // A height of 32 fits both the 32-unit icon and two stacked 16-unit text lines.
            row0.Height = 32 * DisplayMetrics.Factor;
			#endregion Row0
			#region Row1
			textCellTwentyFirst = new LabelCell();
			LabelCell middlegpsstatus = textCellTwentyFirst;
            // The message cell spans the full width of b. No ColumnIndex is set here, unlike the
            // header cells.
            middlegpsstatus.Size = new Size(b.Width, 20 * DisplayMetrics.Factor);
			middlegpsstatus.Location = new Point(0, 0);

			middlegpsstatus.Alignment = Alignment.TopLeft;
			middlegpsstatus.TextFont = DisplayMetrics.StatusFont;
			labelPrefix = new DividerLine();
			DividerLine row1 = labelPrefix;
			row1.CellTemplates.Add(middlegpsstatus);
			// The row is 40 units tall while its only cell is 20, so the space below the text is
			// left empty.
			row1.Height = 40 * DisplayMetrics.Factor;
			row1.GradientBackColor = DateCellSet.HeaderGradient;
			row1.ForeColor = DateCellSet.MessageForeColor;
			#endregion Row1
			#region Row2
			textCellTwentySecond = new LabelCell();
			LabelCell ptdd = textCellTwentySecond;
			ptdd.Alignment = Alignment.TopRight;
			// The footer grid has three columns at x = 4, 80 and 160 and two lines at y = 2 and
			// 18, with each cell 80x16. The portrait row height of 34 is 18 + 16.
			ptdd.Location = new Point(4 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
			ptdd.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			ptdd.TextFont = DisplayMetrics.FooterFont;
			ptdd.ForeColor = DateCellSet.FooterForeColor;

			textCellTwentyThird = new LabelCell();
			LabelCell dlmmh_code = textCellTwentyThird;
			dlmmh_code.Alignment = Alignment.TopRight;
			dlmmh_code.Location = new Point(4 * DisplayMetrics.Factor, 18 * DisplayMetrics.Factor);
			dlmmh_code.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			dlmmh_code.TextFont = DisplayMetrics.FooterFont;
			dlmmh_code.ForeColor = DateCellSet.FooterForeColor;

			textCellTwentyFourth = new LabelCell();
			LabelCell dlysd_flag = textCellTwentyFourth;
			dlysd_flag.Alignment = Alignment.TopRight;
			dlysd_flag.Location = new Point(80 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
			dlysd_flag.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			dlysd_flag.TextFont = DisplayMetrics.FooterFont;
			dlysd_flag.ForeColor = DateCellSet.FooterForeColor;

			textCellTwentyFifth = new LabelCell();
			LabelCell ql_flag = textCellTwentyFifth;
			ql_flag.Alignment = Alignment.TopRight;
			ql_flag.Location = new Point(80 * DisplayMetrics.Factor, 18 * DisplayMetrics.Factor);
			ql_flag.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			ql_flag.TextFont = DisplayMetrics.FooterFont;
			ql_flag.ForeColor = DateCellSet.FooterForeColor;

			textCellTwentySixth = new LabelCell();
			LabelCell dz_code = textCellTwentySixth;
			dz_code.Alignment = Alignment.TopRight;
			dz_code.Location = new Point(160 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
			dz_code.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			dz_code.TextFont = DisplayMetrics.FooterFont;
			dz_code.ForeColor = DateCellSet.FooterForeColor;

			textCellTwentySeventh = new LabelCell();
			LabelCell uplx_desc = textCellTwentySeventh;
			uplx_desc.Alignment = Alignment.TopRight;
			uplx_desc.Location = new Point(160 * DisplayMetrics.Factor, 18 * DisplayMetrics.Factor);
			uplx_desc.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			uplx_desc.TextFont = DisplayMetrics.FooterFont;
			uplx_desc.ForeColor = DateCellSet.FooterForeColor;

			labelSuffix = new DividerLine();
			DividerLine row2 = labelSuffix;
			row2.CellTemplates.Add(ptdd);
			row2.CellTemplates.Add(dlmmh_code);
			row2.CellTemplates.Add(dlysd_flag);
			row2.CellTemplates.Add(ql_flag);
			row2.CellTemplates.Add(dz_code);
			row2.CellTemplates.Add(uplx_desc);
			DateCellSet.ApplyFooterStyle(row2);
			// Height is assigned after ApplyFooterStyle, so this value is the one in effect when
			// the non-portrait branch does not run.
			row2.Height = 34 * DisplayMetrics.Factor;

			// When not portrait, all six cells move onto the single line y=2, spaced 50 units
			// apart starting from ptdd at x=4. The row shrinks to 20 units, which is 2 + 16 + 2.
			if (!DisplayMetrics.IsPortrait)
			{
				dlmmh_code.Location = new Point(50 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				dlysd_flag.Location = new Point(100 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				ql_flag.Location = new Point(150 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				dz_code.Location = new Point(200 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				uplx_desc.Location = new Point(250 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				row2.Height = 20 * DisplayMetrics.Factor;
			}

			#endregion Row2
			#region AdvancedListPart2
			// theAdvancedList1
			itemViewTertiary = new DateCellSet();
			DateCellSet _listView = itemViewTertiary;
			// The list takes b's top and full size, but it is added to fourthTabPage below, not to
			// the page b was read from.
			_listView.Location = new Point(0, b.Top);
			_listView.Size = new Size(b.Width, b.Height);
			// The order of these Add calls fixes the template indices: row0 is 0, row1 is 1 and
			// row2 is 2.
			_listView.Templates.Add(row0);
			_listView.Templates.Add(row1);
			_listView.Templates.Add(row2);
			// With SelectionMode.None, rows cannot be selected.
			_listView.SelectionMode = SelectionMode.None;

			_listView.FooterRow = new HeaderRow();
			// TemplateIndex 2 refers to row2 through the order used above. Reordering the
			// Templates.Add calls would change which layout the footer uses.
			_listView.FooterRow.TemplateIndex = 2;
			_listView.ShowFooter = true;
			// The list becomes visible only once it is added to fourthTabPage's Controls. Until
			// then, the templates built here are not shown.
			fourthTabPage.Controls.Add(itemViewTertiary);

			fourthTabPage.Tag = 1;
			#endregion AdvancedListPart2
		}
	}
}
