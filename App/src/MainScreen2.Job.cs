using System;
using System.Drawing;
using System.Windows.Forms;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The point-measuring screen's frame and its job: the session's header, the distance view
    /// or the map of the drawing's points, the text a point's name is made from (trackList), and
    /// the buttons that measure. Play takes the session's averaged position at once (automatic
    /// trigger) or starts averaging until Stop (manual trigger; Pause holds the epochs back);
    /// the position the drawing's projection gives is stored with its observation (TrySave),
    /// named by the name template from the text typed, or the next point name without one.
    /// </summary>
    internal sealed partial class MainScreen2
    {
        // The size of the points the map shows, in layout units, and their colour (palette index).
        private const short PointSize = 8;
        private const short PointColor = 4;

        /// <summary>The session's epoch count when the measurement under way started.</summary>
        private int firstEpoch;

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.Caption = this.historyItems[0];
            Rectangle b = this.ContentBounds;
            this.firstTab = new TabPage();
            this.firstTab.TabItem.Text = this.historyItems[1];
            this.mainTabs = new TabControl();
            this.mainTabs.Location = new Point(0, b.Top);
            this.mainTabs.Size = new Size(b.Width, b.Height);
            this.mainTabs.TabPages.Add(this.firstTab);
            base.Controls.Add(this.mainTabs);
            this.refreshTimer = new Timer();
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new EventHandler(this.OnRefreshTimerTick);
            base.Load += new EventHandler(this.OnScreenLoad);
            base.Closed += new EventHandler(this.OnScreenClosed);
            base.ResumeLayout();
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.BuildLayout();
            // The box takes the text a point's name is made from, letters too, as typed.
            this.trackList.TakesText = true;
            this.itemsView.PaintPoints += new CallbackQueue(this.DrawPoints);
            this.UpdateSourceCatalog();
            this.isInitialized = true;
            this.refreshTimer.Enabled = true;
        }

        /// <summary>A measurement under way ends unstored; the session takes epochs again.</summary>
        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.isClosing = true;
            this.refreshTimer.Enabled = false;
            this.refreshTimer.Dispose();
            if (this.mediaState != DataRate.None)
            {
                this.context.SetActive(true);
                this.context.Stop();
            }
        }

        /// <summary>Each second of a measurement: its time, and its epochs on the progress bar.</summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            if (this.mediaState == DataRate.Rate1)
            {
                this.elapsedSeconds += this.refreshTimer.Interval / 1000d;
                this.volumeSlider.Value = Math.Min(this.volumeSlider.Maximum, this.context.EpochCount - this.firstEpoch);
            }
            this.UpdatePlayButton();
            this.UpdatePauseButton();
            this.UpdateStopButton();
        }

        // Measuring: mediaState is None while idle, Rate1 while averaging, Rate2 while paused.

        private void OnPlayButtonClick(object sender, EventArgs e)
        {
            if (this.mediaState == DataRate.Rate2)
            {
                this.context.SetActive(true);
                this.mediaState = DataRate.Rate1;
            }
            else if (this.context.Instrument.Config.TriggerMode == TriggerMode.Manual)
            {
                double horizontalAngle, zenithAngle;
                Measurement slopeDistance;
                this.context.Measure(false, out horizontalAngle, out zenithAngle, out slopeDistance);
                if (this.context.IsRunning)
                {
                    this.mediaState = DataRate.Rate1;
                    this.firstEpoch = this.context.EpochCount;
                    this.elapsedSeconds = 0d;
                    this.volumeSlider.Value = 0;
                    this.volumeSlider.Visible = true;
                }
            }
            else
            {
                double latitude, longitude;
                Measurement height;
                if (this.context.GetPoint(true, out latitude, out longitude, out height))
                {
                    this.StoreMeasured(latitude, longitude, height);
                }
            }
            this.OnRefreshTimerTick(null, null);
        }

        /// <summary>Holds the epochs back until Play; the average so far is kept.</summary>
        private void OnPauseButtonClick(object sender, EventArgs e)
        {
            if (this.mediaState == DataRate.Rate1)
            {
                this.context.SetActive(false);
                this.mediaState = DataRate.Rate2;
            }
            this.OnRefreshTimerTick(null, null);
        }

        /// <summary>Ends the measurement and stores its averaged position.</summary>
        private void OnStopButtonClick(object sender, EventArgs e)
        {
            if (this.mediaState == DataRate.None)
            {
                return;
            }
            this.context.SetActive(true);
            double latitude, longitude;
            Measurement height;
            bool averaged = this.context.GetPoint(false, out latitude, out longitude, out height);
            this.context.Stop();
            this.mediaState = DataRate.None;
            this.volumeSlider.Visible = false;
            if (averaged)
            {
                this.StoreMeasured(latitude, longitude, height);
            }
            this.OnRefreshTimerTick(null, null);
        }

        /// <summary>
        /// Takes a measured position (degrees, metres): the geographic one is where it was
        /// measured from (location), the one the drawing's projection gives is the point's; a
        /// point the projection cannot place is stored without a position. Then the point is
        /// stored under the name made from the text typed.
        /// </summary>
        private void StoreMeasured(double latitude, double longitude, Measurement height)
        {
            this.location = new Point2D(longitude, latitude, height.Value, height.IsSet);
            double easting, northing;
            Measurement elevation;
            this.isBusy = this.host.Clock.TryConvert(Geometry.ToRadians(latitude), Geometry.ToRadians(longitude), height.Value, out easting, out northing, out elevation);
            this.currentPosition = new Point2D(easting, northing, elevation.Value, this.isBusy && elevation.IsSet);
            this.offsetX = easting;
            this.offsetY = northing;
            this.format = elevation;
            this.searchText = this.trackList.Text.Trim();
            if (this.TrySave())
            {
                this.itemsView.Redraw();
            }
            this.UpdateSourceCatalog();
        }

        private void UpdatePlayButton()
        {
            this.playButton.Text = this.historyItems[11];
            this.playButton.Enabled = this.context.IsReady() && this.mediaState != DataRate.Rate1;
        }

        private void UpdatePauseButton()
        {
            this.pauseButton.Text = this.historyItems[12];
            this.pauseButton.Enabled = this.mediaState == DataRate.Rate1;
        }

        private void UpdateStopButton()
        {
            this.stopButton.Text = this.historyItems[13];
            this.stopButton.Enabled = this.mediaState != DataRate.None;
        }

        /// <summary>The box shows the text the next point's name is made from.</summary>
        private void UpdateTrackList()
        {
            if (this.searchText == null)
            {
                this.searchText = "";
            }
            this.trackList.Text = this.searchText;
        }

        /// <summary>The distance view shows the distance from the target to where the point was
        /// measured; it or the map shows, as isVisible says.</summary>
        private void UpdateSourceCatalog()
        {
            this.sourceCatalog.Distance = Geometry.CenterDistance(this.host.Customer.Choices.Latitude, this.host.Customer.Choices.Longitude, this.location.Latitude, this.location.Longitude);
            this.sourceCatalog.Visible = this.isVisible;
            this.itemsView.Visible = !this.isVisible;
        }

        /// <summary>The time the new observation is made.</summary>
        private DateTime CreateTimestamp()
        {
            return DateTime.Now;
        }

        /// <summary>The box's button finds the point named from its text and shows it on the map.</summary>
        private void OnTrackListButtonClick(object sender, Resco.Controls.CommonControls.TouchTextBoxButtonEventArgs e)
        {
            this.searchText = this.trackList.Text.Trim();
            EntryEventArgs found;
            string name = NavigationForm.Options.NameTemplate.Replace(Strings.Get(1470), this.searchText);
            if (this.searchText.Length > 0 && (this.host.Project.TryFindPoint(name, true, true, out found) || this.host.Project.TryFindPoint(this.searchText, true, true, out found)) && found.HasPosition)
            {
                this.isVisible = false;
                this.UpdateSourceCatalog();
                this.itemsView.CenterOn(found.Position.X, found.Position.Y, 0d);
            }
        }

        private void DrawPoints()
        {
            short id = 0;
            foreach (object item in this.host.Project.Points)
            {
                EntryEventArgs point = item as EntryEventArgs;
                if (point != null && point.HasPosition && !point.IsDeleted)
                {
                    this.itemsView.DrawPoint(point.Position.X, point.Position.Y, 0d, point.Name, point.Code, point.Position.Z, PointSize, PointColor, -1, 1,
                        UpdateMode.Normal, DrawMode.Normal, false, ref id);
                }
            }
        }

        // The header: its arrow shows the map (expanded) or the distance view (collapsed).

        private void OnDetailsStateExpanded(object sender, EventArgs e)
        {
            this.isVisible = false;
            this.UpdateSourceCatalog();
        }

        private void OnDetailsStateCollapsed(object sender, EventArgs e)
        {
            this.isVisible = true;
            this.UpdateSourceCatalog();
        }

        private void OnDetailsStateRefreshed(object sender, EventArgs e)
        {
            this.OnRefreshTimerTick(null, null);
        }

        private void OnDetailsStateModeChanged(ReductionMode mode, bool reduced)
        {
            this.isDirty = true;
        }

        private void OnSourceCatalogDoubleClick(object sender, EventArgs e)
        {
            this.OnDetailsStateExpanded(sender, e);
        }

        // The target's field: a change is noted; its action key ends the measurement and stores it.

        private void OnPlaybackControllerChanged(object sender, EventArgs e)
        {
            this.isDirty = true;
        }

        private void OnPlaybackControllerAction(object sender, EventArgs e)
        {
            this.OnStopButtonClick(sender, e);
        }

        // The map: a double tap shows the distance view again; other changes draw it again.

        private void OnItemsViewItemActivated(object sender, EventArgs e)
        {
            this.OnDetailsStateCollapsed(sender, e);
        }

        private void OnItemsViewItemClick(object sender, EventArgs e)
        {
            this.itemsView.Focus();
        }

        private void OnItemsViewSelectionChanged(object sender, EventArgs e)
        {
            this.itemsView.Redraw();
        }

        private void OnItemsViewValueChanged()
        {
            this.itemsView.Redraw();
        }

        private void OnItemsViewItemAdded()
        {
            this.itemsView.Redraw();
        }

        private void OnItemsViewItemRemoved()
        {
            this.itemsView.Redraw();
        }

        private void OnItemsViewItemUpdated()
        {
            this.itemsView.Redraw();
        }

        private void OnItemsViewIndexChanging(out int value)
        {
            value = this.selectedIndex;
        }

        private void OnItemsViewIndexChanged(out int value)
        {
            value = this.selectedIndex;
        }
    }
}
