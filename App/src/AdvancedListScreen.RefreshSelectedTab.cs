/*
 * Refreshes only the tab page currently selected in tabControl, choosing a per-tab refresh method
 * by index 0 to 4, while the isLoading flag makes calls arriving during a refresh return without
 * doing anything.
 */
namespace App {
    internal sealed partial class AdvancedListScreen : ScreenBase {
        private void RefreshSelectedTab(bool b) {
            if (!isLoading) {
                isLoading = true;
                // An index outside 0 to 4, such as -1 with no tab selected, refreshes nothing but
                // still sets and clears the flag.
                if (tabControl.SelectedIndex == 0) {
                    // A page whose Tag is null is skipped.
                    if (firstTabPage.Tag != null) {
                        RefreshFirstTab(b);
                    }
                }
                else if (tabControl.SelectedIndex == 1) {
                    // Unlike the other tabs, this refresh receives no b argument.
                    if (secondTabPage.Tag != null) {
                        RefreshSecondTab();
                    }
                }
                else if (tabControl.SelectedIndex == 2) {
                    if (tabPageThird.Tag != null) {
                        RefreshThirdTab(b);
                    }
                }
                else if (tabControl.SelectedIndex == 3) {
                    if (fourthTabPage.Tag != null) {
                        RefreshFourthTab(b);
                    }
                }
                else if (tabControl.SelectedIndex == 4) {
                    if (fifthTabPage.Tag != null) {
                        RefreshFifthTab(b);
                    }
                }
                // Clearing the flag lets the next call refresh again.
                isLoading = false;
            }
        }
    }
}
