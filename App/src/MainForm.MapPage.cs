using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The main map page's work: the drawing's points and the receiver's position on the map
    /// (centred on the first fix), the position's coordinates and its fix (satellites, accuracy,
    /// time) under the map, the toolbar (map: centre on the position again; satellites: the
    /// receiver's information; route: the active alignment's elements), the tool buttons
    /// (point names shown, points shown, their order), the header's and the side menu's
    /// buttons, and the refresh and auto-save timers.
    /// </summary>
    public sealed partial class MainForm
    {
        // The compact toolbar's item widths, in layout units (the route item is text and icon).
        private const int compactMapItemWidth = 60;
        private const int compactItemWidth = 60;
        private const int compactRouteTextWidth = 98;
        private const int compactRouteIconWidth = 20;

        // The toolbar's items, in the order IC adds them.
        private const int MapIndex = 0, SatelliteIndex = 1, RouteIndex = 3;

        // The points' size (layout units) and colour (palette index), and the auto-save period (ms).
        private const short PointSize = 8, PointColor = 4;
        private const int AutoSaveInterval = 30000;

        private static readonly Color focusColor = ScreenBase.FocusColor;

        /// <summary>The points drawn at the last paint, in drawing order (the view's items).</summary>
        private readonly List<EntryEventArgs> points = new List<EntryEventArgs>();
        private EntryEventArgs target;
        private bool namesShown = true, pointsShown = true, byName;

        // Updates: the refresh timer, the points drawn and the position followed.

        /// <summary>Starts the refresh and auto-save timers and the drawing of the points;
        /// resetView has the next fix centre the map.</summary>
        private void StartUpdates(bool resetView)
        {
            if (resetView)
            {
                this.isInitialized = false;
            }
            if (!this.isEnabled)
            {
                this.itemsView.PaintPoints += new CallbackQueue(this.DrawPoints);
                this.isEnabled = true;
            }
            this.refreshTimer.Enabled = true;
            if (this.autoSaveTimer != null)
            {
                this.autoSaveTimer.Enabled = true;
            }
            this.RefreshLayout();
        }

        /// <summary>Stops the timers; release also stops the drawing of the points.</summary>
        private void StopUpdates(bool release)
        {
            this.refreshTimer.Enabled = false;
            if (this.autoSaveTimer != null)
            {
                this.autoSaveTimer.Enabled = false;
            }
            if (release && this.isEnabled && this.itemsView != null)
            {
                this.itemsView.PaintPoints -= new CallbackQueue(this.DrawPoints);
                this.isEnabled = false;
            }
        }

        private void SetupTimers()
        {
            this.autoSaveTimer = new Timer();
            this.autoSaveTimer.Interval = AutoSaveInterval;
            this.autoSaveTimer.Tick += delegate { this.appContext.Flush(); };
        }

        /// <summary>Shows the page (the map: pageIndex 0) and, with refresh, its values again.</summary>
        private void SelectPage(bool refresh, short index)
        {
            this.pageIndex = index;
            this.pageKind = (MainForm.PageKind)index;
            this.pageTabs.SelectedIndex = 0;
            if (refresh)
            {
                this.RefreshLayout();
            }
        }

        /// <summary>
        /// Shows the values again: the header's status, the position (east, north, height in the
        /// map's coordinates) and its fix (satellites used of visible, accuracy, time), the
        /// target's distance, and which toolbar items can be used.
        /// </summary>
        private void RefreshLayout()
        {
            if (this.dataSource != null)
            {
                this.dataSource.UpdateStatus();
            }
            this.routeItem.Enabled = this.logger != null;
            if (this.itemsView == null || this.locationService == null)
            {
                return;
            }
            BoundsInfo accuracy;
            bool placed;
            Point2D position;
            if (this.locationService.TryGetLastPosition(out accuracy, out placed, out position) && placed)
            {
                this.selectionState = position;
                this.subtitleLabel.Text = this.userProfile.FormatCoordinate(position.X);
                this.statusLabel.Text = this.userProfile.FormatCoordinate(position.Y);
                this.sizeLabel.Text = position.Z.IsSet ? this.userProfile.FormatHeight(position.Z.Value) : "";
            }
            RecordHeader header;
            short used, visible, station, age;
            float pdop, hdop, vdop, tdop, sigmaNorth, sigmaEast, sigmaHeight, sigmaPosition;
            double latitude, longitude;
            DateTime start, end;
            this.locationService.ReadStatus(out header, out used, out visible, out station, out age, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sigmaNorth, out sigmaEast, out sigmaHeight, out sigmaPosition, out start, out end);
            this.footerLabel.Text = used + "/" + visible;
            this.hintLabel.Text = this.target != null && placed
                ? this.target.Name + " " + this.userProfile.FormatDistance(Geometry.CenterDistance(position.X, position.Y, this.target.Position.X, this.target.Position.Y))
                : this.userProfile.FormatDistance(sigmaPosition);
            this.dateLabel.Text = end == DateTime.MinValue ? "" : end.ToLocalTime().ToString("HH:mm:ss");
        }

        /// <summary>Draws the drawing's points (only with points shown), named unless names are
        /// hidden, in their order (by name when sorted); they are the view's items.</summary>
        private void DrawPoints()
        {
            this.points.Clear();
            if (!this.pointsShown)
            {
                return;
            }
            foreach (object item in this.appContext.Project.Points)
            {
                EntryEventArgs point = item as EntryEventArgs;
                if (point != null && point.HasPosition && !point.IsDeleted)
                {
                    this.points.Add(point);
                }
            }
            if (this.byName)
            {
                this.points.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCulture));
            }
            short id = 0;
            foreach (EntryEventArgs point in this.points)
            {
                this.itemsView.DrawPoint(point.Position.X, point.Position.Y, 0d, this.namesShown ? point.Name : "", point.Code, point.Position.Z,
                    PointSize, PointColor, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref id);
            }
        }

        // The position source

        /// <summary>Each epoch: the values again, the position on the map (with the line to the
        /// target picked), and the map centred on the first fix placed.</summary>
        private void OnEpoch(short epoch)
        {
            BoundsInfo accuracy;
            bool placed;
            Point2D position;
            if (this.itemsView == null || !this.locationService.TryGetLastPosition(out accuracy, out placed, out position) || !placed)
            {
                return;
            }
            if (this.target != null)
            {
                this.itemsView.ShowPositionWithTarget(position.X, position.Y, 0d, true, !this.isInitialized, this.target.Position.X, this.target.Position.Y);
            }
            else
            {
                this.itemsView.ShowPosition(position.X, position.Y, 0d, true, !this.isInitialized);
            }
            this.isInitialized = true;
            this.RefreshLayout();
        }

        /// <summary>The receiver gained or lost its solution: the position goes until the next fix.</summary>
        private void OnAction()
        {
            BoundsInfo bounds;
            if (!this.locationService.TryGetBounds(out bounds) && this.itemsView != null)
            {
                this.itemsView.ClearPosition();
            }
            this.RefreshLayout();
        }

        private void OnRefreshTick(object sender, EventArgs e)
        {
            if (this.syncManager != null && this.syncManager.Visible)
            {
                this.syncManager.Value = (this.syncManager.Value + 1) % 11;
            }
            if (this.dataSource != null)
            {
                this.dataSource.UpdateStatus();
            }
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            this.RefreshLayout();
        }

        // The toolbar and keys

        private void OnTabChanged(object sender, EventArgs e)
        {
            this.RefreshLayout();
        }

        private void OnToolbarItemClick(object sender, EventArgs e)
        {
            int item = this.toolbar.SelectedIndex;
            this.toolbar.SelectedIndex = -1;
            switch (item)
            {
                case MapIndex:
                    this.CenterOnPosition();
                    break;
                case SatelliteIndex:
                    using (AdvancedListScreen screen = new AdvancedListScreen(this.pageLoader, this.locationService, this.appContext, new ReportExporter()))
                    {
                        NavigationForm.ShowModal(screen);
                    }
                    break;
                case RouteIndex:
                    if (this.logger != null)
                    {
                        using (PagedListView view = new PagedListView(true, this.appContext, this.logger))
                        {
                            NavigationForm.ShowModal(view);
                        }
                    }
                    break;
            }
            this.RefreshLayout();
        }

        /// <summary>Centres the map on the position known last, and follows the next fix.</summary>
        private void CenterOnPosition()
        {
            BoundsInfo accuracy;
            bool placed;
            Point2D position;
            this.isInitialized = false;
            if (this.locationService.TryGetLastPosition(out accuracy, out placed, out position) && placed)
            {
                this.itemsView.CenterOn(position.X, position.Y, position.Z);
                this.isInitialized = true;
            }
        }

        /// <summary>Back closes the page; keys 1 to 4 are the toolbar's items.</summary>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (base.IsBackKey(e.KeyCode))
            {
                base.Close();
                e.Handled = true;
                return;
            }
            Keys[] keys = { Keys.D1, Keys.D2, Keys.D3, Keys.D4 };
            int item = Array.IndexOf(keys, e.KeyCode);
            if (item >= 0 && this.toolbar.Items[item].Visible)
            {
                this.toolbar.SelectedIndex = item;
                this.OnToolbarItemClick(this.toolbar, EventArgs.Empty);
                e.Handled = true;
            }
        }

        private void HandleDisposed(object sender, EventArgs e)
        {
            this.HandleClosed(sender, e);
            this.refreshTimer.Dispose();
            if (this.autoSaveTimer != null)
            {
                this.autoSaveTimer.Dispose();
            }
        }

        // The buttons

        /// <summary>The header button: the session's track recording on or off.</summary>
        private void OnHeaderClick(object sender, EventArgs e)
        {
            if (this.messageBus.IsRecording)
            {
                this.messageBus.StopRecording();
            }
            else
            {
                this.messageBus.SetAutoRecord(true);
            }
        }

        /// <summary>The height row's button: the antenna height dialog.</summary>
        private void OnActionClick(object sender, EventArgs e)
        {
            if (this.pageLoader == null)
            {
                return;
            }
            using (AmountSplitDialog dialog = new AmountSplitDialog(this.pageLoader, this.locationService))
            {
                NavigationForm.ShowModal(dialog);
            }
            this.RefreshLayout();
        }

        /// <summary>The tool buttons: the points' names shown or not; the points shown or not;
        /// the points in the drawing's order or by name.</summary>
        private void OnToolButtonClick(object sender, EventArgs e)
        {
            if (sender == this.checkPanel)
            {
                this.namesShown = !this.namesShown;
            }
            else if (sender == this.filterPanel)
            {
                this.pointsShown = !this.pointsShown;
            }
            else if (sender == this.sortPanel)
            {
                this.byName = !this.byName;
            }
            this.itemsView.Redraw();
        }

        /// <summary>The clock: UTC or local time.</summary>
        private void OnClockClick(object sender, EventArgs e)
        {
            this.settingsStore.UtcOffset = this.settingsStore.UtcOffset == TimeSpan.Zero ? DateTime.Now - DateTime.UtcNow : TimeSpan.Zero;
            this.settingsStore.Invalidate();
        }

        /// <summary>The side column's menu button: its tool buttons shown or hidden.</summary>
        private void OnMenuToggle(object sender, EventArgs e)
        {
            bool shown = !this.checkPanel.Visible;
            this.checkPanel.Visible = shown;
            this.filterPanel.Visible = shown;
            this.sortPanel.Visible = shown;
        }

        private void OnNavigationPrevious(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void OnNavigationHome(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void OnNavigationModeChanged(ReductionMode mode, bool reduced)
        {
            this.RefreshLayout();
        }

        private void OnSideMenuHome(object sender, EventArgs e)
        {
            this.OnNavigationHome(sender, e);
        }

        /// <summary>The side menu's settings: the settings screen's receiver page.</summary>
        private void OnSideMenuSettings(object sender, EventArgs e)
        {
            using (DetailScreen screen = new DetailScreen(this.appContext, NavigationForm.Current, 4, false))
            {
                NavigationForm.ShowModal(screen);
            }
            this.RefreshLayout();
        }

        private void OnSideMenuModeChanged(ReductionMode mode, bool reduced)
        {
            this.RefreshLayout();
        }

        // The map's items: the points drawn

        /// <summary>A point picked is the target: its distance is shown and a line drawn to it.</summary>
        private void OnItemSelectionChanged(object sender, EventArgs e)
        {
            int index = this.itemsView.SelectedIndex;
            this.target = index >= 0 && index < this.points.Count ? this.points[index] : null;
            this.RefreshLayout();
        }

        /// <summary>A double tap on a point centres the map on it.</summary>
        private void OnItemOpened(object sender, int index)
        {
            if (index >= 0 && index < this.points.Count)
            {
                this.itemsView.CenterOn(this.points[index].Position.X, this.points[index].Position.Y, this.points[index].Position.Z);
            }
        }

        private void OnItemPressed(out int value)
        {
            value = this.itemsView.SelectedIndex;
        }

        private void OnItemReleased(out int value)
        {
            value = this.itemsView.SelectedIndex;
        }

        // The drawing's points changed: they are drawn again.
        private void OnItemChecked() { this.itemsView.Redraw(); }
        private void OnItemAdded() { this.itemsView.Redraw(); }
        private void OnItemRemoved() { this.itemsView.Redraw(); }
        private void OnItemEdited() { this.itemsView.Redraw(); }
        private void OnItemsScrolledToEnd(object sender, EventArgs e) { this.RefreshLayout(); }
        private void OnItemsRefreshed(object sender, EventArgs e) { }

        private void OnItemsClosed(object sender, EventArgs e)
        {
            this.StopUpdates(false);
        }
    }
}
