using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The point screen's frame and its job: a page with the receiver's status strip, the map of
    /// the drawing's points with the position, and the panel under it (the position, the GPS
    /// indicator and the store button, which shows the antenna's height). A timer reads the
    /// position source; once the drawing's projection places the fix on the map, the store button
    /// opens the store-point dialog (ShowEditor), whose OK stores the point with its quality record
    /// (ApplyRecord).
    /// </summary>
    public sealed partial class MainScreen
    {
        /// <summary>What the GPS indicator shows: nothing yet, no position, a position the
        /// projection does not place on the map, or one it places.</summary>
        internal enum StatusCode
        {
            Idle,
            Initial,
            NoPosition,
            NotPlaced,
            Placed
        }

        /// <summary>What the screen measures: nothing yet, a point, or a line from its first point.</summary>
        internal enum EditMode
        {
            None,
            Point,
            Line
        }

        // The size of the points the map shows, in layout units, and their colours (palette indexes).
        private const short PointSize = 8;
        private const short PointColor = 4;
        private const short ReferenceColor = 0;

        private void InitializeComponent()
        {
            this.components = new Container();
            base.SuspendLayout();
            this.Caption = this.labels[0];
            Rectangle b = this.ContentBounds;
            this.firstTab = new TabPage();
            this.firstTab.TabItem.Text = this.labels[1];
            this.mainTabControl = new TabControl();
            this.mainTabControl.Location = new Point(0, b.Top);
            this.mainTabControl.Size = new Size(b.Width, b.Height);
            this.mainTabControl.TabPages.Add(this.firstTab);
            base.Controls.Add(this.mainTabControl);
            this.refreshTimer = new Timer(this.components);
            this.refreshTimer.Interval = Math.Max(100, this.dataModel.Settings.PreferenceValues.RefreshInterval);
            this.refreshTimer.Tick += new EventHandler(this.OnRefreshTimerTick);
            base.Load += new EventHandler(this.OnScreenLoad);
            base.Closed += new EventHandler(this.OnScreenClosed);
            base.ResumeLayout();
        }

        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.BuildLayout();
            this.currentLayout = EditMode.Point;
            this.ShowContent(true);
            this.UpdateState(true);
        }

        /// <summary>Stops reading, keeps the last position for the next run and gives the options
        /// their Topmost back.</summary>
        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.isClosing = true;
            this.HideContent(true);
            this.dataModel.Settings.LastPosition = this.document.Position;
            this.dataModel.Settings.Save();
            this.appContext.Chat.Topmost = this.wasTopmost;
            this.components.Dispose();
        }

        private void StartTimer()
        {
            this.refreshTimer.Enabled = true;
        }

        private void StopTimer()
        {
            this.refreshTimer.Enabled = false;
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            if (!this.isRefreshing && !this.isClosing)
            {
                this.isRefreshing = true;
                try
                {
                    this.UpdateState(false);
                }
                finally
                {
                    this.isRefreshing = false;
                }
            }
        }

        /// <summary>A tap on the status strip reads the position at once.</summary>
        private void OnRefreshRequested(object sender, EventArgs e)
        {
            this.UpdateState(true);
        }

        /// <summary>The store button: while the fix is placed on the map, the point under the
        /// antenna is offered for storing.</summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            this.UpdateState(true);
            if (this.currentStatus == StatusCode.Placed)
            {
                // A point stored is let go: the next one is a new point.
                if (this.ShowEditor())
                {
                    this.pendingMeasure = null;
                }
                this.colorPalette.Redraw();
            }
        }

        /// <summary>
        /// Reads the position source: once an epoch is in, the geographic position goes to the dialog's rows
        /// (sourceRecord), the map position, where the drawing's projection places the fix, is the
        /// point stored (endPoint) and is shown on the map and under it.
        /// </summary>
        private void UpdatePointState(bool force)
        {
            BoundsInfo fix, accuracy;
            bool placed;
            Point2D mapPosition;
            // A position restored from the last run is no fix: only an epoch's position is stored.
            if (!this.document.TryGetBounds(out fix) || !this.document.TryGetLastPosition(out accuracy, out placed, out mapPosition))
            {
                this.ShowGPSPosition(StatusCode.NoPosition);
                return;
            }
            this.sourceRecord.GeoPosition = this.document.Position;
            if (!placed)
            {
                this.ShowGPSPosition(StatusCode.NotPlaced);
                return;
            }
            this.endPoint = mapPosition;
            this.subtitleLabel.Text = this.formatter.FormatCoordinate(mapPosition.East) + "  " + this.formatter.FormatCoordinate(mapPosition.North);
            this.colorPalette.ShowPosition(mapPosition.East, mapPosition.North, 0d, true, force);
            this.ShowGPSPosition(StatusCode.Placed);
        }

        /// <summary>The line's first point is the first position placed; the fields show the plan
        /// distance and the height difference from it to the position.</summary>
        private void UpdateLineState(bool force)
        {
            this.UpdatePointState(force);
            if (this.currentStatus != StatusCode.Placed)
            {
                return;
            }
            if (!this.firstSequence.Elevation.IsSet && this.firstSequence.East == 0d && this.firstSequence.North == 0d)
            {
                this.firstSequence = this.endPoint;
            }
            double dx = this.endPoint.East - this.firstSequence.East;
            double dy = this.endPoint.North - this.firstSequence.North;
            ((IValueEditor)this.nameInput).Value = Math.Sqrt(dx * dx + dy * dy);
            ((IValueEditor)this.valueInput).Value = this.endPoint.Elevation.Value - this.firstSequence.Elevation.Value;
            this.hintLabel.Visible = this.nameInput.Visible = this.valueLabel.Visible = this.valueInput.Visible = true;
        }

        /// <summary>Sets the GPS indicator: the horizontal accuracy once the fix is placed, the
        /// plain caption otherwise; the store button works only with a placed fix.</summary>
        private void ShowGPSPosition(StatusCode status)
        {
            this.currentStatus = status;
            if (status == StatusCode.Placed)
            {
                this.backImageButton.Text = this.formatter.FormatDistance(this.document.Accuracy);
            }
            else
            {
                this.backImageButton.Text = Strings.Get(98955);
                this.subtitleLabel.Text = "";
            }
            this.saveButton.Enabled = status == StatusCode.Placed;
            if (this.parentView != null)
            {
                this.parentView.MainButton.Enabled = this.saveButton.Enabled;
            }
        }

        /// <summary>The remark a point is offered: the receiver's solution and its satellites
        /// (used/visible) over the epochs taken.</summary>
        private string CreateRemark()
        {
            RecordHeader header;
            short used, visible, station, age;
            float pdop, hdop, vdop, tdop, sigmaNorth, sigmaEast, sigmaHeight, sigmaPosition;
            double latitude, longitude;
            DateTime start, end;
            this.document.GetStatus(out header, out used, out visible, out station, out age, out pdop, out hdop, out vdop, out tdop,
                out latitude, out longitude, out sigmaNorth, out sigmaEast, out sigmaHeight, out sigmaPosition, out start, out end);
            return header + " " + used + "/" + visible + " x" + this.document.EpochCount;
        }

        /// <summary>Sets the map up: the drawing's points are drawn on each paint, and the view
        /// takes in the points and the position.</summary>
        private void InitializeSimpleMap()
        {
            this.colorPalette.PaintPoints += new CallbackQueue(this.DrawStoredPoints);
            foreach (object item in this.appContext.Project.Points)
            {
                EntryEventArgs point = item as EntryEventArgs;
                if (point != null && point.HasPosition)
                {
                    this.colorPalette.ExtendBounds(point.ProjectedPoint.East, point.ProjectedPoint.North, 0d);
                }
            }
        }

        private void DrawStoredPoints()
        {
            short id = 0;
            foreach (object item in this.appContext.Project.Points)
            {
                EntryEventArgs point = item as EntryEventArgs;
                if (point != null && point.HasPosition && !point.IsDeleted)
                {
                    this.colorPalette.DrawPoint(point.ProjectedPoint.East, point.ProjectedPoint.North, 0d, point.Name, point.Code, point.ProjectedPoint.Elevation,
                        PointSize, point.Kind == FilterKind.Reference ? ReferenceColor : PointColor, -1, 1, UpdateMode.Normal,
                        point.Kind == FilterKind.Reference ? DrawMode.Reference : DrawMode.Normal, false, ref id);
                }
            }
        }

        // The map's requests: each is answered by what it shows.

        private void colorPalette_RequestControls(object sender, EventArgs e)
        {
            this.UpdateState(true);
        }

        private void colorPalette_RequestButtonImages(object sender, EventArgs e)
        {
            this.RefreshButtonImage();
        }

        private void colorPalette_RequestDetails(object sender, EventArgs e)
        {
            this.ShowGPSPosition(this.currentStatus);
        }

        private void colorPalette_AfterControlsCreate(object sender, EventArgs e)
        {
            this.RefreshButtonImage();
        }

        /// <summary>A double tap brings the position to the middle of the map.</summary>
        private void colorPalette_ItemDoubleClick(object sender, EventArgs e)
        {
            if (this.currentStatus == StatusCode.Placed)
            {
                this.colorPalette.CenterOn(this.endPoint.East, this.endPoint.North, 0d);
            }
        }

        /// <summary>A double tap with the second button shows every point.</summary>
        private void colorPalette_SecondaryDoubleClick(object sender, EventArgs e)
        {
            this.colorPalette.ZoomToExtent();
        }

        /// <summary>A tap on the map: the view follows the position again.</summary>
        private void colorPalette_ItemChanged(double x, double y)
        {
            this.UpdateState(true);
        }
    }
}
