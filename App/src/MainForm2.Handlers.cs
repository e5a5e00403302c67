/*
 * Turns key presses, toolbar choices, tab switches and timer ticks into actions on the screen and
 * on its shared session. Most keys act by writing a slot number into commandToolbar.SelectedIndex,
 * calling CommitSelection, which reads that index, and then setting it back to -1. Increase and
 * decrease keys go through a short one-shot timer, and tab changes build each tab's layout on its
 * first visit. A delay timer starts the initial load, a refresh tick redraws readings and
 * position, and ReleaseResources stops timers, images and the session.
 */
namespace App
{
	using System;

	internal sealed partial class MainForm2 : ScreenBase
	{
		// Methods
		private void HandleKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// On tabs 0 and 1 the right soft key picks slot 3 when lastItem is visible and slot 2
			// when it is not; on any other tab it always picks slot 3.
			if (base.IsRightSoftKey(e.KeyCode))
			{
				if (this.mainTabs.SelectedIndex == 0 || this.mainTabs.SelectedIndex == 1)
				{
					if (this.lastItem.Visible)
					{
						this.commandToolbar.SelectedIndex = 3;
					}
					else
					{
						this.commandToolbar.SelectedIndex = 2;
					}
				}
				else
				{
					this.commandToolbar.SelectedIndex = 3;
				}
				// The slot index must be set before this call because CommitSelection reads it.
				// Resetting to -1 afterwards leaves no toolbar item selected.
				this.CommitSelection(null, null);
				this.commandToolbar.SelectedIndex = -1;
				e.Handled = true;
			}
			else if (base.IsBackKey(e.KeyCode))
			{
				// At navigation level 1 Back stops the session. At other levels it acts like
				// toolbar slot 0, which on tabs 0 and 1 closes the screen at level 0 and otherwise
				// returns to level 0.
				if (this.navigationLevel == 1)
				{
					this.session.Stop();
				}
				else
				{
					this.commandToolbar.SelectedIndex = 0;
					this.CommitSelection(null, null);
					this.commandToolbar.SelectedIndex = -1;
					e.Handled = true;
				}
			}
			else if (base.IsHelpKey(e))
			{
				this.OnHelpClick(null, null);
			}
			else if (base.SupportsHardwareKeys(DisplayMetrics.Mode))
			{
				// Each tool key stands for one toolbar slot from 0 to 3 and acts only when that
				// slot's item is enabled.
				if (base.IsFirstToolKey(e.KeyCode) && this.firstItem.Enabled)
				{
					this.commandToolbar.SelectedIndex = 0;
					this.CommitSelection(null, null);
					this.commandToolbar.SelectedIndex = -1;
				}
				else if (base.IsSecondToolKey(e.KeyCode) && this.previousItem2.Enabled)
				{
					this.commandToolbar.SelectedIndex = 1;
					this.CommitSelection(null, null);
					this.commandToolbar.SelectedIndex = -1;
				}
				else if (base.IsThirdToolKey(e.KeyCode) && this.exitItem.Enabled)
				{
					this.commandToolbar.SelectedIndex = 2;
					this.CommitSelection(null, null);
					this.commandToolbar.SelectedIndex = -1;
				}
				else if (base.IsFourthToolKey(e.KeyCode) && this.lastItem.Enabled)
				{
					this.commandToolbar.SelectedIndex = 3;
					this.CommitSelection(null, null);
					this.commandToolbar.SelectedIndex = -1;
				}
				else if (base.IsToggleKey(e.KeyCode) && this.firstItem.Enabled)
				{
					// Flips the auto-record flag by passing the opposite of the stored setting.
					this.session.SetAutoRecord(!this.session.Settings.Options.AutoRecord);
				}
				else if (base.IsActionKey(e.KeyCode) && ((this.captionProvider == null) || this.captionProvider.Enabled))
				{
					this.OnActionClick(null, null);
				}
				else if (base.IsExpandKey(e.KeyCode))
				{
					if (this.editPanel.Enabled)
					{
						this.editPanel.ToggleExpand();
					}
				}
				else if (base.IsExpandAllKey(e) && (this.session != null))
				{
					if (!this.session.IsRunning)
					{
						this.editPanel.ToggleExpand(true);
					}
				}
				else if (base.IsIncreaseKey(e.KeyCode))
				{
					// The step does not run here. The held key is stored and the timer is started,
					// so OnHoldTimerTick performs one step about 100 ms later.
					if ((this.captionProvider == null) || this.captionProvider.Enabled)
					{
						e.Handled = true;
						// The timer is created once and reused, so its Tick handler is attached a
						// single time.
						if (this.blinkTimer == null)
						{
							this.blinkTimer = new System.Windows.Forms.Timer();
							this.blinkTimer.Interval = 100;
							this.blinkTimer.Tick += new EventHandler(this.OnHoldTimerTick);
						}
						this.heldKey = e.KeyCode;
						this.blinkTimer.Enabled = true;
					}
				}
				else if (base.IsDecreaseKey(e.KeyCode))
				{
					if ((this.captionProvider == null) || this.captionProvider.Enabled)
					{
						e.Handled = true;
						if (this.blinkTimer == null)
						{
							this.blinkTimer = new System.Windows.Forms.Timer();
							this.blinkTimer.Interval = 100;
							this.blinkTimer.Tick += new EventHandler(this.OnHoldTimerTick);
						}
						this.heldKey = e.KeyCode;
						this.blinkTimer.Enabled = true;
					}
				}
				else if (base.IsPreviousKey(e.KeyCode))
				{
					if (this.editPanel.Enabled)
					{
						this.OnPreviousClick(null, null);
					}
				}
				else if (base.IsNextKey(e.KeyCode))
				{
					if (this.editPanel.Enabled)
					{
						this.OnNextClick(null, null);
					}
				}
				else if (base.IsEnterKey(e.KeyCode))
				{
					if (this.editPanel.Enabled)
					{
						// When read-only, Enter cycles the alignment. If alignment is 0 and
						// wrapMode is not, alignment takes wrapMode's value. If alignment is not
						// 0, it is reset to Default. If both are 0, Enter moves to the next item.
						if (this.isReadOnly)
						{
							if ((this.alignment == 0) && (this.wrapMode != 0))
							{
								this.alignment = this.wrapMode;
								this.ApplyAlignment();
							}
							else if (this.alignment != 0)
							{
								this.alignment = StateKind.Default;
								this.ApplyAlignment();
							}
							else
							{
								this.OnNextClick(null, null);
							}
						}
						else
						{
							// When editable, Enter toggles the job state. From Idle it switches to
							// a non-Idle default state and returns. From any other state it goes
							// back to Idle. When both the current and the default state are Idle,
							// it runs the action instead.
							if (this.session.Settings.Options.CurrentState == JobState.Idle)
							{
								if (this.session.Settings.Options.DefaultState != JobState.Idle)
								{
									this.session.SetState(this.session.Settings.Options.DefaultState);
									this.UpdateToolbar();
									return;
								}
							}
							if (this.session.Settings.Options.CurrentState != JobState.Idle)
							{
								this.session.SetState(JobState.Idle);
								this.UpdateToolbar();
							}
							else
							{
								this.OnActionClick(null, null);
							}
						}
					}
				}
				else if ((DisplayMetrics.Mode == DeviceModel.Keypad) || (DisplayMetrics.Mode == DeviceModel.KeypadWide))
				{
					// Keypad models have no other way to change column, so while editing, Left and
					// Right switch columns and the key is consumed.
					if (this.editPanel.IsEditing)
					{
						if ((e.KeyCode == System.Windows.Forms.Keys.Left) || (e.KeyCode == System.Windows.Forms.Keys.Right))
						{
							this.editPanel.SwitchColumn();
							e.Handled = true;
						}
					}
				}
			}
		}

