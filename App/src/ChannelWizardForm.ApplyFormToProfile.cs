/*
 * Copies the wizard's control values into an OptionsContext profile in a single call to
 * ApplyFormToProfile. It writes the band label, direction and storage mode first, then the device
 * identity. It then resets most correction fields to defaults and lets the storage mode choose
 * which controls fill them in: the Internal/External modes, groups one and two, or groups three
 * and four, each split further by network, radio or serial source. GpsFix options and the step
 * entry come last. Controls that can be null are checked first, so the matching parts of the
 * profile keep their earlier values when a control is absent.
 */
using System;
using System.Windows.Forms;
using Resco.Controls.AdvancedComboBox;

namespace App
{
	internal sealed partial class ChannelWizardForm : ScreenBase
	{
		/// <summary>
		/// Writes the form into profile b in place and returns nothing. It also records the current
		/// band start and end texts in the form's own fields, so calling it changes form state as
		/// well as the profile.
		/// </summary>
		private void ApplyFormToProfile(OptionsContext b)
		{
			// When the label is blank or whitespace, it is rebuilt from the high value, the
			// separator from Strings.Get(6642), and the step value. For example, with texts A and
			// B the label becomes A, then that separator, then B. The rebuilt text is also shown
			// in the selector.
			if (this.bandSelector.Text.Trim().Length == 0)
			{
				this.bandSelector.Text = this.bandHighValue.Text + Strings.Get(6642) + this.bandStepValue.Text;
			}
			b.BandLabel = this.bandSelector.Text;
			// Only index 1 gives Beta; index 0 and no selection (-1) both give Alpha.
			if (this.bandLowValue.SelectedIndex == 1)
			{
				b.Direction = DirectionKind.Beta;
			}
			else
			{
				b.Direction = DirectionKind.Alpha;
			}
			b.Storage = this.bandMode;
			// These two fields keep the last band texts applied, outside the profile.
			this.lowBandStart = this.bandHighValue.Text;
			this.lowBandEnd = this.bandStepValue.Text;

			// Without this combo the device block is not touched and keeps whatever b already
			// held.
			if (this.regionValue != null)
			{
				// Index 1 means a typed name. The name comes from the note control's text, and the
				// name, address and pin of any listed device are cleared.
				if (this.regionValue.SelectedIndex == 1)
				{
					b.Device.ManualName = this.regionNoteValue.Text;
					b.Device.Name = "";
					b.Device.Address = "";
					b.Device.Pin = "";
				}
				else
				{
					b.Device.ManualName = "";
					// The last entry of the list is treated like no selection. Only real entries
					// index into selectedChannels, whose order must match the combo's items.
					if (this.regionNoteValue.SelectedIndex >= 0 && this.regionNoteValue.SelectedIndex < this.regionNoteValue.Items.Count - 1)
					{
						b.Device.Name = this.regionNoteValue.Text;
						ItemRecord record = (ItemRecord)this.selectedChannels[this.regionNoteValue.SelectedIndex];
						string address = record.Address;
						// A 12-character address is split into six pairs joined by the string from
						// Strings.Get(17951). For example, 001122334455 becomes 00, sep, 11, sep,
						// 22 and so on up to 55. Addresses of any other length are stored
						// unchanged.
						if (record.Address.Length == 12)
						{
							string[] parts = new string[11];
							parts[0] = address.Substring(0, 2);
							parts[1] = Strings.Get(17951);
							parts[2] = address.Substring(2, 2);
							parts[3] = Strings.Get(17951);
							parts[4] = address.Substring(4, 2);
							parts[5] = Strings.Get(17951);
							parts[6] = address.Substring(6, 2);
							parts[7] = Strings.Get(17951);
							parts[8] = address.Substring(8, 2);
							parts[9] = Strings.Get(17951);
							parts[10] = address.Substring(10, 2);
							address = string.Concat(parts);
						}
						b.Device.Address = address;
						b.Device.Pin = record.Pin;
					}
					else
					{
						b.Device.Name = "";
						b.Device.Address = "";
						b.Device.Pin = "";
					}
				}
			}

			// Resetting here means each branch below only has to set the fields it owns. Whatever
			// a branch leaves alone ends up as these defaults, for example the RTCM3 format when
			// no caption matches. HighBand and ReviewEnabled are not reset here.
			b.Correction.Source = PageKind.None;
			b.Correction.Server.Clear();
			b.Correction.Stream.Clear();
			b.Correction.StreamName = "";
			b.Correction.Format = CorrectionFormat.RTCM3;
			b.Correction.Status = DeviceStatus.Default;
			b.Correction.Channel = 1;
			b.Correction.PortEnabled = false;
			b.Correction.PortMode = PortMode.None;
			b.Correction.Protocol = 0;
			b.Correction.Spacing = 0;
			b.Correction.Tracking = TrackingStatus.None;
			b.Correction.Mode = 0;
			b.Correction.ChannelList = "";
			b.Correction.Parameter = "";
			b.Correction.LowBand = 0;
			b.Correction.BaudRate = 38400;
			// With no toggle, HighBand keeps its previous value in b.
			if (this.highBandToggle != null)
			{
				b.Correction.HighBand = this.highBandToggle.Checked;
			}

			// Computed once. The Internal/External branch and the group three/four branch use it;
			// groups one and two read channelValue's index instead.
			PageKind pageKind = this.GetSelectedPageKind();
			// Here Source takes the selected page kind even when no server or stream gets copied.
			if (b.Storage == ItemStorage.Internal || b.Storage == ItemStorage.External)
			{
				b.Correction.Source = pageKind;
				if (this.channelValue != null)
				{
					if (this.channelValue.SelectedIndex == 1 && this.setupValue.SelectedIndex >= 0 && this.setupUnitValue.SelectedIndex >= 0)
					{
						// The selected indexes are used directly as positions in skippedChannels
						// and pendingChannels, so each list must be in the same order as its
						// combo.
						b.Correction.Server.CopyFrom((FlagItemRecord)this.skippedChannels[this.setupValue.SelectedIndex]);
						b.Correction.Stream.CopyFrom((PageEntry)this.pendingChannels[this.setupUnitValue.SelectedIndex]);
						b.Correction.StreamName = this.setupPicker.Text;
						// The format is found by comparing the summary text with the caption
						// fields. Only six captions are recognised in this branch, and any other
						// text keeps the RTCM3 default.
						if (this.summaryValue.Text == introTitle)
						{
							b.Correction.Format = CorrectionFormat.RTCM3;
						}
						else if (this.summaryValue.Text == introBody)
						{
							b.Correction.Format = CorrectionFormat.RTCM2;
						}
						else if (this.summaryValue.Text == regionTitle)
						{
							b.Correction.Format = CorrectionFormat.RTCA;
						}
						else if (this.summaryValue.Text == regionBody)
						{
							b.Correction.Format = CorrectionFormat.CMRPLUS;
						}
						else if (this.summaryValue.Text == channelTitle)
						{
							b.Correction.Format = CorrectionFormat.CMR;
						}
						else if (this.summaryValue.Text == channelBody)
						{
							b.Correction.Format = CorrectionFormat.DGPS;
						}
					}
				}
			}
			else if (ItemStorage.IsGroupOne(b.Storage) || ItemStorage.IsGroupTwo(b.Storage))
			{
				// For these groups, channelValue index 2 or 4 means a network source, 1 means
				// radio and 3 means serial. Both the server and stream selections are required
				// before the network case applies.
				if (this.channelValue != null && (this.channelValue.SelectedIndex == 2 || this.channelValue.SelectedIndex == 4) && this.setupValue.SelectedIndex >= 0 && this.setupUnitValue.SelectedIndex >= 0)
				{
					if (this.channelValue.SelectedIndex == 4)
					{
						b.Correction.Source = PageKind.Modem;
					}
					else
					{
						b.Correction.Source = PageKind.Internet;
					}
					b.Correction.Server.CopyFrom((FlagItemRecord)this.skippedChannels[this.setupValue.SelectedIndex]);
					b.Correction.Stream.CopyFrom((PageEntry)this.pendingChannels[this.setupUnitValue.SelectedIndex]);
					b.Correction.StreamName = this.setupPicker.Text;
					if (this.summaryValue.Text == introTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCM3;
					}
					else if (this.summaryValue.Text == introBody)
					{
						b.Correction.Format = CorrectionFormat.RTCM2;
					}
					else if (this.summaryValue.Text == regionTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCA;
					}
					else if (this.summaryValue.Text == regionBody)
					{
						b.Correction.Format = CorrectionFormat.CMRPLUS;
					}
					else if (this.summaryValue.Text == channelTitle)
					{
						b.Correction.Format = CorrectionFormat.CMR;
					}
					else if (this.summaryValue.Text == channelBody)
					{
						b.Correction.Format = CorrectionFormat.DGPS;
					}
					else if (this.summaryValue.Text == helpText)
					{
						b.Correction.Format = CorrectionFormat.AlrinorProprietary;
					}
					else if (this.summaryValue.Text == cancelText)
					{
						b.Correction.Format = CorrectionFormat.NOVATELX;
					}
					else if (this.summaryValue.Text == backText)
					{
						b.Correction.Format = CorrectionFormat.RTCM3MSM;
					}
					// The output port is read only when its combo is visible and neither the
					// chosen format nor the copied stream's format is None. In every other case
					// the port is switched off.
					if (this.summaryCountValue.Visible && b.Correction.Format == CorrectionFormat.None && b.Correction.Stream.Format == CorrectionFormat.None)
					{
						// Index 0 disables the port. Indexes 1 to 3 map to ports 1 to 3, and
						// anything else gives no port.
						b.Correction.PortEnabled = (this.summaryCountValue.SelectedIndex > 0);
						if (this.summaryCountValue.SelectedIndex == 1)
						{
							b.Correction.PortMode = PortMode.Port1;
						}
						else if (this.summaryCountValue.SelectedIndex == 2)
						{
							b.Correction.PortMode = PortMode.Port2;
						}
						else if (this.summaryCountValue.SelectedIndex == 3)
						{
							b.Correction.PortMode = PortMode.Port3;
						}
						else
						{
							b.Correction.PortMode = PortMode.None;
						}
					}
					else
					{
						b.Correction.PortEnabled = false;
						b.Correction.PortMode = PortMode.None;
					}
				}
				else if (this.channelValue != null && this.channelValue.SelectedIndex == 1)
				{
					b.Correction.Source = PageKind.Radio;
					if (this.reviewValue.SelectedIndex >= 0)
					{
						// The channel is one-based, so the first item gives channel 1. With no
						// selection the default of 1 from the reset remains.
						b.Correction.Channel = (short)(this.reviewValue.SelectedIndex + 1);
					}
					if (this.channelNoteValue.SelectedIndex >= 0)
					{
						b.Correction.Protocol = (short)this.channelNoteValue.SelectedIndex;
					}
					if (this.channelSpacingValue.SelectedIndex >= 0)
					{
						b.Correction.Spacing = (short)this.channelSpacingValue.SelectedIndex;
					}
					// LowBand is stored as 1 or 0, not as a bool.
					if (this.lowBandToggle.Checked)
					{
						b.Correction.LowBand = 1;
					}
					else
					{
						b.Correction.LowBand = 0;
					}
					// Joins the Tag of every item except the last, with the Strings.Get(1473)
					// separator placed only between entries. With four items, the tags of items 0,
					// 1 and 2 are joined, with two separators and none at the end.
					string channels = "";
					for (int i = 0; i < this.reviewValue.Items.Count - 1; i++)
					{
						channels += this.reviewValue.Items[i].Tag;
						if (i < this.reviewValue.Items.Count - 2)
						{
							channels += Strings.Get(1473);
						}
					}
					b.Correction.ChannelList = channels;
					if (this.finishTitleValue.Text == introTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCM3;
					}
					else if (this.finishTitleValue.Text == introBody)
					{
						b.Correction.Format = CorrectionFormat.RTCM2;
					}
					else if (this.finishTitleValue.Text == regionTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCA;
					}
					else if (this.finishTitleValue.Text == regionBody)
					{
						b.Correction.Format = CorrectionFormat.CMRPLUS;
					}
					else if (this.finishTitleValue.Text == channelTitle)
					{
						b.Correction.Format = CorrectionFormat.CMR;
					}
					else if (this.finishTitleValue.Text == channelBody)
					{
						b.Correction.Format = CorrectionFormat.DGPS;
					}
					else if (this.finishTitleValue.Text == helpText)
					{
						b.Correction.Format = CorrectionFormat.AlrinorProprietary;
					}
					else if (this.finishTitleValue.Text == cancelText)
					{
						b.Correction.Format = CorrectionFormat.NOVATELX;
					}
					else if (this.finishTitleValue.Text == backText)
					{
						b.Correction.Format = CorrectionFormat.RTCM3MSM;
					}
					b.Correction.ReviewEnabled = this.reviewToggle.Checked;
					// These two formats take their parameter as free text from the selector. Every
					// other format stores the spinner's value converted to a string.
					if (b.Correction.Format == CorrectionFormat.RTCA || b.Correction.Format == CorrectionFormat.AlrinorProprietary)
					{
						b.Correction.Parameter = this.finishSelector.Text;
					}
					else
					{
						b.Correction.Parameter = this.finishSpinner.Value.ToString();
					}
				}
				else if (this.channelValue != null && this.channelValue.SelectedIndex == 3)
				{
					b.Correction.Source = PageKind.Serial;
					// The baud rate is parsed from the note text, replacing the reset default of
					// 38400.
					b.Correction.BaudRate = DisplayMetrics.ParseNumber(this.reviewNoteValue.Text);
				}
			}
			else if (ItemStorage.IsGroupThree(b.Storage) || ItemStorage.IsGroupFour(b.Storage))
			{
				// Unlike groups one and two, this branch picks the source from
				// GetSelectedPageKind. channelValue is only checked for null.
				if (this.channelValue != null && (pageKind == PageKind.Internet || pageKind == PageKind.Modem) && this.setupValue.SelectedIndex >= 0 && this.setupUnitValue.SelectedIndex >= 0)
				{
					b.Correction.Source = pageKind;
					if (ItemStorage.IsGroupThree(b.Storage))
					{
						b.Correction.Tracking = TrackingStatus.NetworkThree;
					}
					else if (ItemStorage.IsGroupFour(b.Storage))
					{
						b.Correction.Tracking = TrackingStatus.NetworkFour;
					}
					// Mode becomes 3 when index 1 is selected and 2 otherwise, including no
					// selection. The radio branch below uses the same rule.
					if (this.channelCountValue.SelectedIndex == 1)
					{
						b.Correction.Mode = 3;
					}
					else
					{
						b.Correction.Mode = 2;
					}
					b.Correction.Server.CopyFrom((FlagItemRecord)this.skippedChannels[this.setupValue.SelectedIndex]);
					b.Correction.Stream.CopyFrom((PageEntry)this.pendingChannels[this.setupUnitValue.SelectedIndex]);
					b.Correction.StreamName = this.setupPicker.Text;
					// The network case here recognises eight captions; the caption that maps to
					// NOVATELX in groups one and two is not matched.
					if (this.summaryValue.Text == introTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCM3;
					}
					else if (this.summaryValue.Text == introBody)
					{
						b.Correction.Format = CorrectionFormat.RTCM2;
					}
					else if (this.summaryValue.Text == regionTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCA;
					}
					else if (this.summaryValue.Text == regionBody)
					{
						b.Correction.Format = CorrectionFormat.CMRPLUS;
					}
					else if (this.summaryValue.Text == channelTitle)
					{
						b.Correction.Format = CorrectionFormat.CMR;
					}
					else if (this.summaryValue.Text == channelBody)
					{
						b.Correction.Format = CorrectionFormat.DGPS;
					}
					else if (this.summaryValue.Text == helpText)
					{
						b.Correction.Format = CorrectionFormat.AlrinorProprietary;
					}
					else if (this.summaryValue.Text == backText)
					{
						b.Correction.Format = CorrectionFormat.RTCM3MSM;
					}
					// Indexes 1 to 4 map to the four status levels in order. Index 0, no selection
					// and any higher index give Default.
					if (this.summaryNoteValue.SelectedIndex == 1)
					{
						b.Correction.Status = DeviceStatus.Low;
					}
					else if (this.summaryNoteValue.SelectedIndex == 2)
					{
						b.Correction.Status = DeviceStatus.Medium;
					}
					else if (this.summaryNoteValue.SelectedIndex == 3)
					{
						b.Correction.Status = DeviceStatus.High;
					}
					else if (this.summaryNoteValue.SelectedIndex == 4)
					{
						b.Correction.Status = DeviceStatus.Highest;
					}
					else
					{
						b.Correction.Status = DeviceStatus.Default;
					}
					// Same port rule as groups one and two, here for the network source of groups
					// three and four.
					if (this.summaryCountValue.Visible && b.Correction.Format == CorrectionFormat.None && b.Correction.Stream.Format == CorrectionFormat.None)
					{
						b.Correction.PortEnabled = (this.summaryCountValue.SelectedIndex > 0);
						if (this.summaryCountValue.SelectedIndex == 1)
						{
							b.Correction.PortMode = PortMode.Port1;
						}
						else if (this.summaryCountValue.SelectedIndex == 2)
						{
							b.Correction.PortMode = PortMode.Port2;
						}
						else if (this.summaryCountValue.SelectedIndex == 3)
						{
							b.Correction.PortMode = PortMode.Port3;
						}
						else
						{
							b.Correction.PortMode = PortMode.None;
						}
					}
					else
					{
						b.Correction.PortMode = PortMode.None;
						b.Correction.PortEnabled = false;
					}
				}
				else if (this.channelValue != null && pageKind == PageKind.Radio)
				{
					b.Correction.Source = PageKind.Radio;
					if (ItemStorage.IsGroupThree(b.Storage))
					{
						b.Correction.Tracking = TrackingStatus.RadioThree;
					}
					else if (ItemStorage.IsGroupFour(b.Storage))
					{
						b.Correction.Tracking = TrackingStatus.RadioFour;
					}
					if (this.channelCountValue.SelectedIndex == 1)
					{
						b.Correction.Mode = 3;
					}
					else
					{
						b.Correction.Mode = 2;
					}
					b.Correction.ChannelList = "";
					if (b.Correction.Tracking == TrackingStatus.RadioA || b.Correction.Tracking == TrackingStatus.RadioB || b.Correction.Tracking == TrackingStatus.RadioC)
					{
						int channelIndex = this.reviewValue.SelectedIndex;
						if (channelIndex >= 0 && channelIndex <= 15)
						{
							b.Correction.Channel = (short)(channelIndex * 10 - 80);
						}
						else if (channelIndex == 16)
						{
							b.Correction.Channel = 78;
						}
						else
						{
							b.Correction.Channel = 0;
						}
					}
					else if (b.Correction.Tracking == TrackingStatus.RadioThree || b.Correction.Tracking == TrackingStatus.RadioFour)
					{
						// For these tracking values the channel is the raw zero-based index, with
						// no offset. With no selection the reset value of 1 remains.
						if (this.reviewValue.SelectedIndex >= 0)
						{
							b.Correction.Channel = (short)this.reviewValue.SelectedIndex;
						}
					}
					if (this.finishTitleValue.Text == introTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCM3;
					}
					else if (this.finishTitleValue.Text == introBody)
					{
						b.Correction.Format = CorrectionFormat.RTCM2;
					}
					else if (this.finishTitleValue.Text == regionTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCA;
					}
					else if (this.finishTitleValue.Text == regionBody)
					{
						b.Correction.Format = CorrectionFormat.CMRPLUS;
					}
					else if (this.finishTitleValue.Text == channelTitle)
					{
						b.Correction.Format = CorrectionFormat.CMR;
					}
					else if (this.finishTitleValue.Text == channelBody)
					{
						b.Correction.Format = CorrectionFormat.DGPS;
					}
					else if (this.finishTitleValue.Text == helpText)
					{
						b.Correction.Format = CorrectionFormat.AlrinorProprietary;
					}
					else if (this.finishTitleValue.Text == backText)
					{
						b.Correction.Format = CorrectionFormat.RTCM3MSM;
					}
					b.Correction.ReviewEnabled = this.reviewToggle.Checked;
					if (b.Correction.Format == CorrectionFormat.RTCA || b.Correction.Format == CorrectionFormat.AlrinorProprietary)
					{
						b.Correction.Parameter = this.finishSelector.Text;
					}
					else
					{
						b.Correction.Parameter = this.finishSpinner.Value.ToString();
					}
				}
				else if (this.channelValue != null && pageKind == PageKind.Serial)
				{
					b.Correction.Source = PageKind.Serial;
					b.Correction.Channel = (short)this.reviewValue.SelectedIndex;
					if (this.finishTitleValue.Text == introTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCM3;
					}
					else if (this.finishTitleValue.Text == introBody)
					{
						b.Correction.Format = CorrectionFormat.RTCM2;
					}
					else if (this.finishTitleValue.Text == regionTitle)
					{
						b.Correction.Format = CorrectionFormat.RTCA;
					}
					else if (this.finishTitleValue.Text == regionBody)
					{
						b.Correction.Format = CorrectionFormat.CMRPLUS;
					}
					else if (this.finishTitleValue.Text == channelTitle)
					{
						b.Correction.Format = CorrectionFormat.CMR;
					}
					else if (this.finishTitleValue.Text == channelBody)
					{
						b.Correction.Format = CorrectionFormat.DGPS;
					}
					else if (this.finishTitleValue.Text == helpText)
					{
						b.Correction.Format = CorrectionFormat.AlrinorProprietary;
					}
					else if (this.finishTitleValue.Text == backText)
					{
						b.Correction.Format = CorrectionFormat.RTCM3MSM;
					}
					b.Correction.ReviewEnabled = this.reviewToggle.Checked;
					if (b.Correction.Format == CorrectionFormat.RTCA || b.Correction.Format == CorrectionFormat.AlrinorProprietary)
					{
						b.Correction.Parameter = this.finishSelector.Text;
					}
					else
					{
						b.Correction.Parameter = this.finishSpinner.Value.ToString();
					}
				}
			}

			// The offset counts as enabled only if the master toggle is on and at least one angle
			// is non-zero. When it is disabled both angles are stored as 0. For example, toggle on
			// with angles 0 and 15 gives enabled, 0 and 15. Toggle on with both angles 0 gives
			// disabled, 0 and 0.
			if (this.bandMode == ItemStorage.Angular)
			{
				b.GpsFix.OffsetEnabled = this.masterToggle.Checked && (((AngleIndicator)this.leftBadge).Value != 0.0 || ((AngleIndicator)this.endEditor).Value != 0.0);
				b.GpsFix.StartAngle = (b.GpsFix.OffsetEnabled ? ((AngleIndicator)this.leftBadge).Value : 0.0);
				b.GpsFix.EndAngle = (b.GpsFix.OffsetEnabled ? ((AngleIndicator)this.endEditor).Value : 0.0);
			}
			if (this.finishDetailSpinner != null)
			{
				// The spinner value is cast to short before it is stored.
				b.GpsFix.Detail = (short)this.finishDetailSpinner.Value;
			}
			if (this.lowerValue != null)
			{
				// Index 1 gives 200 and index 2 gives 100. Index 0, no selection and any other
				// index give 1000.
				if (this.lowerValue.SelectedIndex == 1)
				{
					b.GpsFix.Interval = 200;
				}
				else if (this.lowerValue.SelectedIndex == 2)
				{
					b.GpsFix.Interval = 100;
				}
				else
				{
					b.GpsFix.Interval = 1000;
				}
			}
			if (this.detailToggleA != null)
			{
				b.GpsFix.OptionA = this.detailToggleA.Checked;
			}
			if (this.detailToggleB != null)
			{
				b.GpsFix.OptionB = this.detailToggleB.Checked;
			}
			if (this.detailToggleC != null)
			{
				b.GpsFix.OptionC = this.detailToggleC.Checked;
			}
			if (this.detailToggleD != null)
			{
				b.GpsFix.OptionD = this.detailToggleD.Checked;
			}
			if (this.reminderCheckBox != null)
			{
				b.GpsFix.ReminderEnabled = this.reminderCheckBox.Checked;
			}
			if (this.reminderComboBox != null)
			{
				int periodIndex = this.reminderComboBox.SelectedIndex;
				// In None mode the index is shifted by two, so the first item (index 0) lands on
				// case 2 and gives 1000. No selection (-1) becomes 1 and gives 1001. Any index
				// that falls outside cases 0 to 8 leaves Period unchanged.
				if (this.bandMode == ItemStorage.None)
				{
					periodIndex += 2;
				}
				switch (periodIndex)
				{
				case 0:
					b.GpsFix.Period = 1002;
					break;
				case 1:
					b.GpsFix.Period = 1001;
					break;
				case 2:
					b.GpsFix.Period = 1000;
					break;
				case 3:
					b.GpsFix.Period = 1;
					break;
				case 4:
					b.GpsFix.Period = 2;
					break;
				case 5:
					b.GpsFix.Period = 5;
					break;
				case 6:
					b.GpsFix.Period = 10;
					break;
				case 7:
					b.GpsFix.Period = 30;
					break;
				case 8:
					b.GpsFix.Period = 60;
					break;
				}
			}

			// The reminder is cleared first. Only groups two, three and four, and only when the
			// combo exists, can set it to Before or After. Every other storage mode ends with
			// None.
			b.GpsFix.Reminder = ReminderType.None;
			if (this.optionComboBox != null)
			{
				if (ItemStorage.IsGroupThree(b.Storage) || ItemStorage.IsGroupFour(b.Storage))
				{
					if (this.optionComboBox.SelectedIndex == 1)
					{
						b.GpsFix.Reminder = ReminderType.Before;
					}
					else if (this.optionComboBox.SelectedIndex == 2)
					{
						b.GpsFix.Reminder = ReminderType.After;
					}
					else
					{
						b.GpsFix.Reminder = ReminderType.None;
					}
				}
				else if (ItemStorage.IsGroupTwo(b.Storage))
				{
					if (this.optionComboBox.SelectedIndex == 1)
					{
						b.GpsFix.Reminder = ReminderType.Before;
					}
					else if (this.optionComboBox.SelectedIndex == 2)
					{
						b.GpsFix.Reminder = ReminderType.After;
					}
					else
					{
						b.GpsFix.Reminder = ReminderType.None;
					}
				}
			}

			// The step entry takes its label from the text control and its height from the grid
			// editor's value. Both offsets are reset to zero each time.
			if (this.stepValue != null)
			{
				b.Step.Label = this.stepValue.Text;
				b.Step.OffsetX = 0.0;
				b.Step.OffsetY = 0.0;
				b.Step.Height = ((IValueEditor)this.stepGrid).Value;
			}
		}
	}
}
