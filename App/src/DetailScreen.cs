/*
 * Builds a touch-scrollable menu list inside listPage and turns the activation of a row into
 * navigation or a tab switch. BuildLayout creates five cells, puts them into a normal and a
 * selected row template, attaches the list and its two handlers, and then calls AddRows to fill
 * it. Each row stores its 1-based on-screen number in StringData[2] and a fixed action id in Tag.
 * HandleKeyDown either scrolls the view or uses a digit key to activate a row, and
 * OnActiveRowChanged maps the Tag to an action. All sizes are unscaled units multiplied by
 * DisplayMetrics.Factor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Resco.Controls.AdvancedList;

namespace App
{
    sealed partial class DetailScreen : ScreenBase
    {
        #region AdvancedList definitions

        void BuildLayout()
        {
            // The list size and the arrow position are computed once from listPage's client area
            // as it is when this method runs.
            Rectangle ourWindowRectangle = listPage.ClientRectangle;
            // Base row height in unscaled units; every cell and template height multiplies it by
            // Factor, so 28 at factor 2 gives 56-pixel rows.
            int swRowHeight;
            if (DisplayMetrics.IsWindowsCE)
                swRowHeight = 32;
            else
                swRowHeight = 28;

            iconCell = new ImageCell();
            iconCell.Alignment = Alignment.Left;
            iconCell.AutoTransparent = true;
            iconCell.DesignName = "CellImage1";
            iconCell.Location = new Point(0, 0);
            iconCell.Size = new Size(26 * DisplayMetrics.Factor, swRowHeight * DisplayMetrics.Factor);
            if (DisplayMetrics.IsPocketPC)
                iconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            else
                iconCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();

            secondIconCell = new ImageCell();
            secondIconCell.Alignment = Alignment.Left;
            secondIconCell.AutoTransparent = true;
            secondIconCell.DesignName = "CellImage1";
            // Starts at x = 16 units, so it overlaps the 26-unit-wide first icon cell.
            secondIconCell.Location = new Point(16 * DisplayMetrics.Factor, 0);
            secondIconCell.Size = new Size(26 * DisplayMetrics.Factor, swRowHeight * DisplayMetrics.Factor);
            if (DisplayMetrics.IsPocketPC)
                secondIconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            else
                secondIconCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();

            titleCell = new LabelCell();
            titleCell.Alignment = Alignment.Left;
            titleCell.DesignName = "TextCell3";
            titleCell.ForeColor = System.Drawing.Color.White;
            titleCell.Location = new Point(16 * DisplayMetrics.Factor, 0);
            titleCell.SelectedBackColor = Color.Transparent;
            titleCell.SelectedForeColor = Color.White;
            // At factor 1 the title is 26 wide, otherwise 25 × Factor (50 at factor 2); its height
            // is two units less than the row.
            if (DisplayMetrics.Factor == 1)
                titleCell.Size = new Size(26, (swRowHeight - 2) * DisplayMetrics.Factor);
            else
                titleCell.Size = new Size(25 * DisplayMetrics.Factor, (swRowHeight - 2) * DisplayMetrics.Factor);
            titleCell.TextFont = DisplayMetrics.MenuRowFont;

            valueCell = new LabelCell();
            valueCell.Alignment = Alignment.RightBottom;
            valueCell.Location = new Point(40 * DisplayMetrics.Factor, 0);
            valueCell.Size = new Size(-1, swRowHeight * DisplayMetrics.Factor);
            valueCell.TextFont = DisplayMetrics.MenuInfoFont;

            arrowCell = new ImageCell();
            arrowCell.Alignment = Alignment.Left;
            arrowCell.AutoTransparent = true;
            // The arrow's image comes from constant data, so every row shows the same arrow
            // whatever its StringData holds.
            arrowCell.CellSource.ConstantData = "1";
            arrowCell.DesignName = "CellImage2";
            arrowCell.ImageIndex = 1;
            arrowCell.ImageListIndex = 1;
            arrowCell.Size = new System.Drawing.Size(16 * DisplayMetrics.Factor, swRowHeight * DisplayMetrics.Factor);
            arrowCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
            // Right-aligns the arrow: with a 240-pixel-wide window at factor 1, x = 240 − 16 =
            // 224.
            arrowCell.Location = new Point(ourWindowRectangle.Width - arrowCell.Size.Width, 0);

            primaryTemplate = new DividerLine();
            // The rows built in AddRows carry five StringData entries, one for each cell added
            // here.
            int iFirstImageTemplateIndex = primaryTemplate.CellTemplates.Add(iconCell);
            int iSecondImageTemplateIndex = primaryTemplate.CellTemplates.Add(secondIconCell);
            int iLabelTextTemplateIndex = primaryTemplate.CellTemplates.Add(titleCell);
            int iInformationTextTemplateIndex = primaryTemplate.CellTemplates.Add(valueCell);
            int iNextImageTemplateIndex = primaryTemplate.CellTemplates.Add(arrowCell);
            primaryTemplate.GradientBackColor = DateCellSet.RowGradient;
            primaryTemplate.Height = swRowHeight * DisplayMetrics.Factor;

            // Cloned only after the cells and height are set, so the selected template inherits
            // them and differs only in colours.
            selectedTemplate = primaryTemplate.CloneTemplate();
            selectedTemplate.ForeColor = DateCellSet.SelectedForeColor;
            selectedTemplate.GradientBackColor = DateCellSet.SelectedGradient;

            ListScrollBar sideBarListMenu = new ListScrollBar();

            rowList = new AdvancedList();
            rowList.BackColor = DateCellSet.ListBackColor;
            rowList.Location = new System.Drawing.Point(0, ourWindowRectangle.Top);
            rowList.Size = new Size(ourWindowRectangle.Width, ourWindowRectangle.Height);

            // Rows set TemplateIndex 0 and SelectedTemplateIndex 1, so the primary template must
            // be added before the selected one.
            int iDefaultTemplateIndex = rowList.Templates.Add(primaryTemplate);
            int iSelectedTemplateIndex = rowList.Templates.Add(selectedTemplate);

            rowList.TouchScrolling = true;
            rowList.ScrollBar = sideBarListMenu;
            rowList.ScrollbarOverlap = false; // makes display a little nicer
            rowList.ScrollbarWidth = 4 * DisplayMetrics.Factor;

            rowList.ActiveRowChanged += new System.EventHandler(OnActiveRowChanged);
            rowList.KeyDown +=new KeyEventHandler(HandleKeyDown);


            // The list is placed on the page before AddRows fills it.
            listPage.Controls.Add(rowList);
            AddRows();
        }

        /// <summary>
        /// Up and Down move the top row by one, clamped to the list bounds, while a digit key
        /// activates the row carrying that number.
        /// </summary>
        void HandleKeyDown(object sender, KeyEventArgs e)
        {
            int i;

            if (e.KeyCode == Keys.Up)
            {
                // At top row 0, Up stays at 0.
                i = rowList.TopRowIndex - 1;
                if (i < 0)
                    i = 0;
                int iNewViewablePosition = rowList.EnsureVisible(i, true);
            }
            else if (e.KeyCode == Keys.Down)
            {
                i = rowList.TopRowIndex + 1;
                // If the list has no rows, i ends up as −1.
                if (i >= rowList.DataRows.Count)
                    i = rowList.DataRows.Count - 1;
                int iNewViewablePosition = rowList.EnsureVisible(i, true);
            }
            else
            {
                int iKeyCode = (int)e.KeyCode;
                // On this model the key code is shifted down by Keys.D0 (48) before the range
                // check. A raw code of 97 therefore becomes 49, which passes as D1 and gives digit
                // 1.
                if (DisplayMetrics.Mode == DeviceModel.SmartphoneSymbolMC9190G)
                    iKeyCode = iKeyCode - (int)Keys.D0;

                if (iKeyCode >= (int)Keys.D0 && iKeyCode <= (int)Keys.D9)
                {
                    iKeyCode = iKeyCode - (int)Keys.D0;
                    // anticipating 10 rows maximum
                    string sGoal = iKeyCode.ToString();
                    bool bFoundKeyNumber = false;
                    // Only checks that some row shows the digit; the row picked below is found by
                    // position, not by this search.
                    for (int j = 0; j < rowList.DataRows.Count; j++)
                    {
                        if (rowList.DataRows[j].StringData[2] == sGoal)
                        {
                            bFoundKeyNumber = true;
                            break;
                        }
                    }
                    if (bFoundKeyNumber == true)
                    {
                        // Row n−1 is chosen because AddRows numbers rows 1, 2, 3… from row 0
                        // upward. Numbering starts at 1, so digit 0 is never found and index −1 is
                        // never used.
                        rowList.DataRows[iKeyCode - 1].Selected = true;
                        // DoEvents lets the selection paint before activation. Resetting
                        // ActiveRowIndex to −1 makes the next assignment a change even when that
                        // row was already active.
                        Application.DoEvents();
                        rowList.ActiveRowIndex = -1;
                        rowList.ActiveRowIndex = iKeyCode - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the menu rows in a fixed order, incrementing iMenuIndex before each row so the
        /// numbers shown stay consecutive from 1 even when a row is skipped.
        /// </summary>
        void AddRows()
        {
            string sNumber;
            string sLabel;
            if (DisplayMetrics.IsPocketPC)
            {
                // The image strings differ by platform and become StringData[0] and StringData[1]
                // of every row.
                sNumber = "ImageListImages01.Image(0)";
                sLabel = "ImageListImages01.Image(1)";
            }
            else
            {
                sNumber = "ImageListSmartPhoneImages01.Image(0)";
                sLabel = "ImageListSmartPhoneImages01.Image(-1)";
            }

            int iMenuIndex = 0;
            Row templateRow;
            // On these three device modes the first row (Tag 1) is left out, so the next row
            // becomes number 1 and digit keys still match row positions.
            if (DisplayMetrics.Mode != DeviceModel.SmartphoneSymbolMC9190G &&
                DisplayMetrics.Mode != DeviceModel.HandHeld907 &&
                DisplayMetrics.Mode != DeviceModel.HandHeld960)
            {
                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[17], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                // Tag is a fixed action id that does not depend on the row's position;
                // OnActiveRowChanged subtracts 1 from it to pick a case.
                templateRow.Tag = 1;
                int iTempIndex = rowList.DataRows.Add(templateRow);
            }

            // With an empty BootProgram the list holds at most the single Tag 1 row. Otherwise the
            // rows for Tags 2–6 use labels[18] through labels[22].
            if (itemSource.BootProgram.Length > 0)
            {
                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[18], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                templateRow.Tag = 2;
                int iTempIndex = rowList.DataRows.Add(templateRow);

                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[19], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                templateRow.Tag = 3;
                iTempIndex = rowList.DataRows.Add(templateRow);

                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[20], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                templateRow.Tag = 4;
                iTempIndex = rowList.DataRows.Add(templateRow);

                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[21], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                templateRow.Tag = 5;
                iTempIndex = rowList.DataRows.Add(templateRow);

                iMenuIndex++;
                templateRow = new Row();
                templateRow.StringData = new string[] { sLabel, sNumber, iMenuIndex.ToString(), labels[22], "1" };
                templateRow.TemplateIndex = 0;
                templateRow.SelectedTemplateIndex = 1;
                templateRow.Tag = 6;
                iTempIndex = rowList.DataRows.Add(templateRow);
            }

        }


        /// <summary>
        /// Runs the action for the newly active row and then clears the active row.
        /// </summary>
        void OnActiveRowChanged(System.Object sender, EventArgs e)
        {
            if (rowList.SelectedRow != null)
            {
                rowList.Refresh();
                // For example, Tag 5 gives case 4, which selects tab 5 when showAdvancedTab is
                // true and tab 4 otherwise; Tag 6 jumps to MaxTabIndex.
                int iMenu = (int)(rowList.SelectedRow.Tag) - 1;

                switch (iMenu)
                {
                    case 0:
                        NavigationForm.Current.Open();
                        break;
                    case 1:
                        tabControl.SelectedIndex = 1;
                        break;
                    case 2:
                        tabControl.SelectedIndex = 2;
                        break;
                    case 3:
                        tabControl.SelectedIndex = 3;
                        break;
                    case 4:
                        if (showAdvancedTab == true)
                            tabControl.SelectedIndex = 5;
                        else
                            tabControl.SelectedIndex = 4;
                        break;
                    case 5:
                        tabControl.SelectedIndex = MaxTabIndex;
                        break;
                }
                // Clearing the active row means tapping the same row again is a new change and
                // fires this handler once more.
                rowList.ActiveRowIndex = -1;

            }
        }
        #endregion
    }
}