		private void OnHoldTimerTick(object sender, EventArgs e)
		{
			// Disabling the timer first makes it fire only once, so each key-down gives a single
			// increase or decrease.
			this.blinkTimer.Enabled = false;
			if (base.IsIncreaseKey(this.heldKey))
			{
				this.OnIncreaseClick(null, null);
			}
			else if (base.IsDecreaseKey(this.heldKey))
			{
				this.OnDecreaseClick(null, null);
			}
		}

		private void CommitSelection(object sender, EventArgs e)
		{
			// Any toolbar command counts as user activity for the idle timer.
			this.appHost.Auth.ResetIdleTimer();
			this.commandToolbar.Focus();
			if (this.commandToolbar.SelectedIndex == 0)
			{
				// Slot 0 acts only on tabs 0 and 1. At level 0 it closes the dialog with OK.
				// Deeper, it returns to level 0 and re-enables the controls.
				if ((this.mainTabs.SelectedIndex == 0) || (this.mainTabs.SelectedIndex == 1))
				{
					if (this.navigationLevel == 0)
					{
						base.DialogResult = System.Windows.Forms.DialogResult.OK;
						base.Close();
						return;
					}
					this.navigationLevel = 0;
					this.ShowMainLevel();
					this.SetControlsEnabled(true);
					this.RefreshCommands();
					return;
				}
			}
			else if (this.commandToolbar.SelectedIndex == 1)
			{
				this.ShowActionMenu();
				this.RefreshCommands();
			}
			else if (((this.commandToolbar.SelectedIndex == 2) || (this.commandToolbar.SelectedIndex == 3)) && ((this.mainTabs.SelectedIndex == 0) || (this.mainTabs.SelectedIndex == 1)))
			{
				// Passes true for slot 3 and false for slot 2.
				this.MovePage((this.commandToolbar.SelectedIndex == 3), false);
			}
		}

