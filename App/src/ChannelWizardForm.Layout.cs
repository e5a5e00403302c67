/*
 * Builds and refreshes the channel settings page of a wizard form. BuildLayout, when passed true,
 * creates a scaled touch panel inside pageHost with two group panels of labels, value editors,
 * check boxes, a spinner and a combo box. On every call it then copies the current
 * settings.Channel values into those controls. A call with false only refreshes values, so it
 * depends on the controls made by an earlier call with true. OnMasterToggleChanged keeps the two
 * value editors' read-only state in step with the master check box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    internal sealed partial class ChannelWizardForm : ScreenBase
    {
        private void BuildLayout(
            bool b)
        {
            // Only a true argument creates controls; the refresh code after this block runs on
            // every call and uses the fields assigned here.
            if (b)
            {
                Rectangle c = pageHost.ClientRectangle;
                pageHost.BackColor = DefaultBackground;
                // The outer panel fills pageHost's client area, and both group panels are added to
                // it rather than to pageHost directly.
                finishPanel = CreateTouchPanel(c);
                pageHost.Controls.Add(finishPanel);



                generalPanel = 
                    new GroupPanel();
                // Every coordinate is a design-unit value multiplied by DisplayMetrics.Factor.
                // With Factor 2, this panel sits 4 pixels in and is 212 pixels tall.
                generalPanel.Location =
                    new Point(2 * DisplayMetrics.Factor, 
                        c.Top + 2 * DisplayMetrics.Factor);
                // The height of 106 units is the last row's top (76) plus its height (24) plus the
                // same 6-unit margin used on the left.
                generalPanel.Size = 
                    new Size(c.Width - 4 * DisplayMetrics.Factor, 
                    106 * DisplayMetrics.Factor);

                // From here on, c is the general panel's client area, so the widths below are
                // measured inside that panel.
                c = generalPanel.ClientRectangle;

                masterToggle =
                    new ConfirmBox();
                masterToggle.Location =
                    new Point(6 * DisplayMetrics.Factor,
                    6 * DisplayMetrics.Factor);
                masterToggle.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);
                masterToggle.Text =
                    resourceStrings[0x5C];
                masterToggle.Checked =
                    settings.Channel.MasterEnabled;
                // The handler is attached only after Checked is loaded from settings, so setting
                // the initial state does not run it.
                masterToggle.CheckedChanged +=
                    OnMasterToggleChanged;

                lowerUnitText = 
                    new CaptionLabel(true);
                // This label sits 4 units below its editor's top (46 against 42), which centres a
                // 16-unit label on a 24-unit editor: both centres fall at 54 units.
                lowerUnitText.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        46 * DisplayMetrics.Factor);
                lowerUnitText.Size =
                    new Size(84 * DisplayMetrics.Factor,
                        16 * DisplayMetrics.Factor);
                lowerUnitText.Text = 
                    resourceStrings[0x5A];

                leftBadge = 
                    new ValueEditor();
                // Placing the editor at width minus 146 units with a width of 140 leaves a 6-unit
                // right margin, matching the 6-unit left margin of the labels.
                leftBadge.Location =
                    new Point(c.Width - 146 * DisplayMetrics.Factor, 
                        42 * DisplayMetrics.Factor);
                leftBadge.Size =
                    new Size(140 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);
                leftBadge.Value =
                    settings.Channel.StartValue;
                // The initial read-only state comes from the saved setting; after that,
                // OnMasterToggleChanged keeps it in step with the check box.
                leftBadge.ReadOnly =
                    !settings.Channel.MasterEnabled;
                leftBadge.Unit =
                    NavigationForm.Instance.Document.
                        Session.Units.AngleUnit;
                // The display precision is cast to int for the editor. Unit and precision come
                // from the navigation form's current document session, not from this channel's
                // settings.
                leftBadge.Precision =
                    (int)NavigationForm.Instance.Document.
                        Session.Display.DecimalPlaces;

                dateToggle = new CaptionLabel(true);
                dateToggle.Location =
                    new Point(lowerUnitText.Left,
                        80 * DisplayMetrics.Factor);
                dateToggle.Size =
                    new Size(84 * DisplayMetrics.Factor,
                        16 * DisplayMetrics.Factor);
                dateToggle.Text = resourceStrings[0x5B];

                endEditor = new ValueEditor();
                endEditor.Location =
                    new Point(c.Width - 146 * DisplayMetrics.Factor, 
                        76 * DisplayMetrics.Factor);
                endEditor.Size =
                    new Size(140 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);
                endEditor.Value =
                    settings.Channel.EndValue;
                endEditor.ReadOnly =
                    !settings.Channel.MasterEnabled;
                endEditor.Unit =
                    NavigationForm.Instance.Document.
                        Session.Units.AngleUnit;
                endEditor.Precision =
                    (int)NavigationForm.Instance.Document.
                        Session.Display.DecimalPlaces;

                generalPanel.Controls.Add(masterToggle);
                generalPanel.Controls.Add(lowerUnitText);
                generalPanel.Controls.Add(leftBadge);
                generalPanel.Controls.Add(dateToggle);
                generalPanel.Controls.Add(endEditor);

                finishPanel.Controls.Add(generalPanel);
                

                advancedPanel =
                    new GroupPanel();
                // c still holds the general panel's client area at this point, so this panel's top
                // offset and width come from that rectangle rather than from the touch panel.
                advancedPanel.Location =
                    new Point(2 * DisplayMetrics.Factor, 
                        c.Top + 2 * DisplayMetrics.Factor);
                // The height of 232 units is the combo box's top (202) plus 24 units of height
                // plus a 6-unit margin.
                advancedPanel.Size =
                    new Size(c.Width - 4 * DisplayMetrics.Factor, 
                        232 * DisplayMetrics.Factor);

                c = advancedPanel.ClientRectangle;

                finishDetailText =
                    new CaptionLabel(true);
                finishDetailText.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        10 * DisplayMetrics.Factor);
                finishDetailText.Size = 
                    new Size(166 * DisplayMetrics.Factor,
                        16 * DisplayMetrics.Factor);
                finishDetailText.Text = 
                    resourceStrings[0x26];
                finishDetailText.Visible = false;

                finishDetailSpinner =
                    new CountField();
                finishDetailSpinner.Location =
                    new Point(182 * DisplayMetrics.Factor, 
                        6 * DisplayMetrics.Factor);
                // Starting at 182 units with a width of the panel width minus 188 ends the spinner
                // 6 units from the right edge, and leaves a 10-unit gap after the 166-unit label
                // that ends at 172.
                finishDetailSpinner.Size =
                    new Size(c.Width - 188 * DisplayMetrics.Factor, 
                        24 * DisplayMetrics.Factor);
                finishDetailSpinner.Minimum = 0;
                // The spinner accepts 0 to 45, and AllowWrap lets stepping past either end
                // continue from the other end.
                finishDetailSpinner.Maximum = 45;
                finishDetailSpinner.ShowSpinButtons = true;
                finishDetailSpinner.AllowWrap = true;
                finishDetailSpinner.Visible = false;

                detailToggleA =
                    new ConfirmBox();
                detailToggleA.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        40 * DisplayMetrics.Factor);
                detailToggleA.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);
                detailToggleA.Text = 
                    resourceStrings[0x28];
                // All four check boxes start disabled, at rows 36 units apart from 40 to 148.
                // Nothing in this method enables them.
                detailToggleA.Enabled = false;

                detailToggleB =
                    new ConfirmBox();
                detailToggleB.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        76 * DisplayMetrics.Factor);
                detailToggleB.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);
                detailToggleB.Text = 
                    resourceStrings[0x4C];
                detailToggleB.Enabled = false;

                detailToggleC =
                    new ConfirmBox();
                detailToggleC.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        112 * DisplayMetrics.Factor);
                detailToggleC.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                    24 * DisplayMetrics.Factor);
                detailToggleC.Text = resourceStrings[93];
                detailToggleC.Enabled = false;

                detailToggleD =
                    new ConfirmBox();
                detailToggleD.Location =
                    new Point(6 * DisplayMetrics.Factor,
                    148 * DisplayMetrics.Factor);
                detailToggleD.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                    24 * DisplayMetrics.Factor);
                detailToggleD.Text = 
                    resourceStrings[0x4D];
                detailToggleD.Enabled = false;

                enableFilterCheck =
                    new CaptionLabel(true);
                enableFilterCheck.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        184 * DisplayMetrics.Factor);
                enableFilterCheck.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                        16 * DisplayMetrics.Factor);
                enableFilterCheck.Text = 
                    resourceStrings[0x29];

                // scale combobox
                lowerValue =
                    new AmountComboBox();
                lowerValue.Location =
                    new Point(6 * DisplayMetrics.Factor,
                        202 * DisplayMetrics.Factor);
                lowerValue.Size =
                    new Size(c.Width - 12 * DisplayMetrics.Factor,
                        24 * DisplayMetrics.Factor);

                advancedPanel.Controls.Add(finishDetailText);
                advancedPanel.Controls.Add(finishDetailSpinner);
                advancedPanel.Controls.Add(detailToggleA);
                advancedPanel.Controls.Add(detailToggleB);
                advancedPanel.Controls.Add(detailToggleC);
                advancedPanel.Controls.Add(detailToggleD);
                advancedPanel.Controls.Add(enableFilterCheck);
                advancedPanel.Controls.Add(lowerValue);
              
                finishPanel.Controls.Add(advancedPanel);

                // InitializePanel runs only after both group panels and all their children are in
                // place on the touch panel.
                InitializePanel(finishPanel);

                if (controlsEnabled)
                {
                    // When building with controlsEnabled set, any of the five band groups forces
                    // the stored scale to 200. The refresh below then reads that value.
                    if (ItemStorage.IsGroupOne(bandMode) ||
                        ItemStorage.IsGroupThree(bandMode) ||
                        ItemStorage.IsGroupTwo(bandMode) ||
                        ItemStorage.IsGroupFour(bandMode) ||
                        bandMode == ItemStorage.GroupFive)
                    {
                        settings.Channel.Scale =
                            200;
                    }
                }
            }

            // UpdateControls runs before any values are copied in, on both the build path and the
            // refresh-only path.
            UpdateControls();

            // The stored reference index is cast to int so it fits the spinner's integer value.
            finishDetailSpinner.Value =
                (int)settings.Channel.ReferenceIndex;

            // The scale maps to a combo index only for groups one to four: 200 gives 1, 100 gives
            // 2, and anything else gives 0. GroupFive is not in this test, so a GroupFive scale
            // forced to 200 above still shows index 0. These indices rely on the combo box already
            // holding at least three entries.
            if (ItemStorage.IsGroupOne(bandMode) ||
                        ItemStorage.IsGroupThree(bandMode) ||
                        ItemStorage.IsGroupTwo(bandMode) ||
                        ItemStorage.IsGroupFour(bandMode))
            {
                int d = settings.Channel.Scale;

                if (d == 200)
                {
                    lowerValue.SelectedIndex = 1;
                }
                else if (d == 100)
                {
                    lowerValue.SelectedIndex = 2;
                }
                else
                {
                    lowerValue.SelectedIndex = 0;
                }
            }
            else
            {
                lowerValue.SelectedIndex = 0;
            }

            detailToggleA.Checked = 
                settings.Channel.ShowDetailA;
            detailToggleB.Checked = 
                settings.Channel.ShowDetailB;
            detailToggleC.Checked = 
                settings.Channel.ShowDetailC;
            
            detailToggleD.Checked = 
                settings.Channel.ShowDetailD;

            // The spinner is created hidden, so it gets focus only if something since the build
            // has made it visible.
            if (finishDetailSpinner.Visible)
            {
                finishDetailSpinner.Focus();
            }
        }

        // the value editors are editable only while the toggle is checked
        private void OnMasterToggleChanged(object b, EventArgs c)
        {
            // Only the editors' read-only state changes here. The toggle's new value is not
            // written back to settings.Channel.MasterEnabled.
            leftBadge.ReadOnly = !masterToggle.Checked;
            endEditor.ReadOnly = !masterToggle.Checked;
        }
    }
}
