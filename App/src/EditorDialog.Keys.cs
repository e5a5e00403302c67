/*
 * Routes key presses and action-bar choices to one dispatcher, and handles tab switches and
 * position refreshes for the editor dialog. Soft keys, and in one display mode four shortcut keys,
 * set the action bar's selected index, call ConfirmSelection, then reset the index to -1.
 * ConfirmSelection therefore reads the chosen action from that shared selection. It then cancels,
 * goes back a tab, opens a choice dialog, accepts, or runs a tab-specific action. RefreshView
 * converts the controller's position into grid coordinates and updates the heading preview, and
 * blocks re-entrant calls.
 */
namespace App
{
	internal sealed partial class EditorDialog : ScreenBase
	{
		private void HandleKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The right soft key maps to index 3 and the left soft key to index 0; unlike the
			// shortcut branch, neither checks whether the matching item is enabled.
			if (base.IsRightSoftKey(e.KeyCode))
			{
				this.actionBar.SelectedIndex = 3;
				this.ConfirmSelection(null, null);
				// Resetting to -1 leaves no action selected, so ConfirmSelection matches no branch
				// until an index is set again.
				this.actionBar.SelectedIndex = -1;
				e.Handled = true;
			}
			else if (base.IsLeftSoftKey(e.KeyCode))
			{
				this.actionBar.SelectedIndex = 0;
				this.ConfirmSelection(null, null);
				this.actionBar.SelectedIndex = -1;
				e.Handled = true;
			}
			else if (base.IsInMode(DisplayMetrics.Mode))
			{
				// In this display mode, shortcuts 1 to 4 map to indices 0 to 3, and each fires
				// only when its item is enabled.
				if (base.IsShortcut1(e.KeyCode) && this.confirmItem.Enabled)
				{
					this.actionBar.SelectedIndex = 0;
					this.ConfirmSelection(null, null);
					this.actionBar.SelectedIndex = -1;
				}
				else if (base.IsShortcut2(e.KeyCode) && this.nextItem.Enabled)
				{
					this.actionBar.SelectedIndex = 1;
					this.ConfirmSelection(null, null);
					this.actionBar.SelectedIndex = -1;
				}
				else if (base.IsShortcut3(e.KeyCode) && this.clearItem.Enabled)
				{
					this.actionBar.SelectedIndex = 2;
					this.ConfirmSelection(null, null);
					this.actionBar.SelectedIndex = -1;
				}
				else if (base.IsShortcut4(e.KeyCode) && this.deleteButton.Enabled)
				{
					this.actionBar.SelectedIndex = 3;
					this.ConfirmSelection(null, null);
					this.actionBar.SelectedIndex = -1;
				}
			}
		}

		private void ConfirmSelection(object sender, System.EventArgs e)
		{
			// Index 0 cancels and closes the dialog on the first tab, but on the second tab it
			// only returns to the first.
			if (this.actionBar.SelectedIndex == 0)
			{
				if (this.mainTabs.SelectedIndex == 0)
				{
					base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					base.Close();
				}
				else if (this.mainTabs.SelectedIndex == 1)
				{
					this.mainTabs.SelectedIndex = 0;
				}
			}
			else if (this.actionBar.SelectedIndex == 1)
			{
				this.ShowChoiceDialog();
			}
			else if (this.actionBar.SelectedIndex == 2)
			{
				base.DialogResult = System.Windows.Forms.DialogResult.OK;
				base.Close();
			}
			else if (this.actionBar.SelectedIndex == 3)
			{
				// Index 3 runs a different action per tab, which matches the delete button's text
				// and image being swapped in HandleTabChanged.
				if (this.mainTabs.SelectedIndex == 0)
				{
					this.ExecuteDetailsAction();
				}
				else if (this.mainTabs.SelectedIndex == 1)
				{
					this.ExecuteDetailPageAction();
				}
			}
		}

		private void RefreshSession(object sender, System.EventArgs e)
		{
			// Skipped while the controller is busy; the finally block re-enters even if Activate
			// throws.
			if (!this.controller.IsBusy)
			{
				this.OnExit(false);
				try
				{
					NavigationForm.Instance.Activate(true);
				}
				finally
				{
					this.OnEnter(false);
				}
			}
		}

		private void HandleTabChanged(object sender, System.EventArgs e)
		{
			if (this.mainTabs.SelectedIndex == 0)
			{
				// The first tab's layout is built only on its first visit; on later visits its
				// controls are re-enabled and the footer reset instead.
				if (this.detailsTab.Controls.Count == 0)
				{
					this.BuildLayout3();
				}
				else
				{
					this.ApplyEnabledState(true);
					this.footerPanel.Reset();
					this.OnEnter(false);
				}
			}
			else if (this.mainTabs.SelectedIndex == 1)
			{
				// Leaving the first tab calls OnExit before the second page is built, after which
				// the clear item is blanked and the delete button repurposed.
				this.OnExit(false);
				if (this.detailPage.Controls.Count == 0)
				{
					this.BuildLayout2();
				}
				this.clearItem.Enabled = false;
				this.clearItem.Text = "";
				this.deleteButton.Text = this.labels[8];
				if (DisplayMetrics.ShowToolbarImages)
				{
					if (DisplayMetrics.HasLargeImages)
					{
						if (DisplayMetrics.UseLeadtools)
						{
							this.deleteButton.ImageDefaultVGA = ImageResources4.ActionImage;
						}
						else
						{
							this.deleteButton.ImageDefault = ImageResources4.ActionImage;
						}
					}
					else
					{
						this.deleteButton.ImageDefault = ImageResources4.ActionImageSmall;
					}
				}
				else
				{
					this.deleteButton.ImageDefault = null;
					this.deleteButton.ImageDefaultVGA = null;
				}
				this.LoadRecords();
			}
		}

		private void RefreshView(object sender, System.EventArgs e)
		{
			// The isBusy flag drops calls made while a refresh is running, and the finally block
			// clears it even if a step throws.
			if (!this.isBusy)
			{
				this.isBusy = true;
				try
				{
					BoundsInfo info;
					if (this.controller.TryGetBounds(out info))
					{
						// hasPendingChange records whether the conversion succeeded, and the
						// converted values are written straight into bounds.
						this.hasPendingChange = this.appContext.Clock.TryConvert(info.Latitude, info.Longitude, info.Altitude, out this.bounds.Easting, out this.bounds.Northing, out this.bounds.Height);
						this.ProcessTrackingUpdate(info.Latitude, info.Longitude, info.Altitude, this.hasPendingChange, this.bounds.Easting, this.bounds.Northing, this.bounds.Height, this.controller.Accuracy);
					}
					else
					{
						this.hasPendingChange = false;
						this.RefreshVisibleChild();
					}
					if (this.appContext.Chat.IsEnabled && this.preview.Visible)
					{
						// The heading is shown only while this dialog is the foreground window and
						// the compass reports an orientation; otherwise it is hidden.
						if (HashProvider.GetForegroundWindow() == base.Handle)
						{
							bool hasFix;
							float x = 0f;
							float y = 0f;
							float z = 0f;
							bool available = this.controller.Compass.TryGetOrientation(out x, out y, out z, out hasFix);
							if (available)
							{
								this.preview.ShowHeading((double)x, (double)y, (double)z, hasFix);
							}
							else
							{
								this.preview.HideHeading();
							}
						}
						else
						{
							this.preview.HideHeading();
						}
					}
				}
				finally
				{
					this.isBusy = false;
				}
			}
		}
	}
}
