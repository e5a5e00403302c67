/*
 * Switches the editor dialog's controls between enabled and disabled. It also builds a header
 * band, starts and stops a refresh timer, and turns each tracking fix into a target point with a
 * station and an offset. ProcessTrackingUpdate calls UpdateTrackingState, which writes the shared
 * fields viewOffset, currentMeasure, elapsedSeconds, isVisibleHint, finalSize and pendingMeasure;
 * ProcessTrackingUpdate then reads them to drive the detail or footer panel. OnEnter and OnExit
 * run in mirrored order: OnEnter activates the connection, then the presenter, then restarts the
 * timer, and OnExit stops the timer with one last refresh before deactivating the presenter and
 * then the connection.
 */
namespace App
{
    using Resco.Controls.CommonControls;
    using Resco.Controls.OutlookControls;
    using Alignment = Resco.Controls.CommonControls.Alignment;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed partial class EditorDialog : ScreenBase
    {
        /// <summary>
        /// Sets each control's Enabled flag, then picks the delete button's caption and icon from
        /// the state, the DPI and the Leadtools setting. The block after these runs last, so on a
        /// reduced toolbar its cleared texts and images override whatever was set above.
        /// </summary>
        private void ApplyEnabledState(bool enabled)
        {
            this.itemPresenter.Enabled = enabled;
            this.confirmItem.Enabled = enabled;
            // clearItem is disabled whether the dialog is being enabled or not.
            this.clearItem.Enabled = false;
            this.zoomControl.Enabled = enabled;
            this.detailPanel.Enabled = enabled;
            this.noteEdit.Enabled = enabled;
            this.codeEdit.Enabled = enabled;
            if (enabled)
            {
                // On high DPI the large icon goes into ImageDefaultVGA when Leadtools is used and
                // into ImageDefault otherwise; on normal DPI the small icon always goes into
                // ImageDefault.
                this.deleteButton.Text = this.labels[20];
                if (DisplayMetrics.IsHighDpi)
                {
                    if (DisplayMetrics.UseLeadtools)
                    {
                        this.deleteButton.ImageDefaultVGA = ImageResources4.ActiveIconLarge;
                    }
                    else
                    {
                        this.deleteButton.ImageDefault = ImageResources4.ActiveIconLarge;
                    }
                }
                else
                {
                    this.deleteButton.ImageDefault = ImageResources4.ActiveIcon;
                }
            }
            else
            {
                this.deleteButton.Text = this.labels[0x15];
                if (DisplayMetrics.IsHighDpi)
                {
                    if (DisplayMetrics.UseLeadtools)
                    {
                        this.deleteButton.ImageDefaultVGA = ImageResources4.InactiveIconLarge;
                    }
                    else
                    {
                        this.deleteButton.ImageDefault = ImageResources4.InactiveIconLarge;
                    }
                }
                else
                {
                    this.deleteButton.ImageDefault = ImageResources4.InactiveIcon;
                }
            }
            // When enabling, only confirmItem gets a caption back; clearItem's text is left as it
            // was.
            if (enabled)
            {
                this.confirmItem.Text = this.labels[1];
            }
            else
            {
                this.confirmItem.Text = "";
                this.clearItem.Text = "";
            }
            // Without a full toolbar the buttons show no text or images, and the thumbnail and
            // zoom control are only visible while enabled.
            if (!DisplayMetrics.FullToolbar)
            {
                this.confirmItem.Text = "";
                this.thumbnail.Visible = enabled;
                this.zoomControl.Visible = enabled;
                this.clearItem.ImageDefault = null;
                this.clearItem.ImageDefaultVGA = null;
                this.deleteButton.ImageDefault = null;
                this.deleteButton.ImageDefaultVGA = null;
            }
        }

        /// <summary>
        /// Replaces the dateValue and titleLabel fields with a new band across the top of bounds
        /// and a white, centred title inside it. Heights scale with DisplayMetrics.Factor; with a
        /// factor of 2 the band is 64 high and the label sits 10 below the band's top and is 36
        /// high.
        /// </summary>
        private void AddHeaderLabel(Rectangle bounds, Resco.Controls.CommonControls.TabPage page)
        {
            this.dateValue = new BrushStyle();
            this.dateValue.Location = new Point(0, bounds.Top);
            this.dateValue.Size = new Size(bounds.Width, 0x20 * DisplayMetrics.Factor);
            this.titleLabel = new TransparentLabel();
            this.titleLabel.AutoSize = false;
            // The label's location is relative to the band it is added to, not to the page.
            this.titleLabel.Location = new Point(0, 5 * DisplayMetrics.Factor);
            this.titleLabel.Size = new Size(bounds.Width, 0x12 * DisplayMetrics.Factor);
            this.titleLabel.Font = DisplayMetrics.TitleFont;
            this.titleLabel.ForeColor = Color.White;
            this.titleLabel.TextAlignment = Alignment.TopCenter;
            this.titleLabel.Text = this.labels[0x16];
            this.dateValue.Controls.Add(this.titleLabel);
            page.Controls.Add(this.dateValue);
        }

        /// <summary>
        /// Runs at the end of OnEnter: clears the busy flag and restarts the refresh timer.
        /// </summary>
        private void ClearPendingState()
        {
            this.isBusy = false;
            this.refreshTimer.Enabled = true;
        }

        /// <summary>
        /// Does nothing if the timer is null or already stopped, so repeated calls give at most one
        /// final refresh.
        /// </summary>
        private void DisableIfEnabled()
        {
            if (this.refreshTimer != null)
            {
                if (this.refreshTimer.Enabled)
                {
                    this.refreshTimer.Enabled = false;
                    this.RefreshVisibleChild();
                }
            }
        }

        /// <summary>
        /// notify decides whether the connection state is also activated, with the Tracking flag.
        /// </summary>
        private void OnEnter(bool notify)
        {
            if (notify)
            {
                this.connectionState.Activate(ToggleFlags.Tracking);
            }
            this.itemPresenter.Activate();
            this.ClearPendingState();
        }

        /// <summary>
        /// The timer is stopped first, so its final refresh happens while the presenter is still
        /// active.
        /// </summary>
        private void OnExit(bool notify)
        {
            this.DisableIfEnabled();
            this.itemPresenter.Deactivate();
            if (notify)
            {
                this.connectionState.Deactivate();
            }
        }

        /// <summary>
        /// Refreshes at most one panel: the detail panel if it is visible, otherwise the footer
        /// panel if visible. Nothing is refreshed while isInitialized is true.
        /// </summary>
        private void RefreshVisibleChild()
        {
            if (this.isInitialized)
            {
                return;
            }
            if (this.detailPanel != null)
            {
                if (this.detailPanel.Visible)
                {
                    this.detailPanel.RefreshView();
                    return;
                }
            }
            if (this.footerPanel != null)
            {
                if (this.footerPanel.Visible)
                {
                    this.footerPanel.Redraw();
                }
            }
        }

        /// <summary>
        /// Takes one position fix. Without a position, or when no target is matched, the view is
        /// reset. On a match it either shows the position in the detail panel or draws a direction
        /// indicator in the footer panel.
        /// </summary>
        private void ProcessTrackingUpdate(double longitude, double latitude, double altitude, bool hasPosition, double easting, double northing, Measurement elevation, double heading)
        {
            // Read before any state changes, so the detail panel's Highlight reflects the rotation
            // at the moment the fix arrived.
            bool highlight = this.controller.IsRotated();
            // Only on the first fix after isLocked is cleared: the grid conversion's first output
            // is stored in threshold, the second is discarded.
            if (!this.isLocked)
            {
                double ignored;
                Projection.ToGrid(this.controller.CoordinateSystem, longitude, latitude, out this.threshold, out ignored);
                this.isLocked = true;
            }
            if (hasPosition)
            {
                // UpdateTrackingState fills viewOffset with the target point and elapsedSeconds
                // with the offset from it, and returns whether a target was found.
                if (this.UpdateTrackingState(easting, northing, elevation, heading))
                {
                    this.UpdateLayout();
                    if (this.detailPanel != null)
                    {
                        if (this.detailPanel.Visible)
                        {
                            this.detailPanel.Highlight = highlight;
                            // The marker radius passed is twice the user's pointer radius.
                            this.detailPanel.ShowPosition(easting, northing, heading, this.viewOffset.X, this.viewOffset.Y, (double) (this.appContext.UserSession.PointerRadius * 2.0), true, false);
                            return;
                        }
                    }
                    if ((this.footerPanel != null) && (this.footerPanel.Visible && this.isVisibleHint))
                    {
                        double dx;
                        double dy;
                        double startAngle;
                        double endAngle;
                        double deviation;
                        Geometry.GetCircleAngles(easting, northing, this.viewOffset.X, this.viewOffset.Y, out dx, out dy, out startAngle, out endAngle, out deviation);
                        // Multiplying by pendingDirection scales the vector; a value of -1
                        // reverses it.
                        dx *= this.pendingDirection;
                        dy *= this.pendingDirection;
                        // The angle routine's deviation is replaced by the absolute offset.
                        deviation = Math.Abs(this.elapsedSeconds);
                        // Keeps the gauge range around the offset: with RangeScale 10, an offset
                        // of 9 (at least 8.5) gives 9.9, an offset of 1 (at most 1.5) gives 1.1,
                        // an offset of 5 leaves 10, and an offset of 0 resets the range to 1.0.
                        if (deviation <= 0.0)
                        {
                            this.footerPanel.RangeScale = 1.0;
                        }
                        else if ((deviation <= (this.footerPanel.RangeScale * 0.15)) || (deviation >= (this.footerPanel.RangeScale * 0.85)))
                        {
                            this.footerPanel.RangeScale = deviation * 1.1;
                        }
                        // Subtracting the heading turns the bearing to the target into a direction
                        // relative to the device.
                        this.footerPanel.ShowIndicator(Geometry.Bearing(dx, dy) - heading, 0.0, this.elapsedSeconds, this.elapsedSeconds, 0.0, "", this.controller.IsRotated());
                        return;
                    }
                }
                else
                {
                    this.detailPanel.ShowPosition(easting, northing, heading, true, false);
                    this.ResetView();
                }
            }
            else
            {
                this.ResetView();
            }
        }

        /// <summary>
        /// Works out the target point, the station along the selection and the signed offset for
        /// one fix. The method used depends on deviceInfo: nearest point on a selection, projection
        /// onto a segment, or intersection with a circle. Every output is reset first, so a failed
        /// match leaves them invalid and zero.
        /// </summary>
        private bool UpdateTrackingState(double easting, double northing, Measurement elevation, double heading)
        {
            this.currentMeasure.Value = 0.0;
            this.currentMeasure.IsValid = false;
            this.elapsedSeconds = 0.0;
            this.isVisibleHint = false;
            this.initialSize.IsValid = false;
            this.initialSize.Value = 0.0;
            this.finalSize.IsValid = false;
            this.finalSize.Value = 0.0;
            Point2D first = default(Point2D);
            Point2D second = default(Point2D);
            if (this.deviceInfo == RenderMode.Normal)
            {
                double nearestX;
                double nearestY;
                double station;
                double offset;
                Measurement level;
                // FindNearest writes the nearest point into viewOffset, the station into
                // currentMeasure and the offset into elapsedSeconds, and returns whether a match
                // was found.
                this.isVisibleHint = this.selection.FindNearest(easting, northing, out this.viewOffset.X, out this.viewOffset.Y, out this.viewOffset.Z, out this.currentMeasure.Value, out this.elapsedSeconds);
                this.currentMeasure.IsValid = this.isVisibleHint;
                double totalLength = this.selection.GetTotalLength();
                // Inverted counts the station from the far end: with a length of 100, a station of
                // 30 becomes 70.
                if (this.primaryScheme == Toggle.Inverted)
                {
                    this.currentMeasure.Value = totalLength - this.currentMeasure.Value;
                }
                // secondaryScheme 0 takes the height at the start of the selection and Inverted
                // takes it at the end; any other value keeps the height from FindNearest.
                if (this.secondaryScheme == 0)
                {
                    this.selection.Locate(0.0, 0.0, out nearestX, out nearestY, out this.viewOffset.Z, out station, out offset, out level);
                }
                else if (this.secondaryScheme == Toggle.Inverted)
                {
                    this.selection.Locate(totalLength, 0.0, out nearestX, out nearestY, out this.viewOffset.Z, out station, out offset, out level);
                }
            }
            else if (this.deviceInfo == RenderMode.Outline)
            {
                // A segment between minimumBounds and maximumBounds always yields a projection, so
                // it always counts as a match.
                this.isVisibleHint = true;
                Geometry.ProjectToSegment(this.minimumBounds.X, this.minimumBounds.Y, this.minimumBounds.Z, this.maximumBounds.X, this.maximumBounds.Y, this.maximumBounds.Z, easting, northing, out this.viewOffset.X, out this.viewOffset.Y, out this.viewOffset.Z, out this.currentMeasure.Value, out this.elapsedSeconds);
                this.currentMeasure.IsValid = true;
                if (this.primaryScheme == Toggle.Inverted)
                {
                    this.currentMeasure.Value = Geometry.CenterDistance(this.minimumBounds.X, this.minimumBounds.Y, this.maximumBounds.X, this.maximumBounds.Y) - this.currentMeasure.Value;
                }
                if (this.secondaryScheme == 0)
                {
                    this.viewOffset.Z = this.minimumBounds.Z;
                }
                else if (this.secondaryScheme == Toggle.Inverted)
                {
                    this.viewOffset.Z = this.maximumBounds.Z;
                }
            }
            else if (this.deviceInfo == RenderMode.Filled)
            {
                bool firstValid;
                bool secondValid;
                first.Z.Value = 0.0;
                first.Z.IsValid = false;
                second.Z.Value = 0.0;
                second.Z.IsValid = false;
                // A count of 1 uses the single point and a count of 2 uses the point nearer the
                // fix; any other count leaves isVisibleHint false and skips the rest.
                int count = Geometry.IntersectCircle(easting, northing, this.currentPosition.X, this.currentPosition.Y, this.currentPosition.X, this.currentPosition.Y, this.scaleX, this.scaleY, this.scaleZ, this.isDirty, out first.X, out first.Y, out firstValid, out second.X, out second.Y, out secondValid);
                if (count == 1)
                {
                    this.viewOffset.X = first.X;
                    this.viewOffset.Y = first.Y;
                    this.isVisibleHint = true;
                }
                else if (count == 2)
                {
                    if (Geometry.CenterDistance(easting, northing, first.X, first.Y) < Geometry.CenterDistance(easting, northing, second.X, second.Y))
                    {
                        this.viewOffset.X = first.X;
                        this.viewOffset.Y = first.Y;
                    }
                    else
                    {
                        this.viewOffset.X = second.X;
                        this.viewOffset.Y = second.Y;
                    }
                    this.isVisibleHint = true;
                }
                if (this.isVisibleHint)
                {
                    // Station is the arc length from minimumBounds to the chosen point, around
                    // currentPosition with radius scaleX.
                    this.currentMeasure.Value = Geometry.ArcLength(this.currentPosition.X, this.currentPosition.Y, this.minimumBounds.X, this.minimumBounds.Y, this.viewOffset.X, this.viewOffset.Y, this.scaleX, this.isDirty);
                    this.currentMeasure.IsValid = true;
                    // The offset is the distance from the circle, and isDirty flips its sign: with
                    // scaleX 50 and the fix 53 from the centre it is -3 when isDirty and 3
                    // otherwise.
                    if (this.isDirty)
                    {
                        this.elapsedSeconds = this.scaleX - Geometry.CenterDistance(easting, northing, this.currentPosition.X, this.currentPosition.Y);
                    }
                    else
                    {
                        this.elapsedSeconds = Geometry.CenterDistance(easting, northing, this.currentPosition.X, this.currentPosition.Y) - this.scaleX;
                    }
                    double arcTotal = Geometry.ArcLength(this.currentPosition.X, this.currentPosition.Y, this.minimumBounds.X, this.minimumBounds.Y, this.maximumBounds.X, this.maximumBounds.Y, this.scaleX, this.isDirty);
                    if (this.minimumBounds.Z.IsValid && this.maximumBounds.Z.IsValid)
                    {
                        // The height is interpolated along the arc from minimum Z at 0 to maximum
                        // Z at arcTotal, using the station before any inversion.
                        this.viewOffset.Z.Value = Geometry.Interpolate(0.0, this.minimumBounds.Z.Value, arcTotal, this.maximumBounds.Z.Value, this.currentMeasure.Value);
                        this.viewOffset.Z.IsValid = true;
                    }
                    else
                    {
                        this.viewOffset.Z.Value = 0.0;
                        this.viewOffset.Z.IsValid = false;
                    }
                    if (this.primaryScheme == Toggle.Inverted)
                    {
                        this.currentMeasure.Value = arcTotal - this.currentMeasure.Value;
                    }
                    if (this.secondaryScheme == 0)
                    {
                        this.viewOffset.Z = this.minimumBounds.Z;
                    }
                    else if (this.secondaryScheme == Toggle.Inverted)
                    {
                        this.viewOffset.Z = this.maximumBounds.Z;
                    }
                }
            }
            // finalSize gets the target height whether or not a match was found.
            this.finalSize = this.viewOffset.Z;
            // pendingMeasure is height above the target, fix elevation minus target Z. It is left
            // unchanged when no target is found.
            if (this.isVisibleHint)
            {
                if (this.viewOffset.Z.IsValid && elevation.IsValid)
                {
                    this.pendingMeasure.IsValid = true;
                    this.pendingMeasure.Value = elevation.Value - this.viewOffset.Z.Value;
                }
                else
                {
                    this.pendingMeasure.IsValid = false;
                    this.pendingMeasure.Value = 0.0;
                }
            }
            // Conversion to the user's distance unit happens after all the geometry, so the
            // calculations above work in grid units.
            this.currentMeasure.Value = this.appContext.UserSession.ConvertDistance(this.currentMeasure.Value);
            this.elapsedSeconds = this.appContext.UserSession.ConvertDistance(this.elapsedSeconds);
            return this.isVisibleHint;
        }
    }
}
