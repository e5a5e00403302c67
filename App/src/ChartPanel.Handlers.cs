using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The navigation view's other half: its page, the session's readings taken on each refresh
    /// (the position the station's observation gives, measured against the point the session
    /// measures toward, Auth.Target), the three views (the gauge, the map, the profile) and the
    /// handlers of its controls.
    /// </summary>
    internal sealed partial class ChartPanel
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            System.Drawing.Rectangle b = this.ContentBounds;
            this.tabControl = new Resco.Controls.CommonControls.TabControl();
            this.firstTabPage = new Resco.Controls.CommonControls.TabPage();
            this.tabControl.Location = new System.Drawing.Point(0, b.Top);
            this.tabControl.Size = new System.Drawing.Size(b.Width, b.Height);
            this.tabControl.TabPages.Add(this.firstTabPage);
            this.Controls.Add(this.tabControl);
            // The bottom button of the stacked column, which CreateControls places under the other two.
            this.elapsedTime = new ActionButton2(context.UserSession.ButtonStyle, ImageResources4.MiddleButton, ImageResources4.MiddleButtonPressed, ImageResources4.MiddleButtonDisabled);
            this.CreateControls();
            this.canvasReady = true;
            this.ShowView(InternalState.Primary);
            this.refreshTimer = new System.Windows.Forms.Timer();
            this.refreshTimer.Interval = Math.Max(100, fixSource.Settings.Timing.RefreshInterval);
            this.refreshTimer.Tick += new EventHandler(this.RefreshTimerTick);
            this.refreshTimer.Enabled = true;
            this.Closed += new EventHandler(this.OnScreenClosed);
            this.ResumeLayout(false);
        }

        private void OnScreenClosed(object sender, EventArgs e)
        {
            this.refreshTimer.Enabled = false;
            if (this.isCollapsed)
            {
                this.context.Chat.Suspend();
            }
        }

        /// <summary>
        /// Takes the session's latest observation: the position it gives from the station set up
        /// (with the target height typed), its distances, and the offsets from the point measured
        /// toward; then shows them. Without that point the view shows nothing.
        /// </summary>
        private void RefreshTimerTick(object sender, EventArgs e)
        {
            Measurement reading = this.fixSource.CurrentReading;
            EntryEventArgs target = this.context.Auth.Target;
            Point2D position;
            if (!reading.IsSet || !GeodeticMath.Propagate(context.Channel.Choices, context.Channel.BaseHeight, GetOffset(), fixSource.FromPosition.Angle, context.Channel.Azimuth, fixSource.ToPosition.Angle, reading.Value, false, 0d, 0d, 0d, out position))
            {
                return;
            }
            if (target == null)
            {
                this.ResetDisplay();
                return;
            }
            this.lastReading = reading;
            this.baseOffset = GeodeticMath.ComputeRange(reading.Value, fixSource.ToPosition.Angle, false, 0d, 0d, 0d);
            this.dragStart = position;
            this.defaultPoint = target.Position;
            this.hasSecondary = true;
            this.MeasureOffsets(position, target.Position, fixSource.FromPosition.Angle + context.Channel.Azimuth);
            this.leftOffset = Geometry.CenterDistance(context.Channel.Choices.X, context.Channel.Choices.Y, target.Position.X, target.Position.Y);
            this.tickInterval = target.Position.Z.Value - this.baseline.Value;
            if (this.canvas.Visible)
            {
                // The lines of the last reading go; the map follows the position and the target
                // (in the profile: their distances from the station and the target's height)
                // until it is dragged.
                this.canvas.Clear();
                if (!this.isCaptured && this.state == InternalState.Graph)
                {
                    this.canvas.ZoomTo(Math.Min(position.X, target.Position.X) - 1d, Math.Min(position.Y, target.Position.Y) - 1d, Math.Max(position.X, target.Position.X) + 1d, Math.Max(position.Y, target.Position.Y) + 1d);
                }
                else if (!this.isCaptured)
                {
                    this.canvas.ZoomTo(Math.Min(this.baseOffset, this.leftOffset) - 1d, this.tickInterval - 1d, Math.Max(this.baseOffset, this.leftOffset) + 1d, this.tickInterval + 1d);
                }
            }
            this.RefreshDisplay(true);
            if (this.canvas.Visible)
            {
                this.canvas.UpdatePosition();
                this.UpdatePosition();
            }
        }

        /// <summary>
        /// The position's offsets from the target, seen along the sight from the station (bearing,
        /// radians clockwise from north): the distance (balance), along the sight (volume,
        /// positive beyond the target), across it (priceDelta, positive right of it), and the
        /// height still to go (calibration: the target's less the position's, where both have one).
        /// </summary>
        private void MeasureOffsets(Point2D position, Point2D target, double bearing)
        {
            double dx = position.X - target.X, dy = position.Y - target.Y;
            this.balance = Math.Sqrt(dx * dx + dy * dy);
            this.volume = dx * Math.Sin(bearing) + dy * Math.Cos(bearing);
            this.priceDelta = dx * Math.Cos(bearing) - dy * Math.Sin(bearing);
            this.calibration = target.Z.IsSet && position.Z.IsSet ? new Measurement(target.Z.Value - position.Z.Value, true) : default(Measurement);
        }

        /// <summary>The target height typed (metres).</summary>
        private double GetOffset()
        {
            return ((IValueEditor)this.colorScheme).Value;
        }

        private void ComputeAxisCenter()
        {
            this.axisCenter = (this.axisMin + this.axisMax) / 2d;
        }

        /// <summary>The beep of a new reading, played once; the view goes on without it where the
        /// sound file is missing.</summary>
        private void RunPlayback()
        {
            try
            {
                this.soundPlayer.PlaySync();
            }
            catch (Exception)
            {
            }
            finally
            {
                this.isPlaying = false;
            }
        }

        // The views: the gauge (Primary), the map (Graph), the profile (Secondary)

        private void ShowView(InternalState view)
        {
            this.state = view;
            this.isCaptured = false;
            if (this.canvas.Visible)
            {
                this.canvas.Clear();
            }
            this.RefreshControls();
            this.RefreshDisplay(false);
        }

        private void RefreshControls()
        {
            ((Control)this.canvas).Visible = this.state == InternalState.Graph || this.state == InternalState.Secondary;
            this.UpdateFormatterView();
            this.UpdateHeaderButton();
            this.UpdateBodyButton();
            this.UpdateFooterButton();
        }

        private void UpdateFormatterView()
        {
            ((Control)this.formatter).Visible = this.state == InternalState.Primary;
            this.formatter.Repaint();
        }

        // Each view's button is off while its view shows.
        private void UpdateHeaderButton()
        {
            ((Control)this.headerFont).Enabled = this.state != InternalState.Primary;
        }

        private void UpdateBodyButton()
        {
            ((Control)this.bodyFont).Enabled = this.state != InternalState.Graph;
        }

        private void UpdateFooterButton()
        {
            ((Control)this.footerFont).Enabled = this.state != InternalState.Secondary;
        }

        private void HeaderButtonClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Primary);
        }

        private void BodyButtonClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Graph);
        }

        private void FooterButtonClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Secondary);
        }

        /// <summary>A double tap on the gauge shows the map.</summary>
        private void FormatterDoubleClick(object sender, EventArgs e)
        {
            this.ShowView(InternalState.Graph);
        }

        /// <summary>The value axis of the bottom button steps on to the next kind.</summary>
        private void ElapsedTimeClick(object sender, EventArgs e)
        {
            this.animator = this.animator == AxisKind.Percent ? AxisKind.Initial : this.animator + 1;
            this.elapsedTime.SetAnimator(this.animator);
            this.RefreshDisplay(false);
        }

        private void ApplyColorScheme()
        {
            ((Control)this.colorScheme).BackColor = ((Control)this.firstTabPage).BackColor;
        }

        /// <summary>The target height's button: the height typed is taken at once.</summary>
        private void ColorSchemeButtonClick(object sender, Resco.Controls.CommonControls.TouchTextBoxButtonEventArgs e)
        {
            this.RefreshTimerTick(sender, e);
        }

        // The header strip

        private void DataSourceSelectionChanged(object sender, EventArgs e)
        {
            this.RefreshDisplay(false);
        }

        private void DataSourceExpanded(object sender, EventArgs e)
        {
            this.isExpanded = true;
            this.RefreshControls();
        }

        private void DataSourceCollapsed(object sender, EventArgs e)
        {
            this.isExpanded = false;
            this.RefreshControls();
        }

        private void DataSourceModeChanged(ReductionMode reduction, bool reduced)
        {
            this.RefreshDisplay(false);
        }

        // The map: a drag stops it following the position until the view is shown again.

        private void CanvasScrolled(object sender, EventArgs e)
        {
            this.isCaptured = true;
        }

        private void CanvasRefreshed(object sender, EventArgs e)
        {
            this.RedrawLastFix();
        }

        private void CanvasItemAdded()
        {
            this.RedrawLayout();
        }

        private void CanvasValueChanged()
        {
            this.RedrawLayout();
        }
    }
}
