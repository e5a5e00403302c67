/*
 * Builds the option controls of a detail tab once and fills them from the chat settings of
 * itemSource each time it is called. BuildLayout(true) creates a bordered panel on tabPage, places
 * two check-style boxes and two label/combo rows inside it with coordinates scaled by
 * DisplayMetrics.Factor, and attaches everything. BuildLayout(false) skips creation and only
 * reloads the values, so it relies on the control fields set by an earlier call with true. The
 * reload step maps a write access bit, a details flag, a 1-based choice and a string value onto
 * the controls.
 */
namespace App
{
    internal sealed partial class DetailScreen : ScreenBase
    {
        /// <summary>
        /// Defines the tab's option controls and loads their values.
        /// </summary>
        /// <param name="enabled">If <c>true</c> then the controls are created and laid out
        /// before their values are loaded.</param>
        private void BuildLayout(bool enabled)
        {
            // Are we creating the controls?
            if (enabled)
            {
                // Create panel.
                System.Drawing.Rectangle clientArea =
                    tabPage.ClientRectangle;
                tabPage.BackColor = ScreenBase.DefaultBackground;
                contentPanel = new GroupPanel();
                // A 2-unit inset on every side is why the width loses 4 units; the height stays
                // fixed at 154 units whatever the tab size.
                contentPanel.Location = new System.Drawing.Point(
                    2 * DisplayMetrics.Factor,
                    2 * DisplayMetrics.Factor);
                contentPanel.Size = new System.Drawing.Size(
                    clientArea.Width - (4 * DisplayMetrics.Factor),
                    154 * DisplayMetrics.Factor);

                // Store panel size for subpanels.
                clientArea = contentPanel.ClientRectangle;

                // Caption option.
                captionLabel = new ConfirmBox();
                // Rows sit at y = 6, 48, 90 and 124, each below the previous control's bottom
                // edge, so the 154-unit panel height has to grow if a row is added.
                captionLabel.Location = new System.Drawing.Point(
                    6 * DisplayMetrics.Factor,
                    6 * DisplayMetrics.Factor);
                captionLabel.Size = new System.Drawing.Size(
                    clientArea.Width - (12 * DisplayMetrics.Factor),
                    32 * DisplayMetrics.Factor);
                captionLabel.Text =
                    DisplayMetrics.Localize(labels[109]);

                // Detail option.
                detailLabel = new ConfirmBox();
                detailLabel.Location = new System.Drawing.Point(
                    6 * DisplayMetrics.Factor,
                    48 * DisplayMetrics.Factor);
                detailLabel.Size = new System.Drawing.Size(
                    clientArea.Width - (12 * DisplayMetrics.Factor),
                    32 * DisplayMetrics.Factor);
                detailLabel.Text =
                    DisplayMetrics.Localize(labels[101]);

                // Text line of the first choice.
                primaryCheckBox = new CaptionLabel(true);
                // The label sits 4 units below its combo (94 against 90) so that a 16-high label
                // is vertically centred on a 24-high combo: (24 - 16) / 2 = 4.
                primaryCheckBox.Location = new System.Drawing.Point(
                    6 * DisplayMetrics.Factor,
                    94 * DisplayMetrics.Factor);
                primaryCheckBox.Size = new System.Drawing.Size(
                    120 * DisplayMetrics.Factor,
                    16 * DisplayMetrics.Factor);
                primaryCheckBox.Text = labels[110];

                // First choice combo box.
                primaryCombo = new AmountComboBox();
                // The combo is right-aligned: it starts 90 units from the panel's right edge and
                // is 84 wide, leaving the same 6-unit margin as the left side.
                primaryCombo.Location = new System.Drawing.Point(
                    clientArea.Width - (90 * DisplayMetrics.Factor),
                    90 * DisplayMetrics.Factor);
                primaryCombo.Size = new System.Drawing.Size(
                    84 * DisplayMetrics.Factor,
                    24 * DisplayMetrics.Factor);
                // The item order fixes the meaning of SelectedIndex, which the load step below
                // sets from PrimaryChoice minus one.
                primaryCombo.Items.Add(Strings.Get(57));
                primaryCombo.Items.Add(Strings.Get(54));
                primaryCombo.Items.Add(Strings.Get(2233));
                // Height of combo list box.
                primaryCombo.ListHeight =
                    primaryCombo.Items.Count *
                    primaryCombo.ItemHeight +
                    primaryCombo.CancelButtonHeight;

                // Text line of the second choice.
                secondaryCheckBox = new CaptionLabel(true);
                secondaryCheckBox.Location = new System.Drawing.Point(
                    6 * DisplayMetrics.Factor,
                    128 * DisplayMetrics.Factor);
                secondaryCheckBox.Size = new System.Drawing.Size(
                    86 * DisplayMetrics.Factor,
                    16 * DisplayMetrics.Factor);
                secondaryCheckBox.Text = labels[111];

                // Second choice combo box.
                secondaryCombo = new AmountComboBox();
                secondaryCombo.Location = new System.Drawing.Point(
                    94 * DisplayMetrics.Factor,
                    124 * DisplayMetrics.Factor);
                secondaryCombo.Size = new System.Drawing.Size(
                    clientArea.Width - (100 * DisplayMetrics.Factor),
                    24 * DisplayMetrics.Factor);
                // These five items are in the same order as the indexes 0 to 4 chosen by the
                // SecondaryValue comparisons below.
                secondaryCombo.Items.Add(labels[112]);
                secondaryCombo.Items.Add(labels[113]);
                secondaryCombo.Items.Add(labels[114]);
                secondaryCombo.Items.Add(labels[115]);
                secondaryCombo.Items.Add(labels[116]);
                // Height of combo list box.
                secondaryCombo.ListHeight = secondaryCombo.Items.Count *
                    secondaryCombo.ItemHeight + secondaryCombo.CancelButtonHeight;

                // Column layout
                int groupedWidth;
                // On this model the second row is re-laid out so the label takes a third of the
                // usable width and the combo fills the rest. For a 234-unit panel at Factor 1,
                // groupedWidth = (234 - 12) / 3 = 74, so the combo starts at 6 + 74 = 80 and is
                // 234 - 6 - 80 = 148 wide. Integer division drops any remainder.
                if (DisplayMetrics.Model == DeviceModel.G20)
                {
                    System.Drawing.Rectangle clientOptionsPanel =
                        contentPanel.ClientRectangle;
                    groupedWidth = (clientOptionsPanel.Width -
                        12 * DisplayMetrics.Factor) / 3;
                    secondaryCheckBox.Width = groupedWidth;
                    secondaryCombo.Left = secondaryCheckBox.Right;
                    secondaryCombo.Width = contentPanel.ClientRectangle.Width -
                        6 * DisplayMetrics.Factor - secondaryCombo.Left;
                }

                // Add controls to layout panels.
                contentPanel.Controls.Add(captionLabel);
                // The combo boxes are added after their labels, so all six controls become
                // children of the panel before the panel joins the tab page.
                contentPanel.Controls.Add(detailLabel);
                contentPanel.Controls.Add(primaryCheckBox);
                contentPanel.Controls.Add(primaryCombo);
                contentPanel.Controls.Add(secondaryCheckBox);
                contentPanel.Controls.Add(secondaryCombo);

                // Add panels to group page.
                tabPage.Controls.Add(contentPanel);
            }

            // Load the current values.
            detailLabel.Checked = itemSource.Chat.ShowDetails;
            // The box is checked when the Write bit is set, whatever other bits AccessFlags also
            // holds.
            captionLabel.Checked =
                (itemSource.Chat.AccessFlags & Access.Write) == Access.Write;

            // PrimaryChoice is 1-based while the combo index is 0-based, so a stored value of 2
            // selects index 1. Only values 1 to 3 match one of the three items.
            primaryCombo.SelectedIndex =
                itemSource.Chat.PrimaryChoice - 1;
            // The string comparisons are exact and case-sensitive, and they are tried in order.
            // The first match sets index 1 to 4.
            if (itemSource.Chat.SecondaryValue == Strings.Get(5437))
            {
                secondaryCombo.SelectedIndex = 1;
            }
            else if (itemSource.Chat.SecondaryValue == Strings.Get(17782))
            {
                secondaryCombo.SelectedIndex = 2;
            }
            else if (itemSource.Chat.SecondaryValue == Strings.Get(17951))
            {
                secondaryCombo.SelectedIndex = 3;
            }
            else if (itemSource.Chat.SecondaryValue == Strings.Get(3306))
            {
                secondaryCombo.SelectedIndex = 4;
            }
            else
            {
                // Any value that matches none of the four strings falls back to the first item.
                secondaryCombo.SelectedIndex = 0;
            }
        }
    }
}
