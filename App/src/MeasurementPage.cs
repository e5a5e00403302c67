/*
 * Builds one tab of a partial screen class and keeps a count estimate up to date. BuildLayout
 * places a mode selector, three numeric fields, a count field and a refresh button on a group
 * panel inside a scroll panel. It scales every coordinate by DisplayMetrics.Factor, then moves
 * controls around on larger and wide screens. Editing the first or second field recomputes the
 * count through UpdateEstimate, and choosing the third mode hides the count row. The handlers use
 * fields that only BuildLayout creates, so it must run before any of them fire.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Resco.Controls.CommonControls;
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.OutlookControls;

namespace App
{
	public sealed partial class MeasurementPage: ScreenBase
	{
        /// <summary>
        /// Create the GUI elements for the page.
        /// </summary>
        private void BuildLayout()
        {
            base.Title = captions[7];

            System.Drawing.Rectangle clientRect = tabPage.ClientRectangle;
            tabPage.BackColor = ScreenBase.DefaultBackground;

            // The scroll panel is sized to the tab's client area, and the group panel inside it
            // gets the fixed-height form.
            scrollPanel = CreateScrollPanel(clientRect); 
            tabPage.Controls.Add(scrollPanel);

            groupPanel = new GroupPanel();
            groupPanel.Location = new Point(2 * DisplayMetrics.Factor, (clientRect.Top + 2) * DisplayMetrics.Factor);
            groupPanel.Size = new Size(clientRect.Width - 4 * DisplayMetrics.Factor, 206 * DisplayMetrics.Factor);
            // From here on, clientRect is the group panel's client area, so every "Width - 126"
            // below leaves the 120-unit label column plus a 6-unit right margin.
            clientRect = groupPanel.ClientRectangle;

            // Rows sit 34 logical units apart, and each label is placed 4 units below its field's
            // top so the texts line up.
            titleLabel2 = new CaptionLabel(true);
            titleLabel2.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            titleLabel2.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            titleLabel2.Text = captions[8];

            modeBox = new AmountComboBox();
            modeBox.Location = new Point(120 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            modeBox.Size = new Size(clientRect.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            modeBox.Items.Add(captions[9]);
            modeBox.Items.Add(captions[10]);
            modeBox.Items.Add(captions[11]);
            // This selection is made before the handler below is attached, so OnModeChanged does
            // not run during construction and the count row starts visible.
            modeBox.SelectedIndex = 0;

            modeBox.SelectedIndexChanged += OnModeChanged;

            firstLabel = new CaptionLabel(true);
            firstLabel.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            firstLabel.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            firstLabel.Text = captions[12];

            firstValue = new ValueField(firstLabel);
            firstValue.Location = new Point(120 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            firstValue.Size = new Size(clientRect.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            firstValue.DisplayFormat = hostContext.Items2.Headings.Format;
            ((IValueEditor)firstValue).Decimals = (int)hostContext.Items2.Metrics.DecimalPlaces;
            ((IValueEditor)firstValue).Value = 0.1;
            ((IValueEditor)firstValue).Minimum = 0.01;
            ((IValueEditor)firstValue).MinimumEnabled = true;
            // Each of the two value fields is wired to the other's handler, but both handlers call
            // UpdateEstimate, so an edit to either recomputes the count.
            firstValue.TextChanged += OnSecondValueChanged;

            secondLabel = new CaptionLabel(true);
            secondLabel.Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
            secondLabel.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            secondLabel.Text = captions[13];

            secondValue = new ValueField(secondLabel);
            secondValue.Location = new Point(120 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
            secondValue.Size = new Size(clientRect.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            secondValue.DisplayFormat = hostContext.Items2.Headings.Format;
            ((IValueEditor)secondValue).Decimals = 0;
            ((IValueEditor)secondValue).Minimum = 1;
            ((IValueEditor)secondValue).MinimumEnabled = true;
            ((IValueEditor)secondValue).Value = 10;
            secondValue.TextChanged += OnFirstValueChanged;

            thirdLabel = new CaptionLabel(true);
            thirdLabel.Location = new Point(6 * DisplayMetrics.Factor, 112 * DisplayMetrics.Factor);
            thirdLabel.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            thirdLabel.Text = captions[14];

            thirdValue = new ValueField(thirdLabel);
            thirdValue.Location = new Point(120 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
            thirdValue.Size = new Size(clientRect.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            // The third field is not wired to UpdateEstimate, so changing it leaves the count as
            // it was.
            thirdValue.DisplayFormat = hostContext.Items2.Headings.Format;
            ((IValueEditor)thirdValue).Decimals = (int)hostContext.Items2.Metrics.DecimalPlaces;
            ((IValueEditor)thirdValue).Minimum = 0.01;
            ((IValueEditor)thirdValue).MinimumEnabled = true;
            ((IValueEditor)thirdValue).Value = 1;

            fourthLabel = new CaptionLabel(true);
            fourthLabel.Location = new Point(6 * DisplayMetrics.Factor, 146 * DisplayMetrics.Factor);
            fourthLabel.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            fourthLabel.Text = captions[15];

            countField = new CountField(fourthLabel);
            countField.Location = new Point(120 * DisplayMetrics.Factor, 142 * DisplayMetrics.Factor);
            countField.Size = new Size(clientRect.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

            refreshButton = new Resco.Controls.OutlookControls.ImageButton();
            DisplayMetrics.ApplyButtonSize(refreshButton);
            // On small screens the button is centred under the last row, which is why the panel is
            // 206 units tall.
            refreshButton.Location = new Point((clientRect.Width - refreshButton.Width) / 2, 176 * DisplayMetrics.Factor);
            refreshButton.Click += HandleRefreshClick;
            refreshButton.Text = captions[16];
            refreshButton.Checked = true;

            // On larger screens the button moves up beside the second field, so the panel loses
            // its bottom row and shrinks to 172 units.
            if (!DisplayMetrics.IsSmallScreen) // I.e. not as small as 106x134
            {
                secondLabel.Location = new Point(6 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
                secondLabel.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);

                secondValue.Location = new Point(120 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
                // The second field is 106 units narrower than the other fields (232 minus 126),
                // leaving room for the button on its right.
                secondValue.Size = new Size(clientRect.Width - 232 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

                refreshButton.Top = 74 * DisplayMetrics.Factor;
                refreshButton.Left = secondValue.Right + 6 * DisplayMetrics.Factor;

                groupPanel.Height = 172 * DisplayMetrics.Factor;

                if (DisplayMetrics.Mode == DeviceModel.WideScreen)  // Hack to work round incorrect screen width.
                {
                    Rectangle controlRect = groupPanel.ClientRectangle;
                    // The panel is split so labels take a third of the width after the 12-unit
                    // margins. For example, a 612-unit client width gives labels 200 units wide.
                    int w = (controlRect.Width - 12 * DisplayMetrics.Factor) / 3;
                    titleLabel2.Width = w;
                    modeBox.Left = titleLabel2.Right;
                    // The mode box runs from the label's right edge to a 6-unit right margin.
                    modeBox.Width = groupPanel.ClientRectangle.Width - 6 * DisplayMetrics.Factor - modeBox.Left;
                    firstLabel.Width = titleLabel2.Width;
                    firstValue.Width = 120 * DisplayMetrics.Factor;
                    // The first, third and count fields get a fixed 120-unit width and are
                    // right-aligned with a 6-unit margin. The second field instead stretches from
                    // the mode box's left edge to 4 units before the button.
                    firstValue.Left = clientRect.Width - 126 * DisplayMetrics.Factor;
                    secondLabel.Width = titleLabel2.Width;
                    secondValue.Left = modeBox.Left;
                    secondValue.Width = refreshButton.Left - 4 * DisplayMetrics.Factor - secondValue.Left;
                    thirdLabel.Width = titleLabel2.Width;
                    thirdValue.Left = firstValue.Left;
                    thirdValue.Width = firstValue.Width;
                    fourthLabel.Width = titleLabel2.Width;
                    countField.Left = firstValue.Left;
                    countField.Width = firstValue.Width;
                }
            }

            // Controls are added only after all sizing and wide-screen adjustments, so they are
            // placed in their final positions.
            groupPanel.Controls.Add(titleLabel2);
            groupPanel.Controls.Add(modeBox);
            groupPanel.Controls.Add(firstLabel);
            groupPanel.Controls.Add(firstValue);
            groupPanel.Controls.Add(secondLabel);
            groupPanel.Controls.Add(secondValue);
            groupPanel.Controls.Add(thirdLabel);
            groupPanel.Controls.Add(thirdValue);
            groupPanel.Controls.Add(fourthLabel);
            groupPanel.Controls.Add(countField);
            groupPanel.Controls.Add(refreshButton);

            scrollPanel.Controls.Add(groupPanel);
            AttachScrollPanel(scrollPanel);
        }

        private void OnFirstValueChanged(object b, System.EventArgs c)
        {
            UpdateEstimate();
        }

        private void OnSecondValueChanged(object b, System.EventArgs c)
        {
            UpdateEstimate();
        }

        private void OnModeChanged(object b, System.EventArgs c)
        {
            // Index 2 is the third mode caption. The count is still computed in that mode but not
            // shown.
            fourthLabel.Visible = modeBox.SelectedIndex != 2;
            countField.Visible = modeBox.SelectedIndex != 2;
        }

        private void UpdateEstimate()
        {
            // This takes the smaller of the two angles between the headings, so it never exceeds
            // PI. For example, headings 0.1 and 6.2 differ by 6.1, which becomes about 0.18.
            double d = System.Math.Abs(headingA.Value - headingB.Value);
            if (d > System.Math.PI)
                d = 2.0 * System.Math.PI - d;
            // If either value is not positive, the count is cleared. This also avoids a zero step
            // size and the division by zero it would cause.
            if (((IValueEditor)firstValue).Value > 0)
                if (((IValueEditor)secondValue).Value > 0)
                {
                    double dist_in_deg = System.Math.Abs(offsetX.Value - offsetY.Value);
                    // The step is first / sqrt(first² + second²). With the defaults 0.1 and 10
                    // this is 0.1 / sqrt(100.01), about 0.0099995.
                    double c1_degrees = ((IValueEditor)firstValue).Value / 
                        System.Math.Sqrt(((IValueEditor)firstValue).Value * ((IValueEditor)firstValue).Value + 
                        ((IValueEditor)secondValue).Value * ((IValueEditor)secondValue).Value);
                    // Each span is divided by the step, rounded to the nearest whole number
                    // (Math.Round rounds halves to even), and increased by one. The two results
                    // are then multiplied together. For example, d = 0.05 gives 5 + 1 = 6, and a
                    // distance of 0.02 gives 2 + 1 = 3, for a count of 18.
                    countField.Value = (int)((System.Math.Round(d / c1_degrees) + 1) * (System.Math.Round(dist_in_deg / c1_degrees) + 1));
                }
                else
                    countField.Text = "";
            else
                countField.Text = "";
        }
    }
}
