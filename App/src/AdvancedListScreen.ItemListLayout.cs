/*
 * Builds the row templates for the first tab's advanced list. It creates label, image and button
 * cells whose positions and sizes come from the tab page's client width, each scaled by
 * DisplayMetrics.Factor. It groups these cells into DividerLine templates and adds six of them to
 * a new DateCellSet that fills the page. labelSubtitle is the base: labelDetail, labelStatus,
 * labelCount and labelFooter are copies of it with extra cells added, while labelTitle and
 * labelHeader are built fresh. Each cell's CellSource.ColumnIndex picks which column of a row it
 * displays.
 */
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
    internal sealed partial class AdvancedListScreen : ScreenBase
  {
    /// <summary>
    /// Needs firstTabPage, imageListLarge, imageListSmall and screenContext.Current to be set
    /// before it runs. labelSubtitle is finished first because every later Copy call starts from
    /// it. The template fields assigned here are overwritten on each call.
    /// </summary>
    private void BuildItemListLayout()
    {
      // All horizontal positions below are derived from this width once, so they reflect the tab
      // page's size at the time this method runs.
      Rectangle clientrect = firstTabPage.ClientRectangle;

      {
        textCellFirst = new LabelCell();
        textCellFirst.Alignment = Alignment.MiddleCenter;
        textCellFirst.CellSource.ColumnIndex = 0;
        // The scaled 4-px offset keeps the title off the left edge; with Factor 2 the cell sits at
        // x 8 and is 52 px tall.
        textCellFirst.Location = new Point(4 * DisplayMetrics.Factor, 0);
        textCellFirst.Size = new Size(clientrect.Width / 2, 26 * DisplayMetrics.Factor);
        textCellFirst.TextFont = DisplayMetrics.TitleFont;
      }
      
      // Base row: a single title cell reading column 0 in the left half, a gradient background and
      // a 26-unit height that the copies inherit.
      labelSubtitle = new DividerLine();
      labelSubtitle.CellTemplates.Add(textCellFirst);
      labelSubtitle.GradientBackColor = DateCellSet.TitleBackGradientColor;
      labelSubtitle.Height = 26 * DisplayMetrics.Factor;

      {
        textCellThird = new LabelCell();
        textCellThird.Alignment = Alignment.MiddleCenter;
        textCellThird.CellSource.ColumnIndex = 1;
        // Starts 18 scaled units right of the middle, leaving room for the 16-unit image placed at
        // the middle. With width 240 and Factor 1 this gives x 138 and a width of 240 - 138 - 4 =
        // 98.
        textCellThird.Location = new Point((clientrect.Width / 2) + 18 * DisplayMetrics.Factor, 0);
        textCellThird.Size = new Size(clientrect.Width - textCellThird.Location.X - (4 * DisplayMetrics.Factor), 26 * DisplayMetrics.Factor);
        textCellThird.TextFont = DisplayMetrics.TitleFont;
        textCellThird.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellPrimary = new ImageCell();
        // The y offset of 5 centres the 16-unit image in the 26-unit row, since (26 - 16) / 2 = 5.
        imageCellPrimary.Location = new Point(clientrect.Width / 2, 5 * DisplayMetrics.Factor);
        imageCellPrimary.Size = new Size(16 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        imageCellPrimary.ImageList = imageListLarge;
        imageCellPrimary.AutoResize = true;
        imageCellPrimary.CellSource.ColumnIndex = 2;
        imageCellPrimary.AutoTransparent = true;

        // Detail rows keep the inherited title cell on the left and add a right-half text with a
        // large icon from column 2 beside it.
        labelDetail = labelSubtitle.Copy();
        labelDetail.CellTemplates.Add(textCellThird);
        labelDetail.CellTemplates.Add(imageCellPrimary);

      }
      
      {
        // Unlike textCellThird, this text starts exactly at the middle and is left-aligned,
        // because the status row has no icon in front of it.
        textCellFourth = new LabelCell();
        textCellFourth.Alignment = Alignment.MiddleLeft;
        textCellFourth.CellSource.ColumnIndex = 1;
        textCellFourth.Location = new Point(clientrect.Width / 2, 0);
        textCellFourth.Size = new Size(clientrect.Width - textCellFourth.Location.X - (4 * DisplayMetrics.Factor), 26 * DisplayMetrics.Factor);
        textCellFourth.TextFont = DisplayMetrics.TitleFont;
        textCellFourth.ForeColor = DateCellSet.TitleForeColor;
        
        labelStatus = labelSubtitle.Copy(); 
        labelStatus.CellTemplates.Add(textCellFourth);
      }

      {
        textCellFifth = new LabelCell();
        textCellFifth.Alignment = Alignment.MiddleLeft;
        textCellFifth.CellSource.ColumnIndex = 1;
        // Right-hand block: text from W - 137 to W - 71, then the image column from W - 69 to W -
        // 6. This leaves a 2-unit gap and a 6-unit right margin. With W 240 and Factor 1 the text
        // spans 103 to 169 and the images span 171 to 234.
        textCellFifth.Location = new Point(clientrect.Width - 137 * DisplayMetrics.Factor, 0);
        textCellFifth.Size = new Size(66 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
        textCellFifth.TextFont = DisplayMetrics.TitleFont;
        textCellFifth.ForeColor = DateCellSet.TitleForeColor;

        imageCellSecondary = new ImageCell();
        imageCellSecondary.Location = new Point(clientrect.Width - 69 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
        imageCellSecondary.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellSecondary.ImageList = imageListSmall;
        imageCellSecondary.AutoResize = true;
        imageCellSecondary.CellSource.ColumnIndex = 2;

        // Shares the image column with imageCellSecondary, starting at y 12 just below the 10-unit
        // image that starts at y 2, so the image and this text stack vertically.
        textCellSecond = new LabelCell();
        textCellSecond.Alignment = Alignment.TopLeft;
        textCellSecond.CellSource.ColumnIndex = 3;
        textCellSecond.Location = new Point(clientrect.Width - 69 * DisplayMetrics.Factor, 12 * DisplayMetrics.Factor);
        textCellSecond.Size = new Size(63 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellSecond.TextFont = DisplayMetrics.RowFont;
        textCellSecond.ForeColor = DateCellSet.TitleForeColor;
      }

      labelCount = labelSubtitle.Copy();
      int index1 = labelCount.CellTemplates.Add(imageCellSecondary);
      int index2 = labelCount.CellTemplates.Add(textCellSecond);
      int index3 = labelCount.CellTemplates.Add(textCellFifth);

      {
        textCellSixth = new LabelCell();
        textCellSixth.Alignment = Alignment.BottomLeft;
        textCellSixth.CellSource.ColumnIndex = 1;
        // Footer grid: a left column with images at x 2 (63 wide) and texts at x 67 (66 wide),
        // plus a right column mirroring it at W - 69 and W - 137. There are three rows, with texts
        // at y 0, 12 and 24 and images at y 2, 14 and 26. Column indices 1 to 12 alternate text
        // (odd) and image (even), one image per text.
        Point loc = new Point(67 * DisplayMetrics.Factor, 0);
        textCellSixth.Location = loc;
        textCellSixth.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellSixth.TextFont = DisplayMetrics.DetailFont;
        textCellSixth.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellThird = new ImageCell();
        Point loc3 = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
        imageCellThird.Location = loc3;
        imageCellThird.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellThird.ImageList = imageListSmall;
        imageCellThird.AutoResize = true;
        imageCellThird.CellSource.ColumnIndex = 2;
        
        textCellSeventh = new LabelCell();
        textCellSeventh.Alignment = Alignment.BottomLeft;
        textCellSeventh.CellSource.ColumnIndex = 3;
        Point loc1 = new Point(67 * DisplayMetrics.Factor, 12 * DisplayMetrics.Factor);
        textCellSeventh.Location = loc1;
        textCellSeventh.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellSeventh.TextFont = DisplayMetrics.DetailFont;
        textCellSeventh.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellFourth = new ImageCell();
        Point loc4 = new Point(2 * DisplayMetrics.Factor, 14 * DisplayMetrics.Factor);
        imageCellFourth.Location = loc4;
        imageCellFourth.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellFourth.ImageList = imageListSmall;
        imageCellFourth.AutoResize = true;
        imageCellFourth.CellSource.ColumnIndex = 4;
        
        textCellEighth = new LabelCell();
        textCellEighth.Alignment = Alignment.BottomLeft;
        textCellEighth.CellSource.ColumnIndex = 5;
        Point loc2 = new Point(67 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
        textCellEighth.Location = loc2;
        textCellEighth.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellEighth.TextFont = DisplayMetrics.DetailFont;
        textCellEighth.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellFifth = new ImageCell();
        Point loc5 = new Point(2 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
        imageCellFifth.Location = loc5;
        imageCellFifth.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellFifth.ImageList = imageListSmall;
        imageCellFifth.AutoResize = true;
        imageCellFifth.CellSource.ColumnIndex = 6;
        
        textCellNinth = new LabelCell();
        // The right-side footer texts are bottom-right aligned, so their text ends next to the
        // image column beside them.
        textCellNinth.Alignment = Alignment.BottomRight;
        textCellNinth.CellSource.ColumnIndex = 7;
        Point loc6 = new Point(clientrect.Width - 137 * DisplayMetrics.Factor, 0);
        textCellNinth.Location = loc6;
        textCellNinth.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellNinth.TextFont = DisplayMetrics.DetailFont;
        textCellNinth.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellSixth = new ImageCell();
        Point loc9 = new Point(clientrect.Width - 69 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
        imageCellSixth.Location = loc9;
        imageCellSixth.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellSixth.ImageList = imageListSmall;
        imageCellSixth.AutoResize = true;
        imageCellSixth.CellSource.ColumnIndex = 8;
        
        textCellTenth = new LabelCell();
        textCellTenth.Alignment = Alignment.BottomRight;
        textCellTenth.CellSource.ColumnIndex = 9;
        Point loc7 = new Point(clientrect.Width - 137 * DisplayMetrics.Factor, 12 * DisplayMetrics.Factor);
        textCellTenth.Location = loc7;
        textCellTenth.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellTenth.TextFont = DisplayMetrics.DetailFont;
        textCellTenth.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellSeventh = new ImageCell();
        Point loc10 = new Point(clientrect.Width - 69 * DisplayMetrics.Factor, 14 * DisplayMetrics.Factor);
        imageCellSeventh.Location = loc10;
        imageCellSeventh.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellSeventh.ImageList = imageListSmall;
        imageCellSeventh.AutoResize = true;
        imageCellSeventh.CellSource.ColumnIndex = 10;
        
        textCellEleventh = new LabelCell();
        textCellEleventh.Alignment = Alignment.BottomRight;
        textCellEleventh.CellSource.ColumnIndex = 11;
        Point loc8 = new Point(clientrect.Width - 137 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
        textCellEleventh.Location = loc8;
        textCellEleventh.Size = new Size(66 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
        textCellEleventh.TextFont = DisplayMetrics.DetailFont;
        textCellEleventh.ForeColor = DateCellSet.TitleForeColor;
        
        imageCellEighth = new ImageCell();
        Point loc11 = new Point(clientrect.Width - 69 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
        imageCellEighth.Location = loc11;
        imageCellEighth.Size = new Size(63 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
        imageCellEighth.ImageList = imageListSmall;
        imageCellEighth.AutoResize = true;
        imageCellEighth.CellSource.ColumnIndex = 12;
      }

      labelFooter = labelSubtitle.Copy();
      // The footer is taller than the base row (39 versus 26 units) to hold the three stacked
      // lines of cells.
      labelFooter.Height = 39 * DisplayMetrics.Factor;

      // Index 0 is the cell the copy carries over from labelSubtitle. It is resized to the footer
      // height and then hidden, so the footer shows only the twelve cells added below and column 0
      // is not displayed.
      labelFooter.CellTemplates[0].Size = new Size(clientrect.Width / 2, 39 * DisplayMetrics.Factor);
      
      labelFooter.CellTemplates[0].Visible = false;
      int index11 = labelFooter.CellTemplates.Add(textCellSixth);
      int index12 = labelFooter.CellTemplates.Add(imageCellThird);
      int index13 = labelFooter.CellTemplates.Add(textCellSeventh);
      int index14 = labelFooter.CellTemplates.Add(imageCellFourth);
      int index15 = labelFooter.CellTemplates.Add(textCellEighth);
      int index16 = labelFooter.CellTemplates.Add(imageCellFifth);
      int index17 = labelFooter.CellTemplates.Add(textCellNinth);
      int index18 = labelFooter.CellTemplates.Add(imageCellSixth);
      int index19 = labelFooter.CellTemplates.Add(textCellTenth);
      int index20 = labelFooter.CellTemplates.Add(imageCellSeventh);
      int index21 = labelFooter.CellTemplates.Add(textCellEleventh);
      int index22 = labelFooter.CellTemplates.Add(imageCellEighth);
      
      {
        // A 10-unit spacer row with a plain separator colour and no cells of its own, unlike the
        // gradient title rows.
        labelTitle = new DividerLine();
        labelTitle.Height = 10 * DisplayMetrics.Factor;
        labelTitle.BackColor = DateCellSet.SeparatorBackColor;
        
        {
          textCellTwelfth = new LabelCell();
          textCellTwelfth.Alignment = Alignment.MiddleCenter;
          textCellTwelfth.CellSource.ColumnIndex = 0;
          textCellTwelfth.Location = new Point(4 * DisplayMetrics.Factor, 0);
          textCellTwelfth.Size = new Size(clientrect.Width / 2, 32 * DisplayMetrics.Factor);
          textCellTwelfth.TextFont = DisplayMetrics.TitleFont;
          
          buttonCell = new ButtonCell();
          // Right-aligned with an 8-unit margin (W - 92 + 84 = W - 8). It is vertically centred in
          // the 32-unit header because (32 - 24) / 2 = 4.
          Point loc12 = new Point(clientrect.Width - 92 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
          buttonCell.Location = loc12;
          buttonCell.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
          buttonCell.CellSource.ColumnIndex = 1;
          // The resting image width follows the current language's caption length. The pressed
          // image below is the wide one in both cases.
          if (screenContext.Current.Language.HasLongCaptions)
              buttonCell.ImageDefault = ButtonImageResources.LanguageButton.GetWideImage();
          else
              buttonCell.ImageDefault = ButtonImageResources.LanguageButton.GetNarrowImage();
          buttonCell.ImagePressed = ButtonImageResources.LanguageButton.GetWideImage();

          // Built fresh rather than copied, so it is 32 units tall and holds only the title from
          // column 0 and the button from column 1.
          labelHeader = new DividerLine();
          labelHeader.CellTemplates.Add(textCellTwelfth);
          labelHeader.CellTemplates.Add(buttonCell);
          labelHeader.GradientBackColor = DateCellSet.TitleBackGradientColor;
          labelHeader.Height = 32 * DisplayMetrics.Factor;
          
          // The list fills the whole client rectangle of the tab page.
          itemViewPrimary = new DateCellSet();
          itemViewPrimary.Location = new Point(0, clientrect.Top);
          itemViewPrimary.Size = new Size(clientrect.Width, clientrect.Height);
          // On this new list these calls yield template indices 0 to 5 in this order: detail,
          // status, count, title, footer, header. Reordering them changes which index refers to
          // which template.
          int index25 = itemViewPrimary.Templates.Add(labelDetail);
          int index26 = itemViewPrimary.Templates.Add(labelStatus);
          int index27 = itemViewPrimary.Templates.Add(labelCount);
          int index28 = itemViewPrimary.Templates.Add(labelTitle);
          int index29 = itemViewPrimary.Templates.Add(labelFooter);
          int index30 = itemViewPrimary.Templates.Add(labelHeader);
          // Clicks on button cells, such as the header's language button, are routed to
          // itemViewPrimary_ButtonClick.
          itemViewPrimary.ButtonClick += new ButtonEventHandler(itemViewPrimary_ButtonClick);
          itemViewPrimary.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.SelectDeselect;
          
          firstTabPage.Controls.Add(itemViewPrimary);
          firstTabPage.Tag = 1;
        }
      }
      // Runs last, after the list has been added to firstTabPage.
      FinishLayout();
    }
  }
}