		private void OnTabChanged(object sender, EventArgs e)
		{
			// Tab indices above 1 change nothing here.
			if ((this.mainTabs.SelectedIndex == 0) || (this.mainTabs.SelectedIndex == 1))
			{
				if (this.primaryTable != null)
				{
					this.primaryTable.Visible = false;
				}
				if (this.mainTabs.SelectedIndex == 0)
				{
					// ApplyViewState reads this flag to decide whether to activate the view, so it
					// must be set first.
					this.isCompact2 = true;
					// An empty control collection means the tab has never been shown. The layout
					// and colours are built only then, and later visits just refresh.
					if (this.listTab.Controls.Count == 0)
					{
						this.BuildLayout();
						ApplyColors();
						this.UpdateToolbar();
					}
					this.ApplyViewState(true);
					this.RefreshCommands();
					return;
				}
				this.isCompact2 = false;
				if (this.detailTab.Controls.Count == 0)
				{
					this.BuildDetailLayout();
					ApplyColors();
					this.UpdateToolbar();
					// The detail list is filled only when its layout is first built.
					this.FillList(false);
				}
				this.RefreshCommands();
			}
		}

		private void ApplyViewState(bool direct)
		{
			if (DisplayMetrics.IsPortrait)
			{
				// Portrait uses the screen's own back button. Otherwise the caption provider's
				// back button is used, so captionProvider must exist in that mode.
				this.appHost.Auth.AttachView(this.contentPanel, this.prevButton, this.activeField, new EventHandler(this.OnBackClick));
			}
			else
			{
				this.appHost.Auth.AttachView(this.contentPanel, this.captionProvider.BackButton, this.activeField, new EventHandler(this.OnBackClick));
			}
			// A direct fill suppresses the grid by clearing showGrid during FillList. Otherwise
			// the fill is batched between BeginUpdate and EndUpdate.
			if (direct)
			{
				this.showGrid = false;
				this.FillList(true);
				this.showGrid = true;
			}
			else
			{
				this.appHost.Auth.BeginUpdate();
				this.FillList(true);
				this.appHost.Auth.EndUpdate();
			}
			this.appHost.Auth.BeginUpdate();
			this.showGrid = false;
			// The account name is shown only when the receiver is connected and a current or
			// cached user exists. Otherwise the empty-selection caption is shown.
			if (NavigationForm.Instance.Receiver.IsConnected)
			{
				if (this.appHost.Auth.HasUser || this.appHost.Auth.HasCachedUser)
				{
					this.activeField.Text = this.appHost.Auth.Account.DisplayName;
				}
				else
				{
					this.activeField.Text = this.emptySelection.Caption;
				}
			}
			else
			{
				this.activeField.Text = this.emptySelection.Caption;
			}
			this.showGrid = true;
			this.appHost.Auth.EndUpdate();
			if (this.isCompact2)
			{
				this.appHost.Auth.Activate();
			}
		}

