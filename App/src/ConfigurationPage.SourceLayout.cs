/*
 * Switches which input fields a configuration screen shows according to the selected mode, and
 * builds the list that shows four-column rows under a summary header with a footer of two buttons.
 * UpdateVisibility maps the combo box index to field visibility, while the change handlers refresh
 * the toggle label and ask host to redraw. BuildLayout2 creates label cells, clones the main row
 * template into styled variants, and registers six templates in a fixed order that the header and
 * footer refer to by index. All positions scale by DisplayMetrics.Factor, and portrait mode
 * narrows the columns and buttons to half the page width.
 */
using System;
using System.Drawing;
using Resco.Controls.AdvancedList;

namespace App
{
    sealed partial class ConfigurationPage : ScreenBase
    {
        #region helps
        /// <summary>
        /// Index 0 shows the path field, 1 and 2 show the url field plus the toggle, and 3 shows
        /// the detail field plus the toggle with its own title. Any other index, such as -1 with
        /// nothing selected, hides every field.
        /// </summary>
        private void UpdateVisibility()
        {
            if (comboBox.SelectedIndex == 3)
                titleLabel.Text = texts[45];
            else
                titleLabel.Text = texts[46];
            detailLabel.Visible = comboBox.SelectedIndex == 3;
            detailBox.Visible = comboBox.SelectedIndex == 3;
            pathLabel.Visible = comboBox.SelectedIndex == 0;
            pathBox.Visible = comboBox.SelectedIndex == 0;
            urlLabel.Visible = comboBox.SelectedIndex == 2 || comboBox.SelectedIndex == 1;
            urlBox.Visible = comboBox.SelectedIndex == 2 || comboBox.SelectedIndex == 1;
            toggleLabel.Visible = comboBox.SelectedIndex == 2 || comboBox.SelectedIndex == 1 || comboBox.SelectedIndex == 3;
            extraLabel.Visible = comboBox.SelectedIndex == 2 || comboBox.SelectedIndex == 1 || comboBox.SelectedIndex == 3;
            toggleSource.Visible = comboBox.SelectedIndex == 2 || comboBox.SelectedIndex == 1 || comboBox.SelectedIndex == 3;
        }
        /// <summary>
        /// Only asks host to redraw and does not call UpdateVisibility itself.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            host.Redraw();
        }
        private void OnUrlChanged(object sender, EventArgs e)
        {
            host.Redraw();
        }
        private void OnDetailChanged(object sender, EventArgs e)
        {
            host.Redraw();
        }
        private void OnToggleChanged(object sender, EventArgs e)
        {
            // The cast throws if toggleSource does not implement ICheckable. The label is set
            // before the redraw so the redraw shows the new text.
            if (((ICheckable)toggleSource).IsChecked)
                toggleLabel.Text = texts[47];
            else
                toggleLabel.Text = texts[48];
            host.Redraw();
        }
        private void BuildLayout2()
        {
            // The page's client width sizes the value and status columns and places the buttons.
            Rectangle lineRect = tabPage.ClientRectangle;
            int topPos = lineRect.Top;
            tabPage.BackColor = ScreenBase.DefaultBackground;
            nameCell = new LabelCell();
            nameCell.Alignment = Alignment.MiddleLeft;
            nameCell.CellSource.ColumnIndex = 0;
            // In landscape, name sits at x=4, code at 104 with width 20, and value and status both
            // start at 124 and overlap, told apart by left versus right alignment. With Factor 2
            // and width 480, value starts at 248 and is 232 wide.
            nameCell.Location = new Point(4 * DisplayMetrics.Factor, 0);
            nameCell.Size = new Size(100 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            nameCell.TextFont = DisplayMetrics.RegularFont;
            codeCell = new LabelCell();
            codeCell.Alignment = Alignment.MiddleCenter;
            codeCell.CellSource.ColumnIndex = 1;
            codeCell.Location = new Point(104 * DisplayMetrics.Factor, 0);
            codeCell.Size = new Size(20 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            codeCell.TextFont = DisplayMetrics.RegularFont;
            codeCell.ForeColor = DateCellSet.ValueForeColor;
            valueCell = new LabelCell();
            valueCell.Alignment = Alignment.MiddleLeft;
            valueCell.CellSource.ColumnIndex = 2;
            valueCell.Location = new Point(124 * DisplayMetrics.Factor, 0);
            valueCell.Size = new Size(lineRect.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            valueCell.TextFont = DisplayMetrics.RegularFont;
            valueCell.ForeColor = DateCellSet.ValueForeColor;
            statusCell = new LabelCell();
            statusCell.Alignment = Alignment.MiddleRight;
            statusCell.CellSource.ColumnIndex = 3;
            statusCell.Location = new Point(124 * DisplayMetrics.Factor, 0);
            statusCell.Size = new Size(lineRect.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            statusCell.TextFont = DisplayMetrics.RegularFont;
            statusCell.ForeColor = DateCellSet.ValueForeColor;
            // In portrait, code moves to x=4 over the name column, and value and status share half
            // the width. With Factor 1 and width 240, both start at 24 and are 96 wide.
            if (!DisplayMetrics.IsLandscape)
            {
                codeCell.Location = new Point(4 * DisplayMetrics.Factor, 0);
                valueCell.Location = new Point(24 * DisplayMetrics.Factor, 0);
                valueCell.Size = new Size(lineRect.Width / 2 - 24 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
                statusCell.Location = new Point(24 * DisplayMetrics.Factor, 0);
                statusCell.Size = new Size(lineRect.Width / 2 - 24 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            }
            mainTemplate = new ListRowTemplate();
            int headeri0 = mainTemplate.CellTemplates.Add(nameCell);
            int headeri1 = mainTemplate.CellTemplates.Add(codeCell);
            int headeri2 = mainTemplate.CellTemplates.Add(valueCell);
            int headeri3 = mainTemplate.CellTemplates.Add(statusCell);
            mainTemplate.GradientBackColor = DateCellSet.HeaderGradient;
            mainTemplate.Height = 26 * DisplayMetrics.Factor;
            // The variants start from mainTemplate's cells and height. The spacer drops the
            // gradient for a plain background and is only 10 units high.
            spacerTemplate = mainTemplate.CloneTemplate();
            spacerTemplate.Height = 10 * DisplayMetrics.Factor;
            spacerTemplate.ResetGradientBackColor();
            spacerTemplate.BackColor = DateCellSet.SpacerBackColor;
            gradientTemplate = mainTemplate.CloneTemplate();
            gradientTemplate.GradientBackColor = DateCellSet.AlternateGradient;
            accentTemplate = mainTemplate.CloneTemplate();
            accentTemplate.ForeColor = DateCellSet.AccentForeColor;
            accentTemplate.GradientBackColor = DateCellSet.AccentGradient;
            summaryCell = new LabelCell();
            summaryCell.Alignment = Alignment.MiddleCenter;
            summaryCell.Location = new Point(0 * DisplayMetrics.Factor, 0);
            summaryCell.Size = new Size(-1, 20 * DisplayMetrics.Factor);
            summaryCell.TextFont = DisplayMetrics.HeaderFont;
            summaryCell.ForeColor = Color.White;
            saveButton = new ButtonCell();
            saveButton.Name = Strings.Get(6515);
            saveButton.Text = texts[49];
            DateCellSet.StyleButtonCell(saveButton);
            // Two buttons with three equal gaps: gap = (width - 2 * buttonWidth) / 3, and cancel
            // starts at 2 * gap + buttonWidth. With width 240 and button width 60, the gap is 40
            // and cancel starts at 140. StyleButtonCell must run first because this reads the
            // styled size.
            saveButton.Location = new Point((lineRect.Width - 2 * saveButton.Size.Width) / 3, 4 * DisplayMetrics.Factor);
            cancelButton = new ButtonCell();
            cancelButton.Name = Strings.Get(6555);
            cancelButton.Text = texts[50];
            DateCellSet.StyleButtonCell(cancelButton);
            cancelButton.Location = new Point(saveButton.Location.X * 2 + saveButton.Size.Width, 4 * DisplayMetrics.Factor);
            buttonTemplate = new ListRowTemplate();
            int optionIndex0 = buttonTemplate.CellTemplates.Add(saveButton);
            int optionIndex1 = buttonTemplate.CellTemplates.Add(cancelButton);
            DateCellSet.StyleRowTemplate(buttonTemplate);
            buttonTemplate.Height = 32 * DisplayMetrics.Factor;
            summaryTemplate = new ListRowTemplate();
            int summaryCellIndex = summaryTemplate.CellTemplates.Add(summaryCell);
            DateCellSet.StyleRowTemplate(summaryTemplate);
            summaryTemplate.Height = 20 * DisplayMetrics.Factor;
            list = new DateCellSet();
            list.Location = new Point(0, topPos);
            // The list's height is the page height minus 107 * Factor.
            list.Size = new Size(lineRect.Width, lineRect.Height - 107 * DisplayMetrics.Factor);
            // The Add order gives main 0, gradient 1, accent 2, spacer 3, button 4 and summary 5.
            // The literal TemplateIndex values 5 and 4 below depend on this order, so reordering
            // these calls breaks the header and footer.
            int mainRow = list.Templates.Add(mainTemplate);
            int row1 = list.Templates.Add(gradientTemplate);
            int row2 = list.Templates.Add(accentTemplate);
            int spacerRow = list.Templates.Add(spacerTemplate);
            int buttonRow = list.Templates.Add(buttonTemplate);
            int summaryRow = list.Templates.Add(summaryTemplate);
            list.HeaderRow = new HeaderRow();
            list.HeaderRow.StringData = new string[]
            {
                texts[51]
            };
            list.HeaderRow.TemplateIndex = 5;
            list.ShowHeader = true;
            list.FooterRow = new HeaderRow();
            list.FooterRow.TemplateIndex = 4;
            list.ShowFooter = true;
            // Clicks on the footer's save and cancel cells go to OnCellClick.
            list.ButtonClick += new ButtonEventHandler(OnCellClick);
            // Portrait repeats the button formula on half the width. With width 240 and button
            // width 40, the gap is (120 - 80) / 3 = 13 and cancel starts at 66.
            if (!DisplayMetrics.IsLandscape)
            {
                saveButton.Location = new Point((lineRect.Width / 2 - 2 * saveButton.Size.Width) / 3, 4 * DisplayMetrics.Factor);
                cancelButton.Location = new Point(saveButton.Location.X * 2 + saveButton.Size.Width, 4 * DisplayMetrics.Factor);
            }
            // The list is added to the page only after every template and row is configured.
            tabPage.Controls.Add(list);
        }
        #endregion
    }
}
