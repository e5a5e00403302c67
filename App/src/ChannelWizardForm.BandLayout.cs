/*
 * Builds and fills one page of a wizard: a panel with a name box and three linked drop-down lists
 * (category, start entry and end entry), each refilled from ItemStorage when the one before it
 * changes. BuildLayout2 creates the controls and restores saved values from settings, lowBandStart
 * and lowBandEnd. The restore works through the change handlers: choosing a category runs
 * OnSourceChanged, which fills the start list and selects its first item, and that selection runs
 * OnItemChanged, which fills the end list. The controls live in fields shared by all three
 * methods, so the handlers assume BuildLayout2 has already built them.
 */
#region Using Directives

using System;
using System.Collections;
using System.Drawing;

#endregion

namespace App {
    /// <summary>
    /// The band page of the channel wizard: a name, a category and the
    /// start and end entries taken from the stored item lists.
    /// </summary>
    internal sealed partial class ChannelWizardForm : ScreenBase {

        /// <summary>
        /// Build the band page (when asked to) and restore the previous
        /// selections, then give the focus to the band selector.
        /// </summary>
        /// <param name="create">Build the controls of the page?</param>
        void BuildLayout2(bool create) {
            if (create) {
                // Every position and size is a multiple of this factor; with a factor of 2 the
                // panel sits 4 pixels in from the page edge and is 312 pixels tall.
                int margin = DisplayMetrics.Factor;

                Rectangle r = introPage.ClientRectangle;
                introPage.BackColor = ScreenBase.DefaultBackground;

                bandLabel = new GroupPanel();
                bandLabel.Location = new Point(margin*2, r.Top+margin*2);
                bandLabel.Size = new Size(r.Width-margin*4, margin*156);
                // From here on r is the panel's own client area, so inner widths follow the panel
                // rather than the page.
                r = bandLabel.ClientRectangle;

                bandText = new CaptionLabel(true);
                bandText.Location = new Point(margin*6, margin*6);
                bandText.Size = new Size(margin*120, margin*16);
                bandText.Text = resourceStrings[15];

                bandSelector = new InputBox(bandText);
                bandSelector.Location = new Point(margin*6, margin*24);
                // This leaves six units of inset on each side: a width of W-12 starting at x 6
                // ends at W-6.
                bandSelector.Size = new Size(r.Width-margin*12, margin*24);
                bandSelector.Text = "";

                applyButton = new CaptionLabel(true);
                // Each caption sits four units below the list beside it (62 against 58), and the
                // later rows repeat this offset.
                applyButton.Location = new Point(margin*6, margin*62);
                applyButton.Size = new Size(margin*76, margin*16);
                applyButton.Text = resourceStrings[16];
                applyButton.Enabled = controlsEnabled;

                bandLowValue = new AmountComboBox();
                bandLowValue.Location = new Point(margin*82, margin*58);
                // The right column starts at 82 and is W-88 wide, so it ends at W-6, the same
                // right inset as the name box.
                bandLowValue.Size = new Size(r.Width-margin*88, margin*24);
                bandLowValue.Items.Add(resourceStrings[17]);
                bandLowValue.Items.Add(resourceStrings[18]);
                // This handler is wired before the selection below is restored, so setting
                // SelectedIndex there goes through OnSourceChanged.
                bandLowValue.SelectedIndexChanged += new EventHandler(OnSourceChanged);
                bandLowValue.Enabled = controlsEnabled;

                bandHighText = new CaptionLabel(true);
                bandHighText.Location = new Point(margin*6, margin*96);
                bandHighText.Size = new Size(margin*76, margin*16);
                bandHighText.Text = resourceStrings[19];
                bandHighText.Enabled = controlsEnabled;

                bandHighValue = new AmountComboBox();
                bandHighValue.Location = new Point(margin*82, margin*92);
                bandHighValue.Size = new Size(r.Width-margin*88, margin*24);
                bandHighValue.SelectedIndexChanged += new EventHandler(OnItemChanged);
                bandHighValue.Enabled = controlsEnabled;

                bandStepText = new CaptionLabel(true);
                bandStepText.Location = new Point(margin*6, margin*130);
                bandStepText.Size = new Size(margin*76, margin*16);
                bandStepText.Text = resourceStrings[20];
                bandStepText.Enabled = controlsEnabled;

                bandStepValue = new AmountComboBox();
                bandStepValue.Location = new Point(margin*82, margin*126);
                bandStepValue.Size = new Size(r.Width-margin*88, margin*24);
                bandStepValue.Enabled = controlsEnabled;

                bandLabel.Controls.Add(bandText);
                bandLabel.Controls.Add(bandSelector);
                bandLabel.Controls.Add(applyButton);
                bandLabel.Controls.Add(bandLowValue);
                bandLabel.Controls.Add(bandHighText);
                bandLabel.Controls.Add(bandHighValue);
                bandLabel.Controls.Add(bandStepText);
                bandLabel.Controls.Add(bandStepValue);
                introPage.Controls.Add(bandLabel);

                bandSelector.Text = settings.Name;
                // Beta maps to the second category and every other direction to the first,
                // matching the order in which the two strings were added.
                if (settings.Direction == DirectionKind.Beta) {
                    bandLowValue.SelectedIndex = 1;
                } else {
                    bandLowValue.SelectedIndex = 0;
                }
                // lowBandStart is searched in the start list that the category handler filled.
                // When it is found, selecting it refills the end list through OnItemChanged, so
                // lowBandEnd can only be looked up after that. When it is not found, the first
                // start entry is taken instead.
                int index = bandHighValue.Items.IndexOf(lowBandStart);
                if (index >= 0) {
                    bandHighValue.SelectedIndex = index;
                    index = bandStepValue.Items.IndexOf(lowBandEnd);
                    if (index >= 0) {
                        bandStepValue.SelectedIndex = index;
                    }
                } else {
                    bandHighValue.SelectedIndex = 0;
                }
            }
            // Runs on every call, whether or not the page was just built.
            bandSelector.Focus();
        }

