using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The total-station stake-out screen's handlers and its job: the hub opens it on the line,
    /// arc or object picked on the map. Measure (the toolbar's last item or the right soft key)
    /// takes the session's reading, places the point it gives from the station (its position,
    /// height and orientation) with the target height typed, and shows its station, offset and
    /// height difference to the target; then Store keeps the point with its observation and the
    /// stake-out record (SavePage). The row buttons switch the station's start, the height the
    /// difference is taken to and the view (the indicator or the map).
    /// </summary>
    internal sealed partial class ItemListScreen
    {
        // The toolbar items' widths (layout units) on the compact toolbar.
        private const int cancelItemWidth = 50;
        private const int smallItemWidth = 49;
        private const int mediumItemWidth = 49;
        private const int closeItemWidth = 89;

        /// <summary>The hub's total-station stake-out job: the screen on the target picked on the
        /// map; refused, with no screen, when nothing that can be staked out to is picked.</summary>
        internal static ItemListScreen StakeOutJob(NavigationForm hub)
        {
            StakeOutTarget target = StakeOutTarget.FromSelection(hub.Importer);
            if (target == null)
            {
                Logger.ShowWarning(ResourceStrings.GetLabels(58)[73]);
                return null;
            }
            ItemListScreen screen = new ItemListScreen(hub.Importer, hub.CurrentContext, false);
            screen.ResetSession(target.Mode, target.Start, target.End);
            screen.selection = target.Selection;
            screen.offset = target.Center;
            screen.minValue = target.Radius;
            screen.maxValue = target.StartAngle;
            screen.stepValue = target.EndAngle;
            screen.isLoaded = target.Clockwise;
            return screen;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.tabControl.SelectedIndex = 0;
            this.OnTabChanged(null, null);
            this.refreshTimer.Enabled = true;
        }

        /// <summary>Closing: a manual measurement under way ends, the map lets the drawing go.</summary>
        private void OnDetach(object sender, EventArgs e)
        {
            this.refreshTimer.Enabled = false;
            if (this.Context.IsRunning)
            {
                this.Context.Stop();
            }
            if (this.itemFormatter != null)
            {
                this.itemFormatter.Detach();
            }
        }

        private void OnFormClosing(object sender, EventArgs e)
        {
            this.refreshTimer.Dispose();
            if (this.valueProvider != null)
            {
                this.valueProvider.Dispose();
                this.valueProvider = null;
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
            this.UpdatePlot();
        }

        private void OnRefreshTick(object sender, EventArgs e)
        {
            this.RefreshView();
        }

        /// <summary>The first page is built when it is first shown.</summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedIndex == 0 && this.firstTabPage.Controls.Count == 0)
            {
                this.BuildLayout2();
                if (this.itemFormatter.IsHandleCreated)
                {
                    this.itemFormatter_OnCreating(this.itemFormatter, EventArgs.Empty);
                }
                this.itemFormatter.Attach();
            }
            this.UpdateControls(!this.Context.IsRunning, this.pageIndex);
        }

        /// <summary>The toolbar: back (or cancel on the first page), the menu, done, and measure
        /// or store.</summary>
        private void OnToolbarItemClick(object sender, EventArgs e)
        {
            switch (this.toolbar.SelectedIndex)
            {
                case 0:
                    if (this.tabControl.SelectedIndex == 0)
                    {
                        this.OnCancelClick(null, null);
                    }
                    else
                    {
                        this.tabControl.SelectedIndex = 0;
                    }
                    break;
                case 1:
                    this.ShowActionsMenu();
                    break;
                case 2:
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
                case 5:
                    if (this.pageIndex == 1 && !this.Context.IsRunning)
                    {
                        this.SaveAndReset();
                    }
                    else
                    {
                        this.ToggleMeasurement();
                    }
                    break;
            }
        }

        /// <summary>The soft keys copy a tap on the toolbar: the left one back, the right one
        /// measure or store.</summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            int item = this.IsRightSoftKey(e.KeyCode) ? 5 : this.IsLeftSoftKey(e.KeyCode) ? 0 : -1;
            if (item >= 0)
            {
                this.toolbar.SelectedIndex = item;
                this.OnToolbarItemClick(null, null);
                this.toolbar.SelectedIndex = -1;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The toolbar and the fields while measuring (enabled clear) or not, and the last item:
        /// measure on page 0, store once a point is measured (page 1).
        /// </summary>
        private void UpdateControls(bool enabled, short page)
        {
            this.cancelItem.Enabled = enabled;
            this.saveItem.Enabled = enabled;
            this.printItem.Enabled = enabled;
            this.theme.Enabled = enabled;
            this.headerRow.Enabled = enabled;
            this.footerRow.Enabled = enabled;
            this.selectedRow.Enabled = enabled;
            this.cancelItem.Text = enabled ? this.labels[1] : "";
            this.closeItem.Text = !enabled || page == 0 ? this.labels[20] : this.labels[8];
        }

        /// <summary>The target height typed (metres).</summary>
        private double GetTargetHeight()
        {
            return ((IValueEditor)this.theme).Value;
        }

        private DateTime GetRecordTime()
        {
            return DateTime.Now;
        }

        /// <summary>The map's view is cleared of what the screen drew before it is loaded again.</summary>
        private void PrepareView()
        {
            this.context.ClearCanvas(this.itemFormatter);
        }

        /// <summary>Loads the map again for the session's readings (from, to).</summary>
        private void LoadReadings(Measurement from, Measurement to)
        {
            this.itemFormatter.Reload();
        }

        /// <summary>The keys reach the screen before its fields (the soft keys measure and go back).</summary>
        private void ButtonNotifier()
        {
            this.KeyPreview = true;
        }

        private void ApplyButtonStyles()
        {
            this.okButton.Style = this.context.Chat.ButtonStyle;
            this.cancelButton.Style = this.context.Chat.ButtonStyle;
            this.helpButton.Style = this.context.Chat.HelpButtonStyle;
        }

        /// <summary>A tap on the station's value switches its start, on the height difference's the
        /// height, on the offset's the view.</summary>
        private void AttachButtonHandlers()
        {
            this.okButton.Click += new EventHandler(this.headerRow_Click);
            this.cancelButton.Click += new EventHandler(this.selectedRow_Click);
            this.helpButton.Click += new EventHandler(this.footerRow_Click);
        }

        /// <summary>The station is counted from the start or from the end.</summary>
        private void headerRow_Click(object sender, EventArgs e)
        {
            this.unitSystem = this.unitSystem == Toggle.Start ? Toggle.End : Toggle.Start;
            this.Recompute();
        }

        /// <summary>The height difference is taken to the start's height, the end's, or the one
        /// on the grade between them.</summary>
        private void footerRow_Click(object sender, EventArgs e)
        {
            this.fallbackUnitSystem = this.fallbackUnitSystem == Toggle.Start ? Toggle.End : this.fallbackUnitSystem == Toggle.End ? Toggle.Alternate : Toggle.Start;
            this.Recompute();
        }

        /// <summary>The indicator or the map.</summary>
        private void selectedRow_Click(object sender, EventArgs e)
        {
            this.viewMode = this.viewMode == InternalState.Graph ? InternalState.List : InternalState.Graph;
            this.itemFormatter.Visible = this.viewMode == InternalState.Graph;
            this.layout.Visible = this.viewMode == InternalState.List;
            this.UpdateRowButtons();
            this.UpdatePlot();
        }

        private void layout_DoubleClick(object sender, EventArgs e)
        {
            this.selectedRow_Click(sender, e);
        }

        private void UpdateRowButtons()
        {
            this.headerRow.ImageDefault = this.unitSystem == Toggle.Start ? ThemeColors.NavigateOff : ThemeColors.NavigateOn;
            this.footerRow.ImageDefault = this.fallbackUnitSystem == Toggle.Start ? ThemeColors.SortOff : this.fallbackUnitSystem == Toggle.End ? ThemeColors.SortOn : ThemeColors.SortAlternate;
            this.selectedRow.ImageDefault = this.viewMode == InternalState.Graph ? ImageResources4.GraphSmall : ImageResources4.TableSmall;
        }

        /// <summary>The values shown again for the point measured, after a switch.</summary>
        private void Recompute()
        {
            this.UpdateRowButtons();
            if (this.isDirty)
            {
                this.ResetState();
                this.UpdatePlot();
            }
        }

        /// <summary>The header's button brings the hub to the front; the screen's updates stop
        /// meanwhile.</summary>
        private void pageLoader_ButtonClick(object sender, EventArgs e)
        {
            this.refreshTimer.Enabled = false;
            try
            {
                NavigationForm.Instance.Activate(true);
            }
            finally
            {
                this.refreshTimer.Enabled = true;
            }
        }

        /// <summary>Save on the header stores the point measured.</summary>
        private void pageLoader_OnSave(object sender, EventArgs e)
        {
            if (this.pageIndex == 1)
            {
                this.SaveAndReset();
            }
        }

        /// <summary>The header switched between the raw and the reduced distance: the values are
        /// shown again.</summary>
        private void pageLoader_ModeChanged(ReductionMode mode, bool reduced)
        {
            this.UpdatePlot();
        }

        /// <summary>The target height field's button: the point measured is placed again with
        /// the height typed.</summary>
        private void theme_ButtonClick(object sender, Resco.Controls.CommonControls.TouchTextBoxButtonEventArgs e)
        {
            this.pageLoader.TargetHeight = this.GetTargetHeight();
            if (this.isDirty && GeodeticMath.Propagate(this.context.Channel.Origin, this.context.Channel.StationHeight, this.GetTargetHeight(), this.left, this.context.Channel.Orientation, this.pointerY, this.lastMeasure.Height, true, this.context.Chat.StationMeasurement, this.context.Chat.ReferenceMeasurement, this.Context.Instrument.Config.Correction, out this.anchorPoint))
            {
                this.pageLoader.AnchorPoint = this.anchorPoint;
                this.ResetState();
                this.UpdatePlot();
            }
        }

        private void itemFormatter_SelectionChanged(object sender, EventArgs e)
        {
            this.itemFormatter.RefreshView();
        }

        /// <summary>The map was moved or zoomed: the next refresh loads it again.</summary>
        private void itemFormatter_ValueChanged()
        {
            this.isScrolling = false;
        }

        /// <summary>While the map has its window it draws the target and the point measured over
        /// the drawing.</summary>
        private void itemFormatter_OnCreating(object sender, EventArgs e)
        {
            this.itemFormatter.PaintLines -= new CallbackQueue(this.DrawOverlay);
            this.itemFormatter.PaintLines += new CallbackQueue(this.DrawOverlay);
        }

        private void itemFormatter_OnDestroying(object sender, EventArgs e)
        {
            this.itemFormatter.PaintLines -= new CallbackQueue(this.DrawOverlay);
        }
    }
}
