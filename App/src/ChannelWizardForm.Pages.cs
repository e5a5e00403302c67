using System;
using System.Collections;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>
    /// The rest of the channel wizard: the page changes (next follows the routes back retraces),
    /// the page kind the correction source leads to, and the pages the other parts do not build:
    /// the Bluetooth device (region page), the correction source (band page), the radio or serial
    /// link (setup page) and the antenna step (finish page), with the lists the channel page and
    /// the fix page fill. The last next writes the pages into the profile (ApplyFormToProfile).
    /// </summary>
    internal sealed partial class ChannelWizardForm : ScreenBase
    {
        private static readonly string[] BaudRates = { "9600", "19200", "38400", "57600", "115200" };

        private void OnTabChanged(object sender, EventArgs e)
        {
            int page = wizardTabs.SelectedIndex;
            ResetSoftKeys();
            Subtitle = resourceStrings[65 + Math.Max(0, page)];
            RightButtonText = page == TabIndexFinish ? resourceStrings[62] : resourceStrings[61];
            switch (page)
            {
                case TabIndexStart:
                    BuildLayout2(introPage.Controls.Count == 0);
                    break;
                case TabIndexRegion:
                    BuildRegionPage(regionPage.Controls.Count == 0);
                    break;
                case TabIndexBand:
                    BuildBandPage(bandPage.Controls.Count == 0);
                    break;
                case TabIndexChannel:
                    BuildLayout3(channelPage.Controls.Count == 0);
                    break;
                case TabIndexSetup:
                    BuildSetupPage(setupPage.Controls.Count == 0);
                    break;
                case TabIndexReview:
                    BuildLayout(pageHost.Controls.Count == 0);
                    break;
                case TabIndexSummary:
                    InitializeControls(summaryPage.Controls.Count == 0);
                    break;
                case TabIndexFinish:
                    BuildFinishPage(finishPage.Controls.Count == 0);
                    break;
            }
        }

        /// <summary>
        /// The next button: the first page sets the receiver's kind from the chosen list, category
        /// and device; the last writes the pages into the profile, saves it in the settings file
        /// and closes with OK; any other page goes on as back would come back.
        /// </summary>
        private void OnActionClicked(object sender, EventArgs e)
        {
            int page = wizardTabs.SelectedIndex;
            if (page == TabIndexStart)
            {
                bandMode = ItemStorage.FindCode(bandLowValue.SelectedIndex == 1 ? DirectionKind.Beta : DirectionKind.Alpha, bandHighValue.Text, bandStepValue.Text);
            }
            if (page == TabIndexFinish)
            {
                ApplyFormToProfile(settings);
                settings.Save(NavigationForm.StoreDirectory + DataImporter.SettingsFileName);
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            wizardTabs.SelectedIndex = NextPage(page);
        }

        private int NextPage(int page)
        {
            PageKind pageKind = GetSelectedPageKind();
            if (bandMode == ItemStorage.PrimaryKind || bandMode == ItemStorage.SecondaryKind)
            {
                // The internal receiver has no Bluetooth device to choose.
                if (page == TabIndexStart)
                {
                    return bandMode == ItemStorage.PrimaryKind ? TabIndexBand : TabIndexRegion;
                }
                if (page == TabIndexRegion)
                {
                    return TabIndexBand;
                }
                if (page == TabIndexBand)
                {
                    return pageKind == PageKind.ChannelList ? TabIndexChannel : TabIndexReview;
                }
                return page == TabIndexReview ? TabIndexFinish : TabIndexReview;
            }
            if (bandMode == ItemStorage.BasicKind)
            {
                return page == TabIndexStart ? TabIndexReview : TabIndexFinish;
            }
            if (bandMode == ItemStorage.CompactKind)
            {
                return page == TabIndexStart ? TabIndexRegion : TabIndexFinish;
            }
            if (page == TabIndexBand)
            {
                bool groups = ItemStorage.IsGroupOne(bandMode) || ItemStorage.IsGroupTwo(bandMode) || ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode);
                if (groups && (pageKind == PageKind.SetupDefault || pageKind == PageKind.SetupCustom))
                {
                    return TabIndexSetup;
                }
                if (groups && (pageKind == PageKind.ChannelRange || pageKind == PageKind.ChannelList))
                {
                    return TabIndexChannel;
                }
                return TabIndexReview;
            }
            if (page == TabIndexChannel || page == TabIndexSetup)
            {
                return TabIndexReview;
            }
            return page + 1;
        }

        /// <summary>The correction source chosen on the band page: the internal and external
        /// receivers offer none or the internet, the others none, radio, internet, serial port and
        /// modem, in that order.</summary>
        private PageKind GetSelectedPageKind()
        {
            if (channelValue == null)
            {
                return PageKind.None;
            }
            if (bandMode == ItemStorage.Internal || bandMode == ItemStorage.External)
            {
                return channelValue.SelectedIndex == 1 ? PageKind.Internet : PageKind.None;
            }
            switch (channelValue.SelectedIndex)
            {
                case 1:
                    return PageKind.Radio;
                case 2:
                    return PageKind.Internet;
                case 3:
                    return PageKind.Serial;
                case 4:
                    return PageKind.Modem;
                default:
                    return PageKind.None;
            }
        }

        // Rows of a group: a caption at the left and its field from x 92, 34 units apart.

        private static CaptionLabel AddCaption(Control group, int top, string text)
        {
            CaptionLabel caption = new CaptionLabel(true);
            caption.Location = new Point(6 * DisplayMetrics.Factor, (top + 4) * DisplayMetrics.Factor);
            caption.Size = new Size(86 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            caption.Text = text;
            group.Controls.Add(caption);
            return caption;
        }

        private static T AddField<T>(Control group, int top, T field) where T : Control
        {
            field.Location = new Point(92 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            field.Size = new Size(group.ClientRectangle.Width - 98 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            group.Controls.Add(field);
            return field;
        }

        private static ConfirmBox AddToggle(Control group, int top, string text)
        {
            ConfirmBox toggle = new ConfirmBox();
            toggle.Location = new Point(6 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            toggle.Size = new Size(group.ClientRectangle.Width - 12 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            toggle.Text = text;
            group.Controls.Add(toggle);
            return toggle;
        }

        private static GroupPanel AddGroup(Resco.Controls.CommonControls.TabPage page, int top, int rows)
        {
            page.BackColor = ScreenBase.DefaultBackground;
            // A group taller than the page (six rows in landscape) scrolls, as the content panels of the other pages do.
            page.AutoScroll = true;
            GroupPanel group = new GroupPanel();
            group.Location = new Point(2 * DisplayMetrics.Factor, page.ClientRectangle.Top + top + 2 * DisplayMetrics.Factor);
            group.Size = new Size(page.ClientRectangle.Width - 4 * DisplayMetrics.Factor, (rows * 34 + 4) * DisplayMetrics.Factor);
            group.SetDividerPosition(89 * DisplayMetrics.Factor);
            page.Controls.Add(group);
            return group;
        }

        private static void Select(AmountComboBox list, int index)
        {
            list.SelectedIndex = index >= 0 && index < list.Items.Count ? index : (list.Items.Count > 0 ? 0 : -1);
        }

        /// <summary>The Bluetooth device: one kept in the settings file's items (their last entry
        /// chooses none), or a port named by hand.</summary>
        private void BuildRegionPage(bool create)
        {
            if (create)
            {
                regionLabel = AddGroup(regionPage, 0, 2);
                regionText = AddCaption(regionLabel, 6, resourceStrings[35]);
                regionValue = AddField(regionLabel, 6, new AmountComboBox());
                regionValue.Items.Add(resourceStrings[36]);
                regionValue.Items.Add(resourceStrings[37]);
                regionValue.Enabled = controlsEnabled;
                regionNoteText = AddCaption(regionLabel, 40, resourceStrings[39]);
                regionNoteValue = AddField(regionLabel, 40, new AmountComboBox());
                regionNoteValue.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
                regionNoteValue.Enabled = controlsEnabled;
                regionValue.SelectedIndexChanged += OnRegionValueChanged;
                OptionsContext.DeviceSettings device = settings.Device;
                regionValue.SelectedIndex = device.ManualName.Length > 0 ? 1 : 0;
                int index = regionNoteValue.Items.IndexOf(device.ManualName.Length > 0 ? device.ManualName : device.Name);
                if (index >= 0)
                {
                    regionNoteValue.SelectedIndex = index;
                }
            }
            regionValue.Focus();
        }

        private void OnRegionValueChanged(object sender, EventArgs e)
        {
            regionNoteValue.Items.Clear();
            if (regionValue.SelectedIndex == 1)
            {
                foreach (string port in SerialPort.GetPortNames())
                {
                    regionNoteValue.Items.Add(port);
                }
                // A port the profile names that this device does not list is still offered.
                string manual = settings.Device.ManualName;
                if (manual.Length > 0 && regionNoteValue.Items.IndexOf(manual) < 0)
                {
                    regionNoteValue.Items.Add(manual);
                }
            }
            else
            {
                selectedChannels.Clear();
                ItemStorage.LoadItems(NavigationForm.StoreDirectory, selectedChannels);
                foreach (ItemRecord record in selectedChannels)
                {
                    regionNoteValue.Items.Add(record.Name);
                }
                regionNoteValue.Items.Add(resourceStrings[42]);
            }
            Select(regionNoteValue, 0);
        }

        /// <summary>The correction source and, for a radio, its protocol, spacing and band; the
        /// network receivers' mode (groups three and four).</summary>
        private void BuildBandPage(bool create)
        {
            if (create)
            {
                channelLabel = AddGroup(bandPage, 0, 6);
                channelText = AddCaption(channelLabel, 6, resourceStrings[1]);
                channelValue = AddField(channelLabel, 6, new AmountComboBox());
                channelValue.Items.Add(resourceStrings[2]);
                if (bandMode != ItemStorage.Internal && bandMode != ItemStorage.External)
                {
                    channelValue.Items.Add(resourceStrings[3]);
                }
                channelValue.Items.Add(resourceStrings[4]);
                if (bandMode != ItemStorage.Internal && bandMode != ItemStorage.External)
                {
                    channelValue.Items.Add(resourceStrings[5]);
                    channelValue.Items.Add(resourceStrings[6]);
                }
                channelNoteText = AddCaption(channelLabel, 40, resourceStrings[7]);
                channelNoteValue = AddField(channelLabel, 40, new AmountComboBox());
                channelNoteValue.Items.Add(resourceStrings[8]);
                channelNoteValue.Items.Add(resourceStrings[9]);
                channelNoteValue.Items.Add(resourceStrings[10]);
                channelSpacingText = AddCaption(channelLabel, 74, resourceStrings[14]);
                channelSpacingValue = AddField(channelLabel, 74, new AmountComboBox());
                channelSpacingValue.Items.Add(resourceStrings[21]);
                channelSpacingValue.Items.Add(resourceStrings[22]);
                channelCountText = AddCaption(channelLabel, 108, resourceStrings[11]);
                channelCountValue = AddField(channelLabel, 108, new AmountComboBox());
                channelCountValue.Items.Add(resourceStrings[12]);
                channelCountValue.Items.Add(resourceStrings[13]);
                lowBandToggle = AddToggle(channelLabel, 142, resourceStrings[23]);
                highBandToggle = AddToggle(channelLabel, 176, resourceStrings[34]);

                OptionsContext.CorrectionSettings correction = settings.Correction;
                int source = 0;
                if (bandMode == ItemStorage.Internal || bandMode == ItemStorage.External)
                {
                    source = correction.Source == PageKind.Internet ? 1 : 0;
                }
                else if (correction.Source == PageKind.Radio)
                {
                    source = 1;
                }
                else if (correction.Source == PageKind.Internet)
                {
                    source = 2;
                }
                else if (correction.Source == PageKind.Serial)
                {
                    source = 3;
                }
                else if (correction.Source == PageKind.Modem)
                {
                    source = 4;
                }
                channelValue.SelectedIndexChanged += OnChannelValueChanged;
                Select(channelValue, source);
                Select(channelNoteValue, correction.Protocol);
                Select(channelSpacingValue, correction.Spacing);
                Select(channelCountValue, correction.Mode == 3 ? 1 : 0);
                lowBandToggle.Checked = correction.LowBand == 1;
                highBandToggle.Checked = correction.HighBand;
                OnChannelValueChanged(null, null);
            }
            channelValue.Focus();
        }

        /// <summary>Only a radio of groups one and two has a protocol, spacing and band; only the
        /// network receivers of groups three and four a mode.</summary>
        private void OnChannelValueChanged(object sender, EventArgs e)
        {
            bool radio = controlsEnabled && GetSelectedPageKind() == PageKind.Radio && (ItemStorage.IsGroupOne(bandMode) || ItemStorage.IsGroupTwo(bandMode));
            foreach (Control control in new Control[] { channelNoteText, channelNoteValue, channelSpacingText, channelSpacingValue, lowBandToggle })
            {
                control.Enabled = radio;
            }
            bool mode = controlsEnabled && GetSelectedPageKind() != PageKind.None && (ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode));
            channelCountText.Enabled = mode;
            channelCountValue.Enabled = mode;
        }

        /// <summary>
        /// The radio or serial link: the radio's channel (the band's channels, each tagged with
        /// its frequency, and a last entry for none) or the receiver's port, the serial port's baud
        /// rate, the format and its parameter (a number, or a text for RTCA and the proprietary
        /// format). The lists follow the source, so they are filled on every visit.
        /// </summary>
        private void BuildSetupPage(bool create)
        {
            OptionsContext.CorrectionSettings correction = settings.Correction;
            if (create)
            {
                reviewLabel = AddGroup(setupPage, 0, 6);
                reviewText = AddCaption(reviewLabel, 6, resourceStrings[43]);
                reviewValue = AddField(reviewLabel, 6, new AmountComboBox());
                reviewValue.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
                reviewNoteText = AddCaption(reviewLabel, 40, resourceStrings[44]);
                reviewNoteValue = AddField(reviewLabel, 40, new AmountComboBox());
                foreach (string rate in BaudRates)
                {
                    reviewNoteValue.Items.Add(rate);
                }
                finishTitleText = AddCaption(reviewLabel, 74, resourceStrings[46]);
                finishTitleValue = AddField(reviewLabel, 74, new AmountComboBox());
                finishTitleValue.MaxListHeight = 24 * DisplayMetrics.Factor * 5;
                finishText = AddCaption(reviewLabel, 108, resourceStrings[47]);
                finishSpinner = AddField(reviewLabel, 108, new CountField(finishText));
                finishSpinner.Minimum = 0;
                finishSpinner.Maximum = 4095;
                finishNoteText = AddCaption(reviewLabel, 142, resourceStrings[48]);
                finishSelector = AddField(reviewLabel, 142, new InputBox(finishNoteText));
                reviewToggle = AddToggle(reviewLabel, 176, resourceStrings[45]);
                finishTitleValue.SelectedIndexChanged += OnFormatChanged;

                Select(reviewNoteValue, Array.IndexOf(BaudRates, correction.BaudRate.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                reviewToggle.Checked = correction.ReviewEnabled;
                if (correction.Format == CorrectionFormat.RTCA || correction.Format == CorrectionFormat.AlrinorProprietary)
                {
                    finishSelector.Text = correction.Parameter;
                }
                else
                {
                    int number;
                    if (int.TryParse(correction.Parameter, out number) && number >= 0 && number <= 4095)
                    {
                        finishSpinner.Value = number;
                    }
                }
            }

            bool radio = GetSelectedPageKind() == PageKind.Radio;
            int selected = reviewValue.SelectedIndex;
            reviewValue.Items.Clear();
            if (radio)
            {
                foreach (string frequency in (lowBandToggle.Checked ? LowBandChannels : FullBandChannels).Split('|'))
                {
                    Resco.Controls.AdvancedComboBox.ListItem item = new Resco.Controls.AdvancedComboBox.ListItem(frequency);
                    item.Tag = frequency;
                    reviewValue.Items.Add(item);
                }
                reviewValue.Items.Add(resourceStrings[50]);
            }
            else
            {
                reviewValue.Items.Add(resourceStrings[85]);
                reviewValue.Items.Add(resourceStrings[86]);
                reviewValue.Items.Add(resourceStrings[87]);
            }
            if (create)
            {
                // The radio of groups one and two keeps its channel counted from 1.
                bool fromOne = radio && (ItemStorage.IsGroupOne(bandMode) || ItemStorage.IsGroupTwo(bandMode));
                selected = fromOne ? correction.Channel - 1 : correction.Channel;
            }
            Select(reviewValue, selected);
            reviewNoteText.Enabled = !radio;
            reviewNoteValue.Enabled = !radio;

            string format = finishTitleValue.Text;
            PopulateFormats(finishTitleValue);
            int index = finishTitleValue.Items.IndexOf(create ? FormatText(correction.Format) : format);
            Select(finishTitleValue, index);
            OnFormatChanged(null, null);
            reviewValue.Focus();
        }

        private void OnFormatChanged(object sender, EventArgs e)
        {
            bool text = finishTitleValue.Text == regionTitle || finishTitleValue.Text == helpText;
            finishSelector.Enabled = controlsEnabled && text;
            finishSpinner.Enabled = controlsEnabled && !text;
        }

        /// <summary>The antenna step: the receiver's antennas (ItemStorage.FillItems) and the
        /// antenna's height. The antennas follow the receiver, so the list is filled on every visit.</summary>
        private void BuildFinishPage(bool create)
        {
            if (create)
            {
                stepLabel = AddGroup(finishPage, 0, 1);
                stepText = AddCaption(stepLabel, 6, resourceStrings[49]);
                stepValue = AddField(stepLabel, 6, new AmountComboBox());
                gridLabel = AddGroup(finishPage, stepLabel.Bottom, 1);
                AddCaption(gridLabel, 6, resourceStrings[51]);
                stepGrid = AddField(gridLabel, 6, new ValueField());
                ((IValueEditor)stepGrid).Decimals = 3;
                ((IValueEditor)stepGrid).Value = settings.Step.Height;
            }
            string label = create ? settings.Step.Label : stepValue.Text;
            ArrayList antennas = new ArrayList();
            ItemStorage.FillItems(bandMode, antennas);
            stepValue.Items.Clear();
            foreach (BindingData antenna in antennas)
            {
                stepValue.Items.Add(antenna.Name);
            }
            if (label.Length > 0 && stepValue.Items.IndexOf(label) < 0)
            {
                stepValue.Items.Add(label);
            }
            Select(stepValue, stepValue.Items.IndexOf(label));
            stepValue.Focus();
        }

        /// <summary>The offset angles show only for the angular receiver, the detail only for the
        /// receivers of the four groups, which also have the faster intervals.</summary>
        private void UpdateControls()
        {
            generalPanel.Visible = bandMode == ItemStorage.Angular;
            advancedPanel.Top = generalPanel.Visible ? generalPanel.Bottom + 2 * DisplayMetrics.Factor : generalPanel.Top;
            bool groups = ItemStorage.IsGroupOne(bandMode) || ItemStorage.IsGroupTwo(bandMode) || ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode);
            finishDetailText.Visible = groups;
            finishDetailSpinner.Visible = groups;
            lowerValue.Items.Clear();
            lowerValue.Items.Add(resourceStrings[52]);
            if (groups)
            {
                lowerValue.Items.Add(resourceStrings[78]);
                lowerValue.Items.Add(resourceStrings[79]);
            }
        }

        /// <summary>The correction formats in the order ApplyFormToProfile tells them by; the
        /// receivers of groups three and four have no NOVATELX.</summary>
        private void PopulateFormats(AmountComboBox list)
        {
            list.Items.Clear();
            foreach (string text in new[] { introTitle, introBody, regionTitle, regionBody, channelTitle, channelBody, helpText, cancelText, backText })
            {
                if (text != cancelText || !(ItemStorage.IsGroupThree(bandMode) || ItemStorage.IsGroupFour(bandMode)))
                {
                    list.Items.Add(text);
                }
            }
        }

        private string FormatText(CorrectionFormat format)
        {
            switch (format)
            {
                case CorrectionFormat.RTCM2:
                    return introBody;
                case CorrectionFormat.RTCA:
                    return regionTitle;
                case CorrectionFormat.CMRPLUS:
                    return regionBody;
                case CorrectionFormat.CMR:
                    return channelTitle;
                case CorrectionFormat.DGPS:
                    return channelBody;
                case CorrectionFormat.AlrinorProprietary:
                    return helpText;
                case CorrectionFormat.NOVATELX:
                    return cancelText;
                case CorrectionFormat.RTCM3MSM:
                    return backText;
                default:
                    return introTitle;
            }
        }

        // The channel page's lists: the accesses (the settings file's flag items), the casters
        // (its typed items) and the formats.

        private void PopulateSetupValues()
        {
            skippedChannels.Clear();
            ItemStorage.LoadFlagItems(NavigationForm.StoreDirectory, skippedChannels);
            foreach (FlagItemRecord access in skippedChannels)
            {
                setupValue.Items.Add(access.Name);
            }
        }

        private void PopulateSetupUnitValues()
        {
            pendingChannels.Clear();
            ItemStorage.LoadTypedItems(NavigationForm.StoreDirectory, pendingChannels);
            foreach (PageEntry caster in pendingChannels)
            {
                setupUnitValue.Items.Add(caster.Name);
            }
        }

        private void PopulateSummaryValues()
        {
            PopulateFormats(summaryValue);
        }

        /// <summary>A stream is picked only once an access and a caster are chosen.</summary>
        private void OnSetupValueChanged(object sender, EventArgs e)
        {
            setupPicker.Enabled = controlsEnabled && setupValue.SelectedIndex >= 0 && setupUnitValue.SelectedIndex >= 0;
        }

        /// <summary>Another caster has other streams: the one named is dropped.</summary>
        private void OnSetupUnitValueChanged(object sender, EventArgs e)
        {
            setupPicker.Text = "";
            OnSetupValueChanged(sender, e);
        }

        /// <summary>The power-save choice applies only while no format is chosen (ApplyFormToProfile).</summary>
        private void OnSummaryValueChanged(object sender, EventArgs e)
        {
            summaryCountValue.Enabled = summaryValue.SelectedIndex <= 0;
        }

        /// <summary>Picks the stream from the caster's list (PageSelectionForm) over the profile
        /// as the pages so far set it up.</summary>
        private void OnSetupPickerButtonClick(object sender, TouchTextBoxButtonEventArgs e)
        {
            if (setupValue.SelectedIndex < 0 || setupUnitValue.SelectedIndex < 0)
            {
                return;
            }
            // Written as the last next will write the profile: its name (the list is kept under
            // it), the device picked from the list or named by hand, the access and the caster.
            OptionsContext probe = new OptionsContext(true);
            ApplyFormToProfile(probe);
            using (PageSelectionForm form = new PageSelectionForm(probe, false, null))
            {
                if (ScreenBase.ShowModal(form) == DialogResult.OK && form.SelectedName.Length > 0)
                {
                    setupPicker.Text = form.SelectedName;
                }
            }
        }
    }
}
