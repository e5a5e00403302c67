/*
 * Builds the editor screen and runs its lifecycle. BuildLayout places a two-page tab control above
 * a bottom toolbar of four items, sized from the work area and the display scale factor, and wires
 * the form's load, close, key and dispose handlers. The Configure overloads set the render mode
 * and either bounds or a brush tool before the screen is shown. OnFormLoad subscribes to the
 * controller's events and enters the screen. OnFormClosed and OnFormDisposed unsubscribe and exit,
 * and each has its own flag so that its teardown runs only once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App {
    internal sealed partial class EditorDialog : ScreenBase {
        private void BuildLayout() {
            // Paired with ResumeLayout at the end, so layout runs once after every control has
            // been created and sized.
            SuspendLayout();
            AutoScroll = false;
            AutoScaleEnabled = false;
            // All positions and heights below come from this work area, so the tabs start at its
            // top rather than at zero.
            var r = WorkArea;
            detailsTab = new TabPage();
            detailPage = new TabPage();
            mainTabs = new TabControl();
            ((System.ComponentModel.ISupportInitialize)mainTabs).BeginInit();
            mainTabs.Location = new Point(0, r.Top);
            mainTabs.ToolbarSize = new Size(226, 0);
            // Leaves room for a 48-unit bar; with Factor 2 and a work-area height of 588 the tabs
            // get 588 - 96 = 492. On colour displays this is replaced further down.
            mainTabs.Size = new Size(r.Width, r.Height - 48 * DisplayMetrics.Factor);
            mainTabs.TabPages.Add(detailsTab);
            mainTabs.TabPages.Add(detailPage);
            mainTabs.SelectedIndexChanged += HandleTabChanged;
            nextItem = new ToolbarItem();
            nextItem.AutoTransparent = true;
            nextItem.BackColor = Color.Black;
            nextItem.CustomSize = new Size(50 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            nextItem.FocusedColor = CBackgr;
            nextItem.FocusedForeColor = Color.White;
            nextItem.FocusedFont = DisplayMetrics.ToolbarFont;
            nextItem.Font = DisplayMetrics.ToolbarFont;
            nextItem.ForeColor = Color.White;
            nextItem.ImageAlignment = Alignment.TopCenter;
            nextItem.ItemSizeType = ToolbarItemSizeType.CustomSizeFit;
            nextItem.Name = "ToolbarButtonPoint";
            nextItem.Text = labels[0];
            nextItem.TextAlignment = Alignment.BottomCenter;
            nextItem.ToolbarItemBehavior = ToolbarItemBehaviorType.Standard;
            // The labels[0] text set above is overwritten here, so this item ends up with no text,
            // and it starts disabled like clearItem.
            nextItem.Text = "";
            nextItem.Enabled = false;
            confirmItem = new ToolbarItem();
            confirmItem.AutoTransparent = true;
            confirmItem.BackColor = Color.Black;
            confirmItem.CustomSize = new Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            confirmItem.FocusedColor = CBackgr;
            confirmItem.FocusedForeColor = Color.White;
            confirmItem.FocusedFont = DisplayMetrics.ToolbarFont;
            confirmItem.Font = DisplayMetrics.ToolbarFont;
            confirmItem.ForeColor = Color.White;
            confirmItem.ImageAlignment = Alignment.TopCenter;
            confirmItem.ItemSizeType = ToolbarItemSizeType.CustomSizeFit;
            confirmItem.Name = "ToolbarButtonLocations";
            confirmItem.Text = labels[1];
            confirmItem.TextAlignment = Alignment.BottomCenter;
            confirmItem.ToolbarItemBehavior = ToolbarItemBehaviorType.Standard;
            clearItem = new ToolbarItem();
            clearItem.AutoTransparent = true;
            clearItem.BackColor = Color.Black;
            clearItem.CustomSize = new Size(49 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            clearItem.FocusedColor = CBackgr;
            clearItem.FocusedForeColor = Color.White;
            clearItem.FocusedFont = DisplayMetrics.ToolbarFont;
            clearItem.Font = DisplayMetrics.ToolbarFont;
            clearItem.ForeColor = Color.White;
            clearItem.ImageAlignment = Alignment.TopCenter;
            clearItem.ItemSizeType = ToolbarItemSizeType.CustomSizeFit;
            clearItem.Name = "ToolbarButtonEncode";
            clearItem.TextAlignment = Alignment.BottomCenter;
            clearItem.ToolbarItemBehavior = ToolbarItemBehaviorType.Standard;
            clearItem.Enabled = false;
            deleteButton = new ToolbarItem();
            deleteButton.AutoTransparent = true;
            deleteButton.BackColor = Color.Black;
            deleteButton.CustomSize = new Size(89 * DisplayMetrics.Factor, 48 * DisplayMetrics.Factor);
            deleteButton.FocusedColor = CBackgr;
            deleteButton.FocusedForeColor = Color.White;
            deleteButton.FocusedFont = DisplayMetrics.ToolbarFont;
            deleteButton.Font = DisplayMetrics.ToolbarFont;
            deleteButton.ForeColor = Color.White;
            deleteButton.ImageAlignment = Alignment.TopCenter;
            deleteButton.ItemSizeType = ToolbarItemSizeType.CustomSizeFit;
            deleteButton.Name = "ToolbarButtonMap";
            deleteButton.Text = labels[2];
            deleteButton.TextAlignment = Alignment.BottomCenter;
            deleteButton.ToolbarItemBehavior = ToolbarItemBehaviorType.Standard;
            // VGA with Leadtools uses the VGA image properties, VGA without Leadtools puts the
            // large images into the default properties, and other displays get the small images.
            if (DisplayMetrics.IsVga) {
                if (DisplayMetrics.UseLeadtools) {
                    confirmItem.ImageDefaultVGA = ImageResources4.PointsLarge;
                    // The one 1x1 bitmap created here is also the disabled image of clearItem.
                    confirmItem.ImageDisabledVGA = new Bitmap(1, 1);
                    clearItem.ImageDefaultVGA = ImageResources4.EncodeLarge;
                    clearItem.ImageDisabledVGA = confirmItem.ImageDisabledVGA;
                    deleteButton.ImageDefaultVGA = ImageResources4.MapLarge;
                }
                else {
                    confirmItem.ImageDefault = ImageResources4.PointsLarge;
                    confirmItem.ImageDisabled = new Bitmap(1, 1);
                    clearItem.ImageDefault = ImageResources4.EncodeLarge;
                    clearItem.ImageDisabled = confirmItem.ImageDisabled;
                    deleteButton.ImageDefault = ImageResources4.MapLarge;
                }
            }
            else {
                confirmItem.ImageDefault = ImageResources4.Points;
                confirmItem.ImageDisabled = new Bitmap(1, 1);
                clearItem.ImageDefault = ImageResources4.Encode;
                clearItem.ImageDisabled = confirmItem.ImageDisabled;
                deleteButton.ImageDefault = ImageResources4.Map;
            }
            actionBar = new ToolbarControl();
            // Monochrome displays get a black bar and all others a light grey one.
            if (DisplayMetrics.IsMonochrome)
                actionBar.BackColor = Color.Black;
            else
                actionBar.BackColor = Color.FromArgb(221, 221, 221);
            actionBar.Dock = DockStyle.Bottom;
            // The order of adding is the left-to-right order of the items, and MiddleRight
            // alignment pushes the group to the right edge.
            actionBar.Items.Add(confirmItem);
            actionBar.Items.Add(nextItem);
            actionBar.Items.Add(clearItem);
            actionBar.Items.Add(deleteButton);
            actionBar.Name = "Menu";
            actionBar.Size = new Size(r.Width, 48 * DisplayMetrics.Factor);
            actionBar.TabStop = false;
            actionBar.ItemSpacing = DisplayMetrics.Factor;
            // A single handler receives ItemEntered for all four items.
            actionBar.ItemEntered += ConfirmSelection;
            actionBar.ItemsAlignment = Alignment.MiddleRight;
            // On colour displays the bar shrinks to 28 units and the tabs grow to fill the freed
            // space. With Factor 1 and height 268 the tabs become 240 high, and the items become
            // 80 + 79 + 79 + 79 = 317 units wide plus spacing. confirmItem switches to the
            // bar-sized images and loses its text; the other three lose their images and show only
            // centred caption text.
            if (!DisplayMetrics.IsMonochrome) {
                mainTabs.Size = new Size(r.Width, r.Height - 28 * DisplayMetrics.Factor);
                actionBar.Height = 28 * DisplayMetrics.Factor;
                confirmItem.CustomSize = new Size(80 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                confirmItem.ImageAlignment = Alignment.MiddleCenter;
                confirmItem.FocusedFont = DisplayMetrics.CaptionFont;
                confirmItem.Font = DisplayMetrics.CaptionFont;
                confirmItem.ImageDefault = ImageResources4.PointsBar;
                confirmItem.ImageDefaultVGA = ImageResources4.PointsBarLarge;
                confirmItem.Text = "";
                nextItem.CustomSize = new Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                nextItem.TextAlignment = Alignment.MiddleCenter;
                nextItem.FocusedFont = DisplayMetrics.CaptionFont;
                nextItem.Font = DisplayMetrics.CaptionFont;
                nextItem.ImageDefault = null;
                nextItem.ImageDefaultVGA = null;
                clearItem.CustomSize = new Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                clearItem.TextAlignment = Alignment.MiddleCenter;
                clearItem.FocusedFont = DisplayMetrics.CaptionFont;
                clearItem.Font = DisplayMetrics.CaptionFont;
                clearItem.ImageDefault = null;
                clearItem.ImageDefaultVGA = null;
                deleteButton.CustomSize = new Size(79 * DisplayMetrics.Factor, 28 * DisplayMetrics.Factor);
                deleteButton.TextAlignment = Alignment.MiddleCenter;
                deleteButton.FocusedFont = DisplayMetrics.CaptionFont;
                deleteButton.Font = DisplayMetrics.CaptionFont;
                deleteButton.ImageDefault = null;
                deleteButton.ImageDefaultVGA = null;
            }
            // Both controls are added only after their final sizes are set; the docked bar then
            // takes the bottom of the form.
            Controls.Add(mainTabs);
            Controls.Add(actionBar);
            ((System.ComponentModel.ISupportInitialize)mainTabs).EndInit();
            // These handlers make up the lifecycle below: OnFormLoad enters, OnFormClosed exits,
            // and OnFormDisposed exits again and saves state.
            Load += OnFormLoad;
            Closed += OnFormClosed;
            KeyDown += HandleKeyDown;
            Disposed += OnFormDisposed;
            // The low-memory flag is passed as true only when the session reports low memory and
            // the device is not charging.
            controller.RegisterMemoryObserver(AppContext.UserSession.ImageCache, AppContext.UserSession.DatasetCache, AppContext.UserSession.LayerCache, AppContext.UserSession.MemoryUsage, AppContext.UserSession.MemoryLimit, AppContext.UserSession.IsLowMemory && !AppContext.UserSession.IsCharging, AppContext.UserSession.ReleaseOnInit);
            refreshTimer = new System.Windows.Forms.Timer();
            // The preference value is cast to int for the timer interval; the timer is created and
            // wired here but not started.
            refreshTimer.Interval = (int)connectionState.Settings.PreferenceValues.RefreshInterval;
            refreshTimer.Tick += RefreshView;
            ResumeLayout();
        }
        /// <summary>
        /// Bounds-only setup: it clears any selected brush tool, unlocks, and resets the threshold
        /// to zero.
        /// </summary>
        public void Configure(RenderMode mode, Point2D lowerBound, Point2D upperBound) {
            deviceInfo = mode;
            selection = null;
            minimumBounds = lowerBound;
            maximumBounds = upperBound;
            isLocked = false;
            threshold = 0d;
        }
        /// <summary>
        /// Same as the bounds-only overload, but it also sets the current position, the three scale
        /// factors and the dirty flag.
        /// </summary>
        public void Configure(RenderMode mode, Point2D lowerBound, Point2D upperBound, Point2D position, double factorX, double factorY, double factorZ, bool dirty) {
            deviceInfo = mode;
            selection = null;
            minimumBounds = lowerBound;
            maximumBounds = upperBound;
            currentPosition = position;
            scaleX = factorX;
            scaleY = factorY;
            scaleZ = factorZ;
            isDirty = dirty;
            isLocked = false;
            threshold = 0d;
        }
        /// <summary>
        /// Brush-tool setup leaves the bounds, position and scales as they were and only replaces
        /// the selection.
        /// </summary>
        public void Configure(RenderMode mode, BrushTool item) {
            deviceInfo = mode;
            selection = item;
            isLocked = false;
            threshold = 0d;
        }
        private void OnFormLoad(object sender, System.EventArgs e) {
            SyncZoomFromNavigator();
            // Re-arms OnFormClosed, which does nothing while this flag is true.
            suppressEvents = false;
            controller.EpochReceived += OnEpochReceived;
            controller.ActionRequested += OnActionRequested;
            mainTabs.SelectedIndex = 0;
            // Calls the tab handler directly so the first tab's state is applied even if selecting
            // index 0 raises no change event.
            HandleTabChanged(null, null);
            // When the connection is not configured, isReady is set so that disposal later calls
            // OnExit(true) to match this OnEnter(true).
            if (!connectionState.IsConfigured()) {
                isReady = true;
                OnEnter(true);
            }
            else {
                OnEnter(false);
            }
            // The detail panel is optional; when present it is attached here and detached on
            // close.
            if (detailPanel != null) {
                detailPanel.Attach();
            }
        }
        /// <summary>
        /// Stops the controller if it is running, removes both event handlers and exits. Setting
        /// suppressEvents at the end makes any repeat close a no-op until the next load.
        /// </summary>
        private void OnFormClosed(object sender, System.EventArgs e) {
            if (!suppressEvents) {
                if (controller.IsActive) {
                    controller.Stop();
                }
                controller.EpochReceived -= OnEpochReceived;
                controller.ActionRequested -= OnActionRequested;
                OnExit(false);
                if (detailPanel != null) {
                    detailPanel.Detach();
                }
                suppressEvents = true;
            }
        }
        /// <summary>
        /// wasCancelled guards this teardown so a second Disposed event does nothing. isInitialized
        /// stays true only while the teardown runs.
        /// </summary>
        private void OnFormDisposed(object sender, System.EventArgs e) {
            if (!wasCancelled) {
                isInitialized = true;
                if (controller.IsActive) {
                    controller.Stop();
                }
                controller.EpochReceived -= OnEpochReceived;
                controller.ActionRequested -= OnActionRequested;
                // Only the unconfigured path in OnFormLoad sets isReady, so OnExit(true) runs only
                // after a matching OnEnter(true).
                if (isReady) {
                    OnExit(true);
                    isReady = false;
                }
                // Persists the connection settings, then stores the navigation view's state in
                // both the profile and the user session.
                connectionState.Settings.Save();
                AppContext.Profile.Store(NavigationForm.Instance.View.State);
                AppContext.UserSession.Store(NavigationForm.Instance.View.State);
                // The command handler is disposed and cleared, so a later disposal cannot dispose
                // it twice.
                if (commandHandler != null) {
                    commandHandler.Dispose();
                    commandHandler = null;
                }
                isInitialized = false;
                wasCancelled = true;
            }
        }
    }
}
