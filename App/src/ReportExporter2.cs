/*
 * Builds the header of a report export screen. It is a grouped panel holding three labelled editor
 * rows and a two-item selection combo, all placed in units scaled by the display factor.
 * BuildLayout creates and positions each control and reads input limits and formats from the
 * context's profile. It then adds the controls to the header panel and the panel to the container.
 * The combo's change handler copies the chosen index into selectedIndex.
 */
namespace App
{
    #region Uses
    using System;
    using System.Drawing;
    #endregion

    internal sealed partial class ReportExporter2 : ScreenBase
    {
        /// <summary>
        /// Gives typed access to the context field, through which the profile's limits and heading
        /// format are read below.
        /// </summary>
        private DataImporter AppContext { get { return this.context; } }
        private void BuildLayout()
        {
            // Every coordinate and size is multiplied by f, so with f = 2 the 138-unit header
            // becomes 276 pixels tall.
            int f = DisplayMetrics.Factor;
            Rectangle area = container.ClientRectangle;
            container.BackColor = ScreenBase.DefaultBackground;

            headerPanel = new GroupPanel();
            headerPanel.Location = new Point(2 * f, area.Top + 2 * f);
            headerPanel.Size = new Size(outerPanel.Width, 138 * f);
            // From here area is the header panel's own client rectangle, so width-based positions
            // below are relative to the panel rather than the container.
            area = headerPanel.ClientRectangle;

            // Title row
            titleLabel = new CaptionLabel(true);
            titleLabel.Location = new Point(6 * f, 10 * f);
            titleLabel.Size = new Size(120 * f, 16 * f);
            titleLabel.Text = labels[43];
            titleEditor = new LabelledEditor(titleLabel);
            // Editors are right-aligned: with a 240-wide panel and f = 1, the left edge is at 144
            // and the right edge at 234, leaving a 6-unit margin.
            titleEditor.Location = new Point(area.Width - 96 * f, 6 * f);
            titleEditor.Size = new Size(90 * f, 24 * f);
            titleEditor.Limit = (int)AppContext.Profile.Metrics.StandardLimit;
            titleEditor.Mode = EditMode.Linked;
            titleEditor.Format = AppContext.Profile.Headings.Format;

            // Subtitle row
            subtitleLabel = new CaptionLabel(true);
            subtitleLabel.Location = new Point(6 * f, 44 * f);
            subtitleLabel.Size = new Size(120 * f, 16 * f);
            subtitleLabel.Text = labels[44];
            subtitleEditor = new LabelledEditor(subtitleLabel);
            subtitleEditor.Location = new Point(area.Width - 96 * f, 40 * f);
            subtitleEditor.Size = new Size(90 * f, 24 * f);
            subtitleEditor.Limit = (int)AppContext.Profile.Metrics.StandardLimit;
            subtitleEditor.Mode = EditMode.Linked;
            subtitleEditor.Format = AppContext.Profile.Headings.Format;

            // Detail row
            detailLabel = new CaptionLabel(true);
            detailLabel.Location = new Point(6 * f, 78 * f);
            detailLabel.Size = new Size(120 * f, 16 * f);
            detailLabel.Text = labels[45];
            // The detail row uses a ValueField, and its limit is set through IValueEditor with
            // ExtendedLimit instead of StandardLimit.
            detailEditor = new ValueField(detailLabel);
            detailEditor.Location = new Point(area.Width - 96 * f, 74 * f);
            detailEditor.Size = new Size(90 * f, 24 * f);
            ((IValueEditor)detailEditor).Limit = (int)AppContext.Profile.Metrics.ExtendedLimit;

            // Selection row
            comboLabel = new CaptionLabel(true);
            comboLabel.Location = new Point(6 * f, 112 * f);
            comboLabel.Size = new Size(100 * f, 16 * f);
            comboLabel.Text = labels[91];
            selectionCombo = new AmountComboBox();
            selectionCombo.Location = new Point(106 * f, 108 * f);
            selectionCombo.Size = new Size(area.Width - 112 * f, 24 * f);
            selectionCombo.Items.Add(labels[92]);
            selectionCombo.Items.Add(labels[93]);
            selectionCombo.SelectedIndexChanged += new EventHandler(OnSelectionChanged);

            // On wide screens the label takes a third of the inner width and the combo fills the
            // rest. With width 600 and f = 1, the label is 196 wide and ends at 202, so the combo
            // is 392 wide.
            if (DisplayMetrics.Mode == DeviceModel.WideScreen)
            {
                comboLabel.Width = (area.Width - 12 * f) / 3;
                selectionCombo.Left = comboLabel.Right;
                selectionCombo.Width = headerPanel.ClientRectangle.Width - 6 * f - selectionCombo.Left;
            }

            headerPanel.Controls.Add(titleLabel);
            headerPanel.Controls.Add(titleEditor);
            headerPanel.Controls.Add(subtitleLabel);
            headerPanel.Controls.Add(subtitleEditor);
            headerPanel.Controls.Add(detailLabel);
            headerPanel.Controls.Add(detailEditor);
            headerPanel.Controls.Add(comboLabel);
            headerPanel.Controls.Add(selectionCombo);
            container.Controls.Add(headerPanel);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Keeps the latest choice in selectedIndex for the class's other code to read.
            selectedIndex = selectionCombo.SelectedIndex;
        }
    }
}
