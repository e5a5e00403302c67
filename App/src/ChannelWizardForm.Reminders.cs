/*
 * Builds and reloads the reminder settings panel on the wizard's summary page. InitializeControls
 * with bInit true creates a group panel holding labels, a confirm box and two combo boxes, sized
 * in units scaled by DisplayMetrics.Factor. On every call it rebuilds the option list through
 * RefreshReminderItems and then sets the checkbox, interval and option selections from
 * settings.Reminder. UpdateEnabledStates, also wired to the checkbox's CheckedChanged event, makes
 * the detail controls follow the checkbox. GetSettings returns the settings field the form reads
 * from.
 */
using System;
using System.Drawing;

namespace App
{
	internal sealed partial class ChannelWizardForm : ScreenBase
	{
		#region Control construction/destruction
		/// <summary>
		/// The first call must pass true, because the false path uses control fields that only the
		/// true branch creates.
		/// </summary>
		private void InitializeControls(bool bInit)
		{
			Rectangle panelBounds;
			if (bInit)
			{
				panelBounds = summaryPage.ClientRectangle;
				summaryPage.BackColor = ScreenBase.DefaultBackground;
				// Create a new GroupPanel and store a reference to it.
				groupPanel = new GroupPanel();
				groupPanel.Location = new Point(2 * DisplayMetrics.Factor, panelBounds.Top + 2 * DisplayMetrics.Factor);
				groupPanel.Size = new Size(panelBounds.Width - 4 * DisplayMetrics.Factor, 128 * DisplayMetrics.Factor);
				// From here on, widths are measured against the group panel's client area rather
				// than the page's.
				panelBounds = groupPanel.ClientRectangle;
				// Create a new CaptionLabel and store a reference to it.
				captionLabel = new CaptionLabel(true);
				captionLabel.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
				captionLabel.Size = new Size(panelBounds.Width - 12 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				captionLabel.Text = resourceStrings[53];
				// The caption and the checkbox are enabled only when the active project can be
				// edited at the current edit level.
				captionLabel.Enabled = AppHost.Projects.ActiveProject.CanEdit((int)AppHost.EditLevel);
				// Create a new ConfirmBox and store a reference to it.
				reminderCheckBox = new ConfirmBox();
				// Centers the 84-unit checkbox horizontally inside the panel.
				reminderCheckBox.Location = new Point((panelBounds.Width - 84 * DisplayMetrics.Factor) / 2, 30 * DisplayMetrics.Factor);
				reminderCheckBox.Size = new Size(84 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				reminderCheckBox.Text = "";
				reminderCheckBox.CheckedChanged += new System.EventHandler(UpdateEnabledStates);
				reminderCheckBox.Enabled = AppHost.Projects.ActiveProject.CanEdit((int)AppHost.EditLevel);
				// Create a new CaptionLabel and store a reference to it.
				detailLabel = new CaptionLabel(true);
				detailLabel.Location = new Point(6 * DisplayMetrics.Factor, 68 * DisplayMetrics.Factor);
				detailLabel.Size = new Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				detailLabel.Text = resourceStrings[54];
				detailLabel.Enabled = false;
				// Create a new AmountComboBox and store a reference to it.
				reminderComboBox = new AmountComboBox();
				reminderComboBox.Location = new Point(126 * DisplayMetrics.Factor, 64 * DisplayMetrics.Factor);
				reminderComboBox.Size = new Size(panelBounds.Width - 132 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				reminderComboBox.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
				// These two leading items exist only when bandMode is not None, which shifts every
				// later item by two positions; the interval mapping below undoes that shift.
				if (bandMode != ItemStorage.None)
				{
					reminderComboBox.Items.Add(Strings.Get(30090));
					reminderComboBox.Items.Add(Strings.Get(30101));
				}
				reminderComboBox.Items.Add(Strings.Get(30112));
				reminderComboBox.Items.Add(resourceStrings[55]);
				reminderComboBox.Items.Add(resourceStrings[56]);
				reminderComboBox.Items.Add(resourceStrings[57]);
				reminderComboBox.Items.Add(resourceStrings[58]);
				reminderComboBox.Items.Add(resourceStrings[59]);
				reminderComboBox.Items.Add(resourceStrings[60]);
				reminderComboBox.Enabled = false;
				reminderComboBox.SelectedIndex = 0;
				// Create a new CaptionLabel and store a reference to it.
				offsetLabel = new CaptionLabel(true);
				offsetLabel.Location = new Point(6 * DisplayMetrics.Factor, 102 * DisplayMetrics.Factor);
				offsetLabel.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
				offsetLabel.Text = Strings.Get(60536);
				offsetLabel.Enabled = false;
				// Create a new AmountComboBox and store a reference to it.
				optionComboBox = new AmountComboBox();
				optionComboBox.Location = new Point(96 * DisplayMetrics.Factor, 98 * DisplayMetrics.Factor);
				optionComboBox.Size = new Size(panelBounds.Width - 102 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				optionComboBox.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
				optionComboBox.Enabled = false;
				// Copy all objects into the GroupPanel
				groupPanel.Controls.Add(captionLabel);
				groupPanel.Controls.Add(reminderCheckBox);
				groupPanel.Controls.Add(detailLabel);
				groupPanel.Controls.Add(reminderComboBox);
				groupPanel.Controls.Add(offsetLabel);
				groupPanel.Controls.Add(optionComboBox);
				summaryPage.Controls.Add(groupPanel);
			}

			// Runs before any option index is chosen, so the option list already holds the items
			// that match the current bandMode.
			RefreshReminderItems();

			// When the checkbox is disabled it is forced unchecked, whatever the stored setting
			// says.
			if (reminderCheckBox.Enabled)
				reminderCheckBox.Checked = settings.Reminder.Enabled;
			else
				reminderCheckBox.Checked = false;
			// Called directly, because setting Checked to its current value raises no
			// CheckedChanged, and the enabled states must still match.
			UpdateEnabledStates(null, null);

			int iIdx;
			// Maps the stored interval to a position in the full nine-item list; any unlisted
			// value falls back to 3, the entry for interval 1. For example, 30 maps to 7.
			switch (settings.Reminder.Interval)
			{
				case 1002: iIdx = 0;
					break;
				case 1001: iIdx = 1;
					break;
				case 1000: iIdx = 2;
					break;
				case 1: iIdx = 3;
					break;
				case 2: iIdx = 4;
					break;
				case 5: iIdx = 5;
					break;
				case 10: iIdx = 6;
					break;
				case 30: iIdx = 7;
					break;
				case 60: iIdx = 8;
					break;
				default:
					iIdx = 3;
					break;
			}

			// Without the two leading items every index drops by two. Interval 1001 gives 1, then
			// -1, and is clamped to 0, the same position as 1000. Interval 60 gives 8, then 6, the
			// last of the seven items.
			if (bandMode == ItemStorage.None)
			{
				iIdx -= 2;
				if (iIdx < 0)
					iIdx = 0;
			}
			reminderComboBox.SelectedIndex = iIdx;

			// Before selects 1 and After selects 2, and anything else selects 0. Modes outside
			// these groups have only one option, so they always get 0.
			if (ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode))
			{
				if (settings.Reminder.Type == ReminderType.Before)
					optionComboBox.SelectedIndex = 1;
				else if (settings.Reminder.Type == ReminderType.After)
					optionComboBox.SelectedIndex = 2;
				else
					optionComboBox.SelectedIndex = 0;
			}
			else if (ItemStorage.IsGroupTwo(bandMode))
			{
				if (settings.Reminder.Type == ReminderType.Before)
					optionComboBox.SelectedIndex = 1;
				else if (settings.Reminder.Type == ReminderType.After)
					optionComboBox.SelectedIndex = 2;
				else
					optionComboBox.SelectedIndex = 0;
			}
			else
			{
				optionComboBox.SelectedIndex = 0;
			}
		}
		private void UpdateEnabledStates(object sender, System.EventArgs e)
		{
			// All four detail controls are enabled only while the reminder is checked.
			detailLabel.Enabled = reminderCheckBox.Checked;
			reminderComboBox.Enabled = reminderCheckBox.Checked;
			offsetLabel.Enabled = reminderCheckBox.Checked;
			optionComboBox.Enabled = reminderCheckBox.Checked;
		}
		private void RefreshReminderItems()
		{
			// The previous selection is read before Clear so it can be restored when it still fits
			// the new list.
			int iSelected = optionComboBox.SelectedIndex;
			optionComboBox.Items.Clear();
			if (ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode))
			{
				optionComboBox.Items.Add(Strings.Get(30121));
				optionComboBox.Items.Add(Strings.Get(60555));
				optionComboBox.Items.Add(Strings.Get(60570));
			}
			else if (ItemStorage.IsGroupTwo(bandMode))
			{
				optionComboBox.Items.Add(Strings.Get(60585));
				optionComboBox.Items.Add(Strings.Get(60555));
				optionComboBox.Items.Add(Strings.Get(60570));
			}
			else
			{
				optionComboBox.Items.Add(Strings.Get(16661));
			}

			// If the new list is shorter than the old selection, the selection resets to the first
			// item.
			if (iSelected < optionComboBox.Items.Count)
				optionComboBox.SelectedIndex = iSelected;
			else
				optionComboBox.SelectedIndex = 0;
		}
		#endregion
		/// <summary>
		/// Hands out the same settings object that InitializeControls reads from.
		/// </summary>
		public OptionsContext GetSettings()
		{
			return settings;
		}
	}
}
