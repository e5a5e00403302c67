/*
 * Builds the wizard page for receiver and correction setup, then fills it from
 * SettingsRoot.ReceiverOptions. A GroupPanel holds six rows, each a caption and a value control,
 * and sits inside a content panel on channelPage. Once every control exists and is attached, the
 * Populate methods fill three lists, and the stored options are matched to entries. The order
 * matters: each lookup needs its list already filled, and OnSummaryValueChanged runs only after
 * summaryValue has its restored selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;
using Resco.Controls.AdvancedList;
using Microsoft.Win32;
using Resco.Controls.CommonControls;
using System.IO.Ports;

namespace App
{
    internal sealed partial class ChannelWizardForm : ScreenBase
    {
        /// <summary>
        /// Does nothing when b is false, so the page is built only on a call that passes true.
        /// </summary>
        private void BuildLayout3(bool b)
        {
            if (b)
            {
                // bounds starts as the page's client area, which sizes the group panel, and is
                // later reassigned to the group panel's own client area.
                Rectangle bounds = channelPage.ClientRectangle;
                channelPage.BackColor = ScreenBase.DefaultBackground;
                setupPanel = CreateContentPanel(bounds);
                channelPage.Controls.Add(setupPanel);
                setupLabel = new GroupPanel();

                // Sets a 2-unit margin on the left and the top, and takes 4 units from the width
                // so the right margin matches. With Factor 2, a 240-pixel page gives a panel at
                // x=4 that is 232 pixels wide.
                setupLabel.Location = new Point(2 * DisplayMetrics.Factor, bounds.Top + 2 * DisplayMetrics.Factor);
                setupLabel.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, (206) * DisplayMetrics.Factor);
                // 103 is half of the 206-unit height, so the divider falls between the third row,
                // which ends at 74+24=98, and the fourth, which starts at 108.
                setupLabel.SetDividerPosition((103) * DisplayMetrics.Factor);

                // From here on, widths come from the group panel's client area, because the rows
                // are its children and not children of the page.
                bounds = setupLabel.ClientRectangle;

                setupText = new CaptionLabel(true);
                // Every row follows one grid. Captions sit at x=6, are 86 wide and 16 high. Value
                // controls sit at x=92 and fill the width less 98 units, leaving a 6-unit right
                // margin. Each row is 34 units below the one above. The caption is 4 units lower
                // than its 24-high control, so the two line up.
                setupText.Location = new Point(6 * DisplayMetrics.Factor, (10) * DisplayMetrics.Factor);
                setupText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                setupText.Text = resourceStrings[24];

                setupValue = new AmountComboBox();
                setupValue.Location = new Point(92 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
                setupValue.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                // Handlers are attached before the saved selections are restored below. Any change
                // event that the control raises when its selection is set in code will reach them
                // during setup.
                setupValue.SelectedIndexChanged += new EventHandler(OnSetupValueChanged);
                // Caps the drop-down at five 24-unit rows. With Factor 2 that is 240 pixels.
                setupValue.MaxListHeight = ((24) * DisplayMetrics.Factor * 5);

                setupUnitText = new CaptionLabel(true);
                setupUnitText.Location = new Point(6 * DisplayMetrics.Factor, (44) * DisplayMetrics.Factor);
                setupUnitText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                setupUnitText.Text = resourceStrings[25];

                setupUnitValue = new AmountComboBox();
                setupUnitValue.Location = new Point(92 * DisplayMetrics.Factor, (40) * DisplayMetrics.Factor);
                setupUnitValue.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                setupUnitValue.SelectedIndexChanged += new EventHandler(OnSetupUnitValueChanged);
                setupUnitValue.MaxListHeight = ((24) * DisplayMetrics.Factor * 5);

                setupNoteText = new CaptionLabel(true);
                setupNoteText.Location = new Point(6 * DisplayMetrics.Factor, (78) * DisplayMetrics.Factor);
                setupNoteText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                setupNoteText.Text = resourceStrings[26];

                setupPicker = new DomainTextBox();
                setupPicker.Location = new Point((92) * DisplayMetrics.Factor, (74) * DisplayMetrics.Factor);
                setupPicker.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                setupPicker.ButtonType = ButtonDisplayMode.EllipsisButton;
                setupPicker.ButtonClick += new TouchTextBoxButtonEventHandler(OnSetupPickerButtonClick);

                summaryText = new CaptionLabel(true);
                summaryText.Location = new Point(6 * DisplayMetrics.Factor, (112) * DisplayMetrics.Factor);
                summaryText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                summaryText.Text = resourceStrings[27];

                summaryValue = new AmountComboBox();
                summaryValue.Location = new Point(92 * DisplayMetrics.Factor, (108) * DisplayMetrics.Factor);
                summaryValue.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                summaryValue.MaxListHeight = ((24) * DisplayMetrics.Factor * 5);

                summaryValue.SelectedIndexChanged += new EventHandler(OnSummaryValueChanged);

                summaryNoteText = new CaptionLabel(true);
                summaryNoteText.Location = new Point(6 * DisplayMetrics.Factor, (146) * DisplayMetrics.Factor);
                summaryNoteText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                summaryNoteText.Text = resourceStrings[64];

                summaryNoteValue = new AmountComboBox();
                summaryNoteValue.Location = new Point(92 * DisplayMetrics.Factor, (142) * DisplayMetrics.Factor);
                summaryNoteValue.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                summaryNoteValue.MaxListHeight = ((24) * DisplayMetrics.Factor * 5);
                // The five fixed items are listed in the order that the PublishMode block below
                // relies on. Inserting or moving one changes which mode each index stands for.
                int dummy = summaryNoteValue.Items.Add( Strings.Get(59993) );
                dummy = summaryNoteValue.Items.Add(Strings.Get(60008));
                dummy = summaryNoteValue.Items.Add(Strings.Get(60019));
                dummy = summaryNoteValue.Items.Add(Strings.Get(60026));
                dummy = summaryNoteValue.Items.Add(Strings.Get(60033));

                summaryCountText = new CaptionLabel(true);
                summaryCountText.Location = new Point(6 * DisplayMetrics.Factor, (180) * DisplayMetrics.Factor);
                summaryCountText.Size = new Size((86) * DisplayMetrics.Factor, (16) * DisplayMetrics.Factor);
                summaryCountText.Text = resourceStrings[80];

                summaryCountValue = new AmountComboBox();
                summaryCountValue.Location = new Point(92 * DisplayMetrics.Factor, (176) * DisplayMetrics.Factor);
                summaryCountValue.Size = new Size(bounds.Width - (98) * DisplayMetrics.Factor, (24) * DisplayMetrics.Factor);
                // The four items have to stay in this order, since the power-save block at the end
                // selects by index 0 to 3. index is reused later to hold lookup results.
                int index = summaryCountValue.Items.Add(resourceStrings[81]);
                int index3 = summaryCountValue.Items.Add(resourceStrings[82]);
                int index2 = summaryCountValue.Items.Add(resourceStrings[83]);
                     int indexNTS = summaryCountValue.Items.Add(resourceStrings[84]);


                // Added to the group panel and given a selection like the other rows, but not
                // shown.
                summaryCountValue.Visible = false;




                // Only children added to setupLabel are displayed and clipped inside the group
                // panel; the locations above are relative to its client area.
                setupLabel.Controls.Add((Control)this.setupText);
                setupLabel.Controls.Add((Control)this.setupValue);
                setupLabel.Controls.Add((Control)this.setupUnitText);
                setupLabel.Controls.Add((Control)this.setupUnitValue);
                setupLabel.Controls.Add((Control)this.setupNoteText);
                setupLabel.Controls.Add((Control)this.setupPicker);
                setupLabel.Controls.Add((Control)this.summaryText);
                setupLabel.Controls.Add((Control)this.summaryValue);
                   setupLabel.Controls.Add((Control)this.summaryNoteText);
                   setupLabel.Controls.Add((Control)this.summaryNoteValue);
                   setupLabel.Controls.Add((Control)this.summaryCountText);
                   setupLabel.Controls.Add(summaryCountValue);

                setupPanel.Controls.Add((Control)this.setupLabel);


                // Hands the filled panel to ScreenBase.AddContent once all its children are in
                // place.
                base.AddContent(setupPanel);
                // These must run before the lookups below. Until then, nothing in this method has
                // put items in setupValue, setupUnitValue or summaryValue, so every IndexOf would
                // return -1.
                PopulateSetupValues();
                PopulateSetupUnitValues();
                PopulateSummaryValues();


                // If the stored name is not in the list, IndexOf returns -1. The check leaves the
                // current selection unchanged in that case.
                index = setupValue.Items.IndexOf(SettingsRoot.ReceiverOptions.CorrectionSource.sCoordinateSystemName);
                if (index >= 0)
                {
                    setupValue.SelectedIndex = index;
                }

                index = setupUnitValue.Items.IndexOf( 
                       SettingsRoot.ReceiverOptions.BaseStationSource.sCoordinateSystemName);
                if (index >= 0)
                {
                    setupUnitValue.SelectedIndex = index;
                }

                // The datum is shown as free text in the picker box rather than chosen from a
                // list, so any stored name appears as it is.
                setupPicker.Text =
                    SettingsRoot.ReceiverOptions.DatumName;

                // Maps each known BaseCorrectionFormat to the list entry equal to one field's
                // text. For example, RTCM2 selects the entry matching introBody. Unlike the two
                // lookups above, the IndexOf result is assigned without a check against -1.
                if (SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.NO)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(introTitle);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.RTCM2)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(introBody);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.RTCA)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(regionTitle);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.CMRPLUS)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(regionBody);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.CMR)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(channelTitle);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.DGPS)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(channelBody);
                }
                else if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.AlrinorProprietary)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(helpText);
                }
                else  if ( SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.NOVATELX)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(cancelText);
                }
                else if (SettingsRoot.ReceiverOptions.BaseCorrectionFormat ==
                     CorrectionFormat.RTCM3MSM)
                {
                    summaryValue.SelectedIndex = summaryValue.Items.IndexOf(backText);
                }                else
                {
                    // A format with no branch here falls back to the first entry.
                    summaryValue.SelectedIndex = 0;
                }

                // Called directly with null sender and arguments, so the handler must not use
                // either. It runs after the selection above, so it sees the restored value.
                OnSummaryValueChanged(null,null);

                // Maps PublishMode to the fixed items added earlier: OFF gives 1, PUBLISH 2,
                // GPSONLY 3 and GPSONLY2 4. Any other value gives item 0.
                if ((SettingsRoot.ReceiverOptions.PublishMode) ==
                      DeviceStatus.OFF)
                {
                    summaryNoteValue.SelectedIndex = 1;
                }
                else if ((SettingsRoot.ReceiverOptions.PublishMode) ==
                     DeviceStatus.PUBLISH)
                {
                    summaryNoteValue.SelectedIndex = 2;
                }
                else if ((SettingsRoot.ReceiverOptions.PublishMode) ==
                    DeviceStatus.GPSONLY)
                {
                    summaryNoteValue.SelectedIndex = 3;
                }
                else if ((SettingsRoot.ReceiverOptions.PublishMode) ==
                   DeviceStatus.GPSONLY2)
                {
                    summaryNoteValue.SelectedIndex = 4;
                }
                else
                {
                    summaryNoteValue.SelectedIndex = 0;
                }

                // Index 0 is chosen unless power saving is on and the mode is not NONE. Within
                // that case, ON gives 2, STATIC gives 3, and any other mode gives 1. For example,
                // lPowerSave false with mode ON still gives 0.
                if (( SettingsRoot.ReceiverOptions.lPowerSave ) &&
                    SettingsRoot.ReceiverOptions.PowerSaveMode  != PortMode.NONE)
                {
                    if (SettingsRoot.ReceiverOptions.PowerSaveMode == 
                         PortMode.ON)
                    {
                        summaryCountValue.SelectedIndex = 2;
                    }
                    else if (SettingsRoot.ReceiverOptions.PowerSaveMode ==
                       PortMode.STATIC)
                    {
                        summaryCountValue.SelectedIndex = 3;
                    }
                    else
                        summaryCountValue.SelectedIndex = 1;
                }
                else
                {
                    summaryCountValue.SelectedIndex = 0;
                }


            }  // if (b)
        }
    }

}
