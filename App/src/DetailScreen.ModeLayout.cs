/*
 * Builds and refreshes the controls of a detail screen's editing area. OnModeChanged shows the
 * input fields that fit the selected mode and loads them from itemSource.Chat. BuildLayout2
 * creates a checkbox and two decimal limit fields inside a scrollable group panel, but only when
 * fullScreen is true. It always reloads the two limits afterwards, so the fields must already
 * exist before it is called with false. UpdateEnabledState keeps both limit fields and their
 * captions enabled only while the checkbox is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
	internal sealed partial class DetailScreen : ScreenBase
	{
		private void OnModeChanged(object sender, EventArgs eventArgs)
		{
			// Index 0 shows only the integer editor, loaded with Chat.Count.
			if (modeSelector.SelectedIndex == 0)
			{
				messageCaption.Text = labels[71];
				singleValueField.Visible = false;
				valueEdit.Visible = true;
				thirdCaption.Visible = false;
				fourthCaption.Visible = false;
				rangeValueField.Visible = false;
				valueEdit.Value = (int)itemSource.Chat.Count;
			}
			else if ((modeSelector.SelectedIndex == 1) || (modeSelector.SelectedIndex == 2))
			{
				messageCaption.Text = labels[72];
				singleValueField.Visible = true;
				valueEdit.Visible = false;
				thirdCaption.Visible = false;
				fourthCaption.Visible = false;
				rangeValueField.Visible = false;
				if (modeSelector.SelectedIndex == 1)
					singleValueField.Value = (double)itemSource.Chat.FirstAmount;
				else
					singleValueField.Value = (double)itemSource.Chat.SecondAmount;
			}
			else
			{
				messageCaption.Text = labels[73];
				valueEdit.Visible = true;
				singleValueField.Visible = false;
				thirdCaption.Visible = true;
				fourthCaption.Visible = true;
				thirdCaption.Text = labels[74];
				fourthCaption.Text = labels[75];
				rangeValueField.Visible = true;
				valueEdit.Value = (int)itemSource.Chat.RangeCount;
				rangeValueField.Value = (double)itemSource.Chat.RangeAmount;
			}
		}

		private void BuildLayout2(bool fullScreen)
		{
			// Controls are created only in this branch; a false call just refreshes the values
			// below.
			if (fullScreen)
			{
				Rectangle bounds = contentPage.ClientRectangle;
				contentPage.BackColor = ScreenBase.DefaultBackground;

				scrollPanel = base.CreateScrollPanel(bounds);
				contentPage.Controls.Add(scrollPanel);

				detailsHost = new GroupPanel();
				detailsHost.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
				detailsHost.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, 108 * DisplayMetrics.Factor);
				// From here on, bounds is the host panel's client area, so child widths follow the
				// panel rather than the page.
				bounds = detailsHost.ClientRectangle;

				confirmBox = new ConfirmBox();
				confirmBox.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
				confirmBox.Size = new Size(bounds.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				confirmBox.Text = labels[117];
				confirmBox.CheckedChanged += new EventHandler(UpdateEnabledState);

				firstCaption = new CaptionLabel(true);
				firstCaption.Location = new Point(16 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
				firstCaption.Size = new Size(108 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				firstCaption.Text = labels[57];

				firstValueField = new ValueField(firstCaption);
				// The field is right-aligned with a 6-unit margin, for example with Factor 1 and a
				// client width of 300 it starts at 210 and ends at 294.
				firstValueField.Location = new Point(bounds.Width - 90 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
				firstValueField.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				firstValueField.Increment = 0.001;
				firstValueField.AllowDecimals = true;
				// Both fields take the unit and the number of decimal places from
				// itemSource.Items2, so they display values the same way.
				firstValueField.Unit = itemSource.Items2.OrderHeader.Unit;
				firstValueField.DecimalPlaces = (int)itemSource.Items2.ProductKeys.Decimals;

				secondCaption = new CaptionLabel(true);
				secondCaption.Location = new Point(16 * DisplayMetrics.Factor, 78 * DisplayMetrics.Factor);
				secondCaption.Size = new Size(108 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				secondCaption.Text = labels[58];

				secondValueField = new ValueField(secondCaption);
				secondValueField.Location = new Point(bounds.Width - 90 * DisplayMetrics.Factor, 74 * DisplayMetrics.Factor);
				secondValueField.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				secondValueField.Increment = 0.001;
				secondValueField.AllowDecimals = true;
				secondValueField.Unit = itemSource.Items2.OrderHeader.Unit;
				secondValueField.DecimalPlaces = (int)itemSource.Items2.ProductKeys.Decimals;

				// The box starts checked only when every bit of Access.Allowed is set in
				// Chat.Flags.
				confirmBox.Checked = (itemSource.Chat.Flags & Access.Allowed) == Access.Allowed;
				// The direct call sets the enabled state even when assigning Checked raises no
				// CheckedChanged event.
				UpdateEnabledState(null, null);

				detailsHost.Controls.Add(confirmBox);
				detailsHost.Controls.Add(firstCaption);
				detailsHost.Controls.Add(firstValueField);
				detailsHost.Controls.Add(secondCaption);
				detailsHost.Controls.Add(secondValueField);

				scrollPanel.Controls.Add(detailsHost);
				base.AddContent(scrollPanel);
			}

			// This runs on every call, so it relies on the fields created by an earlier
			// full-screen call.
			firstValueField.Value = (double)itemSource.Chat.FirstLimit;
			secondValueField.Value = (double)itemSource.Chat.SecondLimit;
		}

		/// <summary>
		/// This handles CheckedChanged and is also called directly with null arguments, which it
		/// never reads.
		/// </summary>
		private void UpdateEnabledState(object sender, EventArgs eventArgs)
		{
			firstCaption.Enabled = confirmBox.Checked;
			firstValueField.Enabled = confirmBox.Checked;
			secondCaption.Enabled = confirmBox.Checked;
			secondValueField.Enabled = confirmBox.Checked;
		}
	}
}
