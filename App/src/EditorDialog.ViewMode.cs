using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
    internal sealed partial class EditorDialog : ScreenBase
    {
        /// <summary>
        /// Switches between the table view and the graph view.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            // The mode is flipped first and the panels are set from the new value, so every call
            // reverses the previous state.
            if (viewMode == InternalState.Table)
            {
                viewMode = InternalState.Graph;
            }
            else
            {
                viewMode = InternalState.Table;
            }
            // Only the graph mode fills and refreshes the detail panel; switching back to the
            // table just hides it and leaves its last chart in place.
            if (viewMode == InternalState.Graph)
            {
                detailPanel.Visible = true;
                detailPanel.LayoutMode = ListViewMode.Chart;
                detailPanel.Unit = appContext.Items2.Translations.Unit;
                detailPanel.RefreshView();
            }
            else
            {
                detailPanel.Visible = false;
            }
            // The footer is shown only in table mode, so it is always the opposite of the detail
            // panel's visibility.
            footerPanel.Visible = viewMode == InternalState.Table;
            UpdateToolbarImage();
        }

        /// <summary>
        /// Toggles the primary state and updates the navigation button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnToggleStateChanged(object sender, EventArgs e)
        {
            if (primaryScheme == Toggle.Off)
            {
                primaryScheme = Toggle.On;
            }
            else
            {
                primaryScheme = Toggle.Off;
            }
            UpdateNavigationButton();
        }

        /// <summary>
        /// Cycles the sort state and updates the sort button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSortStateChanged(object sender, EventArgs e)
        {
            // The sort state cycles through three values, Off, On, Alternate and back to Off; any
            // value other than Off or On also goes back to Off.
            if (secondaryScheme == Toggle.Off)
            {
                secondaryScheme = Toggle.On;
            }
            else if (secondaryScheme == Toggle.On)
            {
                secondaryScheme = Toggle.Alternate;
            }
            else
            {
                secondaryScheme = Toggle.Off;
            }
            UpdateSortButtonImage();
        }

        /// <summary>
        /// Handles the refresh click by switching the view mode.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnRefreshClicked(object sender, EventArgs e)
        {
            // The refresh button and the timer both reuse the toggle, so each click or tick
            // switches the view rather than redrawing the current one.
            OnViewModeChanged(null, null);
        }

        /// <summary>
        /// Handles the view mode timer by switching the view mode.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnViewModeTick(object sender, EventArgs e)
        {
            OnViewModeChanged(null, null);
        }

        /// <summary>
        /// Reads the index currently shown in the detail panel.
        /// </summary>
        /// <param name="index">The current index.</param>
        private void ReadCurrentIndex(out int index)
        {
            appContext.GetSelectedIndex(detailPanel, out index);
        }

        /// <summary>
        /// Reads the number of items.
        /// </summary>
        /// <param name="count">The item count.</param>
        private void ReadItemCount(out int count)
        {
            appContext.GetItemCount(out count);
        }

        /// <summary>
        /// Shows the sync indicator when syncing is enabled and a connection exists.
        /// </summary>
        private void UpdateSyncIndicatorVisibility()
        {
            if (preview != null)
            {
                // The indicator is shown only while sync is enabled and there is a live
                // connection; if either is false, it is hidden.
                preview.Visible = appContext.Chat.SyncEnabled && connectionState.IsConnected;
            }
        }

        /// <summary>
        /// Stops and hides the sync indicator.
        /// </summary>
        private void HideSyncIndicator()
        {
            if (preview != null)
            {
                // Stop comes before hiding so the indicator is not left running while invisible.
                preview.Stop();
                preview.Visible = false;
            }
        }

        /// <summary>
        /// Lets the user edit the sync options and saves them when confirmed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSyncRequested(object sender, EventArgs e)
        {
            // The current settings are copied into locals so the dialog edits the copies; they are
            // written back and saved only when the dialog returns true, so a cancel leaves the
            // settings untouched.
            bool syncEnabled = appContext.Chat.SyncEnabled;
            bool autoSync = appContext.Chat.AutoSync;
            if (preview.EditSyncOptions(connectionState, controller, ref syncEnabled, ref autoSync))
            {
                appContext.Chat.SyncEnabled = syncEnabled;
                appContext.Chat.AutoSync = autoSync;
                appContext.Chat.Save(appContext.SettingsPath);
            }
        }

        /// <summary>
        /// Builds the cells, row templates and the list of the detail page.
        /// </summary>
        private void BuildLayout2()
        {
            // Rows sit 32 scaled pixels below the top of the page so the header label added next
            // keeps its own strip; the list below is given exactly the remaining height, so
            // changing one offset means changing both.
            Rectangle bounds = detailPage.ClientRectangle;
            detailPage.BackColor = ScreenBase.DefaultBackground;
            AddHeaderLabel(bounds, detailPage);

            // The four cells map to columns 0 to 3 of each row's string data, matching the
            // four-element array built in AddRow.
            cellStyle = new LabelCell();
            cellStyle.Alignment = Alignment.TopRight;
            cellStyle.CellSource.ColumnIndex = 0;
            cellStyle.Location = new Point(4 * DisplayMetrics.Factor, 0);
            cellStyle.Size = new Size(100 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            cellStyle.TextFont = DisplayMetrics.ListFont;

            iconCell = new ImageCell();
            iconCell.Alignment = Alignment.TopLeft;
            iconCell.CellSource.ColumnIndex = 1;
            iconCell.Location = new Point(104 * DisplayMetrics.Factor, 0);
            iconCell.Size = new Size(20 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            if (DisplayMetrics.IsHighResolution)
            {
                iconCell.ImageList = IconGalleryForm.Instance.GetLargeImageList();
            }
            else
            {
                iconCell.ImageList = IconGalleryForm.Instance.GetDefaultImageList();
            }
            iconCell.AutoTransparent = true;

            subtitleStyle = new LabelCell();
            subtitleStyle.Alignment = Alignment.TopRight;
            subtitleStyle.CellSource.ColumnIndex = 2;
            subtitleStyle.Location = new Point(124 * DisplayMetrics.Factor, 0);
            // The detail and value cells share the same area from 124 scaled pixels to the right
            // edge; the first is right-aligned and the second centered.
            subtitleStyle.Size = new Size(bounds.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            subtitleStyle.TextFont = DisplayMetrics.ListFont;
            subtitleStyle.ForeColor = DateCellSet.ValueColor;

            headerStyle = new LabelCell();
            headerStyle.Alignment = Alignment.TopCenter;
            headerStyle.CellSource.ColumnIndex = 3;
            headerStyle.Location = new Point(124 * DisplayMetrics.Factor, 0);
            headerStyle.Size = new Size(bounds.Width - 124 * DisplayMetrics.Factor, 26 * DisplayMetrics.Factor);
            headerStyle.TextFont = DisplayMetrics.ListFont;
            headerStyle.ForeColor = DateCellSet.ValueColor;

            mainRow = new DividerLine();
            mainRow.CellTemplates.Add(cellStyle);
            mainRow.CellTemplates.Add(iconCell);
            mainRow.CellTemplates.Add(subtitleStyle);
            mainRow.CellTemplates.Add(headerStyle);
            mainRow.GradientBackColor = DateCellSet.RowGradient;
            mainRow.Height = 26 * DisplayMetrics.Factor;

            // The other templates are copies of the main row, so they inherit its cells and sizes;
            // only the properties changed below differ.
            spacerRow = mainRow.Copy();
            spacerRow.Height = 10 * DisplayMetrics.Factor;
            spacerRow.ResetGradientBackColor();
            spacerRow.BackColor = DateCellSet.SeparatorColor;

            secondRow = mainRow.Copy();

            stateLabel = mainRow.Copy();
            stateLabel.ForeColor = DateCellSet.SelectedForeColor;
            stateLabel.GradientBackColor = DateCellSet.SelectedGradient;

            itemList = new DateCellSet();
            itemList.DataRows.Clear();
            itemList.Location = new Point(0, bounds.Top + 32 * DisplayMetrics.Factor);
            itemList.Size = new Size(bounds.Width, bounds.Height - 32 * DisplayMetrics.Factor);
            // The order of templates defines their indices: 0 main, 1 second, 2 selected, 3
            // spacer. AddRow and AddBlankRow refer to these numbers.
            itemList.Templates.Add(mainRow);
            itemList.Templates.Add(secondRow);
            itemList.Templates.Add(stateLabel);
            itemList.Templates.Add(spacerRow);
            detailPage.Controls.Add(itemList);
        }

        /// <summary>
        /// Loads the current position and status values into the list.
        /// </summary>
        private void LoadRecords()
        {
            // The converted position is written into dragStart before anything else runs; when the
            // conversion fails, isLoaded stays false and the list keeps whatever rows it showed
            // before, because nothing below clears it.
            isLoaded = appContext.Clock.TryConvert(queryArgs.Latitude, queryArgs.Longitude, queryArgs.Altitude, out dragStart.X, out dragStart.Y, out dragStart.Height);
            if (isLoaded)
            {
                // Both the conversion and the tracking update have to succeed before the list is
                // rebuilt; if either fails, control falls through to the warning and IsDataReady
                // becomes false.
                if (UpdateTrackingState(dragStart.X, dragStart.Y, dragStart.Height, 0d))
                {
                    RecordHeader header;
                    short firstCode, secondCode, thirdCode, fourthCode;
                    float firstValue, secondValue, thirdValue, fourthValue, fifthValue, sixthValue, seventhValue, eighthValue;
                    double firstNumber, secondNumber;
                    DateTime firstTime, secondTime;
                    controller.ReadStatus(out header, out firstCode, out secondCode, out thirdCode, out fourthCode, out firstValue, out secondValue, out thirdValue, out fourthValue, out firstNumber, out secondNumber, out fifthValue, out sixthValue, out seventhValue, out eighthValue, out firstTime, out secondTime);
                    // BeginUpdate and EndUpdate bracket the clear and every AddRow so the list
                    // repaints once instead of after each row.
                    itemList.BeginUpdate();
                    itemList.DataRows.Clear();
                    // The first row is always present: it shows either the formatted measure or a
                    // fixed placeholder text, so the later rows never move up when there is no
                    // measure yet.
                    if (currentMeasure.HasValue)
                    {
                        AddRow(labels[32], "", "", appContext.Items2.FormatValue(currentMeasure.Value));
                    }
                    else
                    {
                        AddRow(labels[32], "", "", Strings.Get(11922));
                    }
                    AddRow(labels[12], "", "", appContext.Items2.FormatDistance(elapsedSeconds));
                    // The height row appears only when pendingMeasure has a value, so the number
                    // of rows above the first spacer can be two or three.
                    if (pendingMeasure.HasValue)
                    {
                        AddRow(labels[14], "", "", appContext.Items2.FormatHeight(pendingMeasure.Value));
                    }
                    AddBlankRow();
                    AddRow(labels[16], labels[17], "", appContext.Items2.FormatDistance((double)firstValue));
                    AddRow("", labels[18], "", appContext.Items2.FormatHeight((double)secondValue));
                    AddBlankRow();
                    AddRow(labels[72], "", "", "");
                    // The order of the X and Y rows follows the translation setting; the values
                    // themselves do not change, only which one is listed first.
                    if (appContext.Items2.Translations.XFirst)
                    {
                        AddRow(appContext.Items2.Translations.XLabel, "", "", appContext.Items2.FormatDistance(dragStart.X));
                        AddRow(appContext.Items2.Translations.YLabel, "", "", appContext.Items2.FormatDistance(dragStart.Y));
                    }
                    else
                    {
                        AddRow(appContext.Items2.Translations.YLabel, "", "", appContext.Items2.FormatDistance(dragStart.Y));
                        AddRow(appContext.Items2.Translations.XLabel, "", "", appContext.Items2.FormatDistance(dragStart.X));
                    }
                    // Height is optional, so for a position without height the list ends after the
                    // Y or X row.
                    if (dragStart.Height.HasValue)
                    {
                        AddRow(appContext.Items2.Translations.HeightLabel, "", "", appContext.Items2.FormatHeight(dragStart.Height.Value));
                    }
                    itemList.EndUpdate();
                    base.IsDataReady = true;
                    return;
                }
            }
            Logger.Warn(labels[19]);
            base.IsDataReady = false;
        }

        /// <summary>
        /// Adds a data row to the list.
        /// </summary>
        /// <param name="text">The label text.</param>
        /// <param name="icon">The icon column value.</param>
        /// <param name="detail">The detail text.</param>
        /// <param name="value">The value text.</param>
        private void AddRow(string text, string icon, string detail, string value)
        {
            Row row = new Row();
            string[] data = new string[4];
            data[0] = text;
            data[1] = icon;
            data[2] = detail;
            data[3] = value;
            row.StringData = data;
            // Normal rows use template 0, alternate rows template 1 and selected rows template 2,
            // matching the order in BuildLayout2.
            row.TemplateIndex = 0;
            row.AlternateTemplateIndex = 1;
            row.SelectedTemplateIndex = 2;
            itemList.DataRows.Add(row);
        }

        /// <summary>
        /// Adds an empty spacer row to the list.
        /// </summary>
        private void AddBlankRow()
        {
            Row row = new Row();
            string[] data = new string[4];
            data[0] = "";
            data[1] = "";
            data[2] = "";
            data[3] = "";
            row.StringData = data;
            // Spacer rows use template 3 in every state, so they keep the separator color and
            // height even when alternate or selected.
            row.TemplateIndex = 3;
            row.AlternateTemplateIndex = 3;
            row.SelectedTemplateIndex = 3;
            itemList.DataRows.Add(row);
        }
    }
}