		private void OnDelayTimerTick(object sender, EventArgs e)
		{
			// Disabling the timer first makes the startup load run once each time the timer is
			// enabled.
			this.autoSaveTimer.Enabled = false;
			this.StartupLoad();
		}

		private void StartupLoad()
		{
			// The dataLoaded flag limits NavigationForm.Initialize to one call, and only once the
			// receiver is connected. A call made while disconnected leaves it for a later call.
			if (!this.dataLoaded && NavigationForm.Instance.Receiver.IsConnected)
			{
				this.dataLoaded = true;
				NavigationForm.Initialize();
			}
			// Pushes the stored auto-record and interval settings into the session before
			// listening for observations.
			this.session.SetAutoRecord(this.session.Settings.Options.AutoRecord);
			this.session.SetInterval(this.session.Settings.Options.Interval);
			this.session.ObservationReceived += new ObservationCallback(this.OnObservation);
			this.RefreshView(true);
		}

		private void OnRefreshTick(object sender, EventArgs e)
		{
			Measurement current = this.session.CurrentReading;
			if (current.IsValid)
			{
				this.UpdateReadings();
				if (this.session.GetRecordMode() == RecordMode.Continuous)
				{
					if (this.session.IsRunning)
					{
						Measurement reference = this.session.ReferenceReading;
						if (reference.IsValid)
						{
							Measurement latest = this.session.ReferenceReading;
							// A position is drawn only while continuous recording is running and
							// the reference reading is valid and above zero.
							if (latest.Value > 0.0)
							{
								this.isAnimating = true;
								this.currentValue = this.session.CurrentReading.Value;
								this.previousValue = this.session.PreviousReading.Value;
								this.minPoint = this.session.ReferenceReading;
								Point2D position;
								Point2D lowerBound;
								Point2D upperBound;
								// When no position can be found the marker is cleared. When there
								// is a target, its location is drawn along with the position.
								if (this.TryGetPosition(this.GetCurrentTarget(), out position, out lowerBound, out upperBound))
								{
									if (this.appHost.Auth.Target != null)
									{
										this.contentPanel.ShowPositionWithTarget(position.X, position.Y, 0.0, true, false, this.appHost.Auth.Target.Location.X, this.appHost.Auth.Target.Location.Y);
									}
									else
									{
										this.contentPanel.ShowPosition(position.X, position.Y, 0.0, true, false);
									}
								}
								else
								{
									this.contentPanel.ClearPosition();
								}
							}
						}
					}
				}
			}
			else
			{
				this.ClearReadings();
			}
			if ((this.pageCursor != null) && this.pageCursor.Visible)
			{
				// The counter cycles through 0 to 10: a value of 10 becomes 11 % 11 = 0. Only one
				// indicator advances per tick, and pageCursor takes priority.
				this.pageCursor.Value = (this.pageCursor.Value + 1) % 11;
			}
			else if ((this.pageSource != null) && this.pageSource.Visible)
			{
				this.pageSource.Value = (this.pageSource.Value + 1) % 11;
			}
			if (this.filterMode != null)
			{
				this.filterMode.Advance();
			}
			this.editPanel.UpdateStatus();
		}

		private void ReleaseResources()
		{
			// Stops the pending delay timer so the startup load cannot fire after release.
			if (this.autoSaveTimer != null)
			{
				if (this.autoSaveTimer.Enabled)
				{
					this.autoSaveTimer.Enabled = false;
				}
			}
			if (this.selectedRange != null)
			{
				this.selectedRange.Dispose();
				// The field is cleared after disposal so a second call skips it.
				this.selectedRange = null;
			}
			if (this.contentPanel != null)
			{
				this.contentPanel.ReleaseImages();
			}
			this.StopUpdates(true);
			if (this.session.IsRunning)
			{
				this.session.Stop();
			}
		}
	}
}
