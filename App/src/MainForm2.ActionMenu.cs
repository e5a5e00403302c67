/*
 * Builds the main screen's action menu, shows it, and runs the command whose id the user picks.
 * Wide displays get six entries and other displays get five, without the id 4 view entry. Icons
 * come in huge or medium size, depending on DisplayMetrics.UseLargeIcons. The commands open modal
 * screens, remove a selected entry after confirmation, or rearrange the list and detail layout,
 * and several of them then reload contentPanel. ToggleDetailView and SetControlsEnabled both
 * branch on isCompact2 and on orientation, so a change to one layout branch usually needs a
 * matching change in the other method.
 */
using System;
using System.Windows.Forms;
namespace App {
    internal sealed partial class MainForm2 : ScreenBase {
        /// <summary>
        /// Each MenuItem's second argument is a command id, not its array slot. For example,
        /// items[1] carries id 6 (exchange), so the switch below dispatches on ids, and entries can
        /// be reordered without touching it.
        /// </summary>
        private void ShowActionMenu() {
            Resco.Controls.MessageBox.MenuItem[] items;
            // Wide displays need one extra slot for the id 4 entry, whose label and icon follow
            // isCompact2.
            if (DisplayMetrics.IsWide) {
                items = new Resco.Controls.MessageBox.MenuItem[6];
            } else {
                items = new Resco.Controls.MessageBox.MenuItem[5];
            }
            if (DisplayMetrics.IsWide) {
                items[0] = new Resco.Controls.MessageBox.MenuItem(labelTexts[66], 1);
                items[1] = new Resco.Controls.MessageBox.MenuItem(labelTexts[45], 6);
                items[2] = new Resco.Controls.MessageBox.MenuItem(labelTexts[67], 2);
                items[3] = new Resco.Controls.MessageBox.MenuItem(DisplayMetrics.FormatLabel(labelTexts[85]), 3);
                // The same isCompact2 flag that ToggleDetailView branches on chooses the label and
                // icon for id 4.
                if (isCompact2) {
                    items[4] = new Resco.Controls.MessageBox.MenuItem(labelTexts[68], 4);
                } else {
                    items[4] = new Resco.Controls.MessageBox.MenuItem(labelTexts[69], 4);
                }
                items[5] = new Resco.Controls.MessageBox.MenuItem(labelTexts[70], 5);
                if (DisplayMetrics.UseLargeIcons) {
                    items[0].Image = ImageResources4.AddHuge;
                    items[1].Image = ImageResources4.ExchangeHuge;
                    items[2].Image = ImageResources4.ChartHuge;
                    // Gallery images are cast to Bitmap, so if the gallery returned an Image of
                    // another concrete type this explicit cast would throw.
                    items[3].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetHugeImage(19);
                    if (isCompact2) {
                        items[4].Image = ImageResources4.ListViewHuge;
                    } else {
                        items[4].Image = ImageResources4.DetailViewHuge;
                    }
                    items[5].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetHugeImage(25);
                } else {
                    items[0].Image = ImageResources4.AddMedium;
                    items[1].Image = ImageResources4.ExchangeMedium;
                    items[2].Image = ImageResources4.ChartMedium;
                    items[3].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetMediumImage(19);
                    if (isCompact2) {
                        items[4].Image = ImageResources4.ListViewMedium;
                    } else {
                        items[4].Image = ImageResources4.DetailViewMedium;
                    }
                    items[5].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetMediumImage(25);
                }
            } else {
                items[0] = new Resco.Controls.MessageBox.MenuItem(labelTexts[66], 1);
                items[1] = new Resco.Controls.MessageBox.MenuItem(labelTexts[45], 6);
                items[2] = new Resco.Controls.MessageBox.MenuItem(labelTexts[67], 2);
                items[3] = new Resco.Controls.MessageBox.MenuItem(DisplayMetrics.FormatLabel(labelTexts[85]), 3);
                // On narrow displays id 5 moves up to slot 4, so id 4 cannot be chosen from this
                // menu.
                items[4] = new Resco.Controls.MessageBox.MenuItem(labelTexts[70], 5);
                if (DisplayMetrics.UseLargeIcons) {
                    items[0].Image = ImageResources4.AddHuge;
                    items[1].Image = ImageResources4.ExchangeHuge;
                    items[2].Image = ImageResources4.ChartHuge;
                    items[3].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetHugeImage(19);
                    items[4].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetHugeImage(25);
                } else {
                    items[0].Image = ImageResources4.AddMedium;
                    items[1].Image = ImageResources4.ExchangeMedium;
                    items[2].Image = ImageResources4.ChartMedium;
                    items[3].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetMediumImage(19);
                    items[4].Image = (System.Drawing.Bitmap)IconGalleryForm.Instance.GetMediumImage(25);
                }
            }
            // ShowMenu returns the picked item's id. Any value that matches no case, including one
            // from a dismissed menu, falls to default and returns with no action.
            int choice = MessageDialog.ShowMenu<int>(MessageBoxIcon.Exclamation, labelTexts[71], labelTexts[14], 0, false, false, items);
            // Lets pending window messages run after the menu closes and before any modal screen
            // opens.
            System.Windows.Forms.Application.DoEvents();
            ItemModel model;
            FolderNode record;
            ChartReportWriter writer;
            ExchangeForm exchange;
            int selected = choice;
            switch (selected) {
            default:
                return;
            // A record is created only when the item screen returns OK. It is assigned to the
            // current user and inserted at the front of Records (index 0). On any other result
            // nothing is added.
            case 1:
                model = new ItemModel(appHost, null);
                if (NavigationForm.ShowModal(model) == DialogResult.OK) {
                    record = model.CreateRecord();
                    record.Assign(appHost.CurrentUser);
                    appHost.Project.Records.Insert(0, record);
                    return;
                }
                break;
            // The writer is disposed once its modal screen returns, and contentPanel is reloaded
            // whatever the dialog result was, if the panel exists.
            case 2:
                writer = new ChartReportWriter(appHost);
                System.Windows.Forms.DialogResult writerResult = NavigationForm.ShowModal(writer);
                writer.Dispose();
                if (contentPanel != null) {
                    contentPanel.Reload();
                    return;
                }
                break;
            // Reload happens only when TryRemoveItem reports an actual removal, not when the user
            // declined or no entry was found.
            case 3:
                if (TryRemoveItem() && contentPanel != null) {
                    contentPanel.Reload();
                    return;
                }
                break;
            case 4:
                ToggleDetailView();
                return;
            case 5:
                ShowAccessDialog();
                return;
            case 6:
                // As with the chart writer, the exchange form is disposed after its modal screen
                // returns, and the reload does not depend on the result.
                exchange = new ExchangeForm(appHost, false, ExchangeMode.Default);
                System.Windows.Forms.DialogResult exchangeResult = NavigationForm.ShowModal(exchange);
                exchange.Dispose();
                if (contentPanel != null) {
                    contentPanel.Reload();
                }
                break;
            }
        }
        /// <summary>
        /// In compact mode BindView gets null for the control argument, tab 1 is selected, the list
        /// is hidden and editPanel moves to detailTab. Otherwise tab 0 is selected, the list is
        /// shown and editPanel moves to listTab. Parent is assigned only when it differs.
        /// </summary>
        private void ToggleDetailView() {
            if (isCompact2) {
                appHost.Auth.BindView(contentPanel, null, activeField, new System.EventHandler(OnFieldChanged));
                mainTabs.SelectedIndex = 1;
                localeInfo.Options.ListVisible = false;
                if (editPanel.Parent != detailTab) {
                    editPanel.Parent = detailTab;
                    return;
                }
            } else {
                if (DisplayMetrics.IsPortrait) {
                    // The control passed here depends on the layout. It is prevButton in portrait
                    // and the side menu's button in landscape, because only that
                    // control exists on each layout.
                    appHost.Auth.BindView(contentPanel, prevButton, activeField, new System.EventHandler(OnFieldChanged));
                } else {
                    appHost.Auth.BindView(contentPanel, captionProvider.MenuButton, activeField, new System.EventHandler(OnFieldChanged));
                }
                mainTabs.SelectedIndex = 0;
                localeInfo.Options.ListVisible = true;
                if (editPanel.Parent != listTab) {
                    editPanel.Parent = listTab;
                }
            }
        }
        /// <summary>
        /// The screen is disposed after ShowModal returns on both the OK and non-OK paths. The
        /// panel is expanded or collapsed only on OK.
        /// </summary>
        private void ShowAccessDialog() {
            DetailScreen screen = new DetailScreen(appHost, NavigationForm.Current, 4, false);
            if (NavigationForm.ShowModal(screen) == DialogResult.OK) {
                // Requires every bit of Access.FullView to be set in Chat.Flags; a partial match
                // collapses the panel.
                if ((appHost.Chat.Flags & Access.FullView) == Access.FullView) {
                    ExpandPanel();
                } else {
                    CollapsePanel();
                }
            }
            screen.Dispose();
        }
        /// <summary>
        /// Scans Selections in order and acts only on the first EntryEventArgs whose Kind is
        /// Selected. Declining the confirmation stops the scan with found already true, so the
        /// "nothing found" message is not shown. Returns true only when an entry was actually
        /// removed.
        /// </summary>
        private bool TryRemoveItem() {
            bool found = false;
            bool removed = false;
            EntryEventArgs entry;
            int index = 0;
            while (index < appHost.Project.Selections.Count) {
                // The selection may hold other drawn objects (the map's picks); only entries count.
                entry = appHost.Project.Selections.GetAt(index) as EntryEventArgs;
                if (entry != null && entry.Kind == FilterKind.Selected) {
                    found = true;
                    if (Logger.Ask(labelTexts[86] + DisplayMetrics.ErrorSeparator + entry.Name) != DialogResult.Yes) {
                        break;
                    }
                    // The project is marked modified and the entry is taken out of Selections
                    // before it is closed, its id is added through appHost.AddId, and the project
                    // deletes it. After that comes Flush, then the OnEntryRemoved notification,
                    // and isDirty is reset last.
                    appHost.Project.MarkModified();
                    appHost.Project.Selections.RemoveAt(index);
                    entry.Close(appHost.CurrentUser);
                    appHost.AddId(entry.Id);
                    appHost.Project.Delete(entry);
                    removed = true;
                    appHost.Flush();
                    appHost.Auth.OnEntryRemoved(entry);
                    isDirty = false;
                    break;
                }
                // The index advances only past non-matching items. A match always breaks out of
                // the loop, so RemoveAt never shifts an item that has not yet been visited.
                index++;
            }
            if (!found) {
                Logger.ShowInfo(labelTexts[87]);
            }
            return removed;
        }
        /// <summary>
        /// editPanel and the base menu follow the flag in every layout. Compact mode also sets
        /// status and detail enablement and the visibility of footer, activeField and addButton.
        /// Other layouts enable the header, every field in fieldItems and exportOptions.
        /// </summary>
        private void SetControlsEnabled(bool enabled) {
            editPanel.Enabled = enabled;
            base.MenuEnabled = enabled;
            if (isCompact2) {
                statusLabel.Enabled = enabled;
                detailPanel.Enabled = enabled;
                footerLabel.Visible = enabled;
                activeField.Visible = enabled;
                addButton.Visible = enabled;
                // In landscape addButton stays hidden even when enabling, so the
                // Visible=true set above is overridden.
                if (!DisplayMetrics.IsPortrait) {
                    captionProvider.Enabled = enabled;
                    addButton.Visible = false;
                }
            } else {
                headerPanel.Enabled = enabled;
                foreach (HistoryTextBox field in fieldItems) {
                    field.Enabled = enabled;
                }
                exportOptions.Enabled = enabled;
            }
            // closeButton is updated only inside this prevButton null check, so it is left
            // unchanged whenever prevButton is null.
            if (prevButton != null) {
                prevButton.Enabled = enabled;
                closeButton.Enabled = enabled;
            }
        }
    }
}
