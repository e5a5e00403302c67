/*
 * Builds the main screen: a tab area above a bottom-docked toolbar of four items, all sized from
 * the work area and the display factor, then wires the form's load, close, key and dispose events.
 * When pageLoader exists, the form also subscribes to location service callbacks and starts its
 * recording setup. HandleLoad picks the first map view, starts updates and selects the first page.
 * HandleClosed undoes this once: it stops recording, saves options, stops updates and releases
 * view resources.
 */
using System;
using System.Windows.Forms;
using Leadtools;
using Resco.Controls.CommonControls;
using System.Threading;
using System.Drawing;
using App.Resources;

namespace App {
    public sealed partial class MainForm : ScreenBase {

        #region Methods
        /// <summary>
        /// The tab area height is the work area minus the toolbar height, 48 or compact 28 units
        /// times Factor, so the toolbar does not cover it. The timer interval comes from pageLoader
        /// first, else from messageBus when positive, else 1000 ms; with neither, the timer keeps
        /// its default.
        /// </summary>
        private void InitializeComponent() {
            base.SuspendLayout();

            base.ShowCaption = false;
            base.ShowMenuBar = false;

            Rectangle workRect = base.WorkArea;

            this.mapPage = new Resco.Controls.CommonControls.TabPage();
            this.pageTabs = new Resco.Controls.CommonControls.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pageTabs)).BeginInit();
            // 
            // pageTabs
            // 
            this.pageTabs.Location = new System.Drawing.Point(0, workRect.Top);
            this.pageTabs.ToolbarSize = new System.Drawing.Size(226, 0);
            this.pageTabs.Size = new System.Drawing.Size(workRect.Width, workRect.Height - 48 * DisplayMetrics.Factor);
            this.pageTabs.TabPages.Add(this.mapPage);
            this.pageTabs.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);

            // 
            // mapItem
            // 
            this.mapItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.mapItem.AutoTransparent = true;
            this.mapItem.BackColor = System.Drawing.Color.Black;
            this.mapItem.CustomSize = new System.Drawing.Size(60 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.mapItem.FocusedColor = focusColor;
            this.mapItem.FocusedForeColor = System.Drawing.Color.White;
            this.mapItem.FocusedFont = DisplayMetrics.LargeFont;
            this.mapItem.Font = DisplayMetrics.LargeFont;
            this.mapItem.ForeColor = System.Drawing.Color.White;
            this.mapItem.ImageAlignment = global::Resco.Controls.CommonControls.Alignment.TopCenter;
            this.mapItem.ItemSizeType = global::Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.mapItem.Name = Strings.Get(11864);
            this.mapItem.Text = itemLabels[0];
            this.mapItem.TextAlignment = global::Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.mapItem.ToolbarItemBehavior = global::Resco.Controls.CommonControls.ToolbarItemBehaviorType.Repeat;
            // 
            // satelliteItem
            // 
            this.satelliteItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.satelliteItem.AutoTransparent = true;
            this.satelliteItem.BackColor = System.Drawing.Color.Black;
            this.satelliteItem.CustomSize = new System.Drawing.Size(60 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.satelliteItem.FocusedColor = focusColor;
            this.satelliteItem.FocusedForeColor = System.Drawing.Color.White;
            this.satelliteItem.FocusedFont = DisplayMetrics.LargeFont;
            this.satelliteItem.Font = DisplayMetrics.LargeFont;
            this.satelliteItem.ForeColor = System.Drawing.Color.White;
            this.satelliteItem.ImageAlignment = global::Resco.Controls.CommonControls.Alignment.TopCenter;
            this.satelliteItem.ItemSizeType = global::Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.satelliteItem.Name = Strings.Get(11849);
            this.satelliteItem.Text = itemLabels[1];
            this.satelliteItem.TextAlignment = global::Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.satelliteItem.ToolbarItemBehavior = global::Resco.Controls.CommonControls.ToolbarItemBehaviorType.Repeat;
            // 
            // routeItem
            // 
            this.routeItem = new Resco.Controls.CommonControls.ToolbarItem();
            this.routeItem.AutoTransparent = true;
            this.routeItem.BackColor = System.Drawing.Color.Black;
            this.routeItem.CustomSize = new System.Drawing.Size(118 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.routeItem.FocusedColor = focusColor;
            this.routeItem.FocusedForeColor = System.Drawing.Color.White;
            this.routeItem.FocusedFont = DisplayMetrics.LargeFont;
            this.routeItem.Font = DisplayMetrics.LargeFont;
            this.routeItem.ForeColor = System.Drawing.Color.White;
            this.routeItem.ImageAlignment = global::Resco.Controls.CommonControls.Alignment.TopCenter;
            this.routeItem.ItemSizeType = global::Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.routeItem.Name = Strings.Get(11890);
            this.routeItem.Text = itemLabels[2];
            this.routeItem.TextAlignment = global::Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.routeItem.ToolbarItemBehavior = global::Resco.Controls.CommonControls.ToolbarItemBehaviorType.Repeat;
            // 
            // toolbarItemSync
            // 
            this.toolbarItemSync = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItemSync.AutoTransparent = true;
            this.toolbarItemSync.BackColor = System.Drawing.Color.Black;
            this.toolbarItemSync.CustomSize = new System.Drawing.Size(60 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            this.toolbarItemSync.FocusedColor = focusColor;
            this.toolbarItemSync.FocusedForeColor = System.Drawing.Color.White;
            this.toolbarItemSync.FocusedFont = DisplayMetrics.LargeFont;
            this.toolbarItemSync.Font = DisplayMetrics.LargeFont;
            this.toolbarItemSync.ForeColor = System.Drawing.Color.White;
            this.toolbarItemSync.ImageAlignment = global::Resco.Controls.CommonControls.Alignment.TopCenter;
            this.toolbarItemSync.ItemSizeType = global::Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItemSync.Name = Strings.Get(11952);
            this.toolbarItemSync.Text = itemLabels[3];
            this.toolbarItemSync.TextAlignment = global::Resco.Controls.CommonControls.Alignment.BottomCenter;
            this.toolbarItemSync.ToolbarItemBehavior = global::Resco.Controls.CommonControls.ToolbarItemBehaviorType.Repeat;
            this.toolbarItemSync.Visible = false;

            if (DisplayMetrics.HighResolution) {
                if (DisplayMetrics.UseLeadtools) {
                    this.mapItem.ImageDefaultVGA = ImageResources4.MapIconLarge;
                    this.satelliteItem.ImageDefaultVGA = ImageResources4.SatelliteIconLarge;
                    this.routeItem.ImageDefaultVGA = ImageResources4.RouteIconLarge;
                    this.toolbarItemSync.ImageDefaultVGA = ImageResources4.SyncIconLarge;
                }
                else {
                    this.mapItem.ImageDefault = ImageResources4.MapIconLarge;
                    this.satelliteItem.ImageDefault = ImageResources4.SatelliteIconLarge;
                    this.routeItem.ImageDefault = ImageResources4.RouteIconLarge;
                    this.toolbarItemSync.ImageDefault = ImageResources4.SyncIconLarge;
                }
            }
            else {
                this.mapItem.ImageDefault = ImageResources4.MapIconSmall;
                this.satelliteItem.ImageDefault = ImageResources4.SatelliteIconSmall;
                this.routeItem.ImageDefault = ImageResources4.RouteIconSmall;
                this.toolbarItemSync.ImageDefault = ImageResources4.SyncIconSmall;
            }

            // 
            // toolbar
            // 
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            if (DisplayMetrics.UseLargeToolbar) {
                this.toolbar.BackColor = System.Drawing.Color.Black;
            }
            else {
                this.toolbar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            }
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(this.mapItem);
            this.toolbar.Items.Add(this.satelliteItem);
            this.toolbar.Items.Add(this.toolbarItemSync);
            this.toolbar.Items.Add(this.routeItem);
            this.toolbar.Name = Strings.Get(11909);
            this.toolbar.Size = new System.Drawing.Size(workRect.Width, 48 * DisplayMetrics.Factor);
            this.toolbar.TabStop = false;
            this.toolbar.ItemEntered += new System.EventHandler(this.OnToolbarItemClick);
            this.toolbar.ItemSpacing = DisplayMetrics.Factor;
            this.toolbar.ItemsAlignment = global::Resco.Controls.CommonControls.Alignment.MiddleRight;

            if (!DisplayMetrics.UseLargeToolbar) {
                this.pageTabs.Size = new System.Drawing.Size(workRect.Width, workRect.Height - 28 * DisplayMetrics.Factor);

                this.toolbar.Height = 28 * DisplayMetrics.Factor;

                this.mapItem.CustomSize = new System.Drawing.Size(compactMapItemWidth * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.mapItem.ImageAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
                this.mapItem.FocusedFont = DisplayMetrics.SmallFont;
                this.mapItem.Font = DisplayMetrics.SmallFont;

                this.satelliteItem.CustomSize = new System.Drawing.Size(compactItemWidth * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.satelliteItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
                this.satelliteItem.FocusedFont = DisplayMetrics.SmallFont;
                this.satelliteItem.Font = DisplayMetrics.SmallFont;

                this.routeItem.CustomSize = new System.Drawing.Size((compactRouteTextWidth + compactRouteIconWidth + 1) * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.routeItem.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
                this.routeItem.FocusedFont = DisplayMetrics.SmallFont;
                this.routeItem.Font = DisplayMetrics.SmallFont;
               
                this.toolbarItemSync.CustomSize = new System.Drawing.Size(compactItemWidth * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                this.toolbarItemSync.TextAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
                this.toolbarItemSync.FocusedFont = DisplayMetrics.SmallFont;
                this.toolbarItemSync.Font = DisplayMetrics.SmallFont;
            }

            // 
            // MainForm
            // 
            this.Controls.Add(this.pageTabs);
            this.Controls.Add(this.toolbar);
            
            ((System.ComponentModel.ISupportInitialize)(this.pageTabs)).EndInit();
            base.Load += new EventHandler(this.HandleLoad);
            base.Closed += new EventHandler(HandleClosed);
            base.KeyDown += new KeyEventHandler(this.HandleKeyDown);
            base.Disposed += new EventHandler(this.HandleDisposed);

            if (pageLoader != null) {
                if (locationService != null) {
                    locationService.EpochReceived += new EpochCallback(OnEpoch);
                    locationService.ActionRequested += new ActionCallback(OnAction);

                    locationService.setRecording(this.deviceInfo.DeviceId, this.deviceInfo.Model, this.deviceInfo.Platform, this.appContext.Chat.UserName, this.appContext.Chat.AccountId, this.deviceInfo.HasGps && !this.deviceInfo.IsEmulator, this.deviceInfo.GpsPort);
                }
            }

            this.refreshTimer = new System.Windows.Forms.Timer();
            if (pageLoader != null) {
                this.refreshTimer.Interval = (int)pageLoader.Options.PreferenceValues.RefreshInterval;
            }
            else if (messageBus != null) {
                if (messageBus.Configuration.Tracking.RefreshInterval > 0)
                    this.refreshTimer.Interval = (int)messageBus.Configuration.Tracking.RefreshInterval;
                else
                    this.refreshTimer.Interval = 1000;
            }
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTick);

            base.ResumeLayout();
        }

        private void HandleLoad(Object b, System.EventArgs c) {
            pageIndex = 0;
            pageTabs.SelectedIndex = 0;
            BuildLayout();
            bool viewSet = false;
            if (pageLoader != null) {
                if (appContext.Clock.IsSynchronized()) {
                    BoundsInfo tempPointAccuracy;
                    Point2D tempActualPosition;
                    bool tempSearchResult;
                    // Needs both a stored fix and a successful search; for example, position (500,
                    // 300) gives a view box from 490 to 510 by 290 to 310.
                    if (locationService.TryGetLastPosition(out tempPointAccuracy, out tempSearchResult, out tempActualPosition)) {
                        if (tempSearchResult) {
                            BoundingBox actualViewWindow;
                            actualViewWindow.MinX = tempActualPosition.X - 10d;
                            actualViewWindow.MinY = tempActualPosition.Y - 10d;
                            actualViewWindow.MaxX = tempActualPosition.X + 10d;
                            actualViewWindow.MaxY = tempActualPosition.Y + 10d;

                            this.itemsView.ZoomTo(actualViewWindow, false, true);
                            viewSet = true;
                        }
                    }
                }
            }
            // The fallback box is ±100 around the channel choices point when messageBus exists,
            // otherwise the full extent.
            if (!viewSet) {
                if (messageBus != null) {
                    currentScale = messageBus.Configuration.Map.Scale;
                    BoundingBox actualViewWindow;
                    actualViewWindow.MinX = appContext.Channel.Choices.X - 100;
                    actualViewWindow.MinY = appContext.Channel.Choices.Y - 100;
                    actualViewWindow.MaxX = appContext.Channel.Choices.X + 100;
                    actualViewWindow.MaxY = appContext.Channel.Choices.Y + 100;

                    this.itemsView.ZoomTo(actualViewWindow, false, true);
                    // Record interval and distance are only pushed on this messageBus path.
                    messageBus.SetRecordInterval(messageBus.Configuration.Tracking.RecordInterval);
                    messageBus.SetRecordDistance(messageBus.Configuration.Tracking.RecordDistance);
                }
                else {
                    this.itemsView.ZoomToExtent();
                }
            }

            this.StartUpdates(true);
            this.SelectPage(true, pageIndex);
        }

        private void HandleClosed(Object b, System.EventArgs c) {


            // The cleanedUp flag keeps a repeated close from stopping recording, saving options or
            // releasing resources a second time.
            if (!cleanedUp) {
                if (messageBus != null) {
                    if (messageBus.IsRecording) {
                        messageBus.StopRecording();
                    }
                    messageBus.Configuration.Save();
                }

                if (pageLoader != null) {
                    if (locationService.IsRecording) {
                        locationService.StopRecording();
                    }
                    // A newly created delegate unsubscribes the earlier one because delegates with
                    // the same target and method compare equal.
                    locationService.EpochReceived -= new EpochCallback(OnEpoch);
                    locationService.ActionRequested -= new ActionCallback(OnAction);
                    pageLoader.Options.Save();
                }
                StopUpdates(true);

                if (this.itemsView != null)
                    this.itemsView.ReleaseResources();

                cleanedUp = true;
            }

        }
        #endregion
    }
}