        /// <summary>
        /// Add the stored items of the given kind to the start entry selector.
        /// </summary>
        void PopulateItemCombo(DirectionKind kind) {
            // This method only appends, so the caller must clear the list first. Each stored item
            // is cast to string, so an element of another type throws InvalidCastException.
            ArrayList items = new ArrayList();
            ItemStorage.AddItemsForKind(kind, items);
            foreach (string item in items) {
                bandHighValue.Items.Add(item);
            }
        }

        /// <summary>
        /// The category changed: refill the start entry selector and clear
        /// the end entry selector.
        /// </summary>
        void OnSourceChanged(object sender, EventArgs e) {
            // The end list is cleared too, since its entries belong to the old start entry.
            bandHighValue.Items.Clear();
            bandHighValue.SelectedIndex = -1;
            bandStepValue.Items.Clear();
            bandStepValue.SelectedIndex = -1;
            // Indexes 0 and 1 are the two categories added in BuildLayout2; any other index, such
            // as -1 with nothing selected, falls to Gamma.
            if (bandLowValue.SelectedIndex == 0) {
                PopulateItemCombo(DirectionKind.Alpha);
            } else if (bandLowValue.SelectedIndex == 1) {
                PopulateItemCombo(DirectionKind.Beta);
            } else {
                PopulateItemCombo(DirectionKind.Gamma);
            }
            // With no items, the list keeps its enabled state and nothing is selected; otherwise
            // choosing index 0 runs OnItemChanged to fill the end list.
            if (bandHighValue.Items.Count > 0) {
                bandHighValue.Enabled = controlsEnabled;
                bandHighValue.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The start entry changed: refill the end entry selector with the
        /// items stored for it.
        /// </summary>
        void OnItemChanged(object sender, EventArgs e) {
            ArrayList items = new ArrayList();
            // Only category 0 reads Alpha; every other index, including -1, reads Beta. The start
            // list's current text is the lookup key.
            if (bandLowValue.SelectedIndex == 0) {
                ItemStorage.AddItemsForKey(DirectionKind.Alpha, bandHighValue.Text, items);
            } else {
                ItemStorage.AddItemsForKey(DirectionKind.Beta, bandHighValue.Text, items);
            }
            bandStepValue.Items.Clear();
            bandStepValue.SelectedIndex = -1;
            foreach (string item in items) {
                bandStepValue.Items.Add(item);
            }
            // An empty result leaves the end list empty, unselected and in its previous enabled
            // state.
            if (bandStepValue.Items.Count > 0) {
                bandStepValue.Enabled = controlsEnabled;
                bandStepValue.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Ignores both arguments and does nothing.
        /// </summary>
        void HandleNoOp(object sender, EventArgs e) {
        }
    }
}
