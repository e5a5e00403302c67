namespace App
{
  using System;

  public sealed partial class CoordinateEditor : ScreenBase
  {
    private void ShowToolbar()
    {
      // The swap and the layout adjustment happen only once, while the content panel is still
      // showing.
      if (this.contentPanel.Visible)
      {
        this.contentPanel.Visible = false;
        this.toolbar.Visible = true;
        this.document.AdjustLayout(24);
      }
    }

    private void SetZoomInEnabled(bool b)
    {
      if (b != this.startButton.Enabled)
      {
        if (b)
        {
          this.startButton.Enabled = true;
        }
        else
        {
          this.startButton.Enabled = false;
        }
      }
    }

    private void SetZoomOutEnabled(bool b)
    {
      if (b != this.nextButton.Enabled)
      {
        if (b)
        {
          this.nextButton.Enabled = true;
        }
        else
        {
          this.nextButton.Enabled = false;
        }
      }
    }

    private void SetRecenterEnabled(bool b)
    {
      if (b != this.cancelButton.Enabled)
      {
        if (b)
        {
          this.cancelButton.Enabled = true;
        }
        else
        {
          this.cancelButton.Enabled = false;
        }
      }
    }

    private void SetTrackEnabled(bool b)
    {
      if (b != this.closeButton.Enabled)
      {
        if (b)
        {
          this.closeButton.Enabled = true;
          this.closeButton.Text = this.resourceStrings[4];
        }
        else
        {
          this.closeButton.Enabled = false;
          // The caption is cleared while the button is disabled and restored from
          // resourceStrings[4] when it is enabled again.
          this.closeButton.Text = "";
        }
      }
    }

    private void RefreshMap()
    {
      this.document.RefreshMap();
    }

    private void MoveMapTo(double b, double c, double d)
    {
      bool flag = this.locationService.HasFix();
      this.document.FollowLocation = flag;
      this.document.MoveMapTo(b, c, d, true, false);
    }

    private void UpdateTracking()
    {
      Measurement reading = this.positionTracker.CurrentPosition;
      if (reading.IsValid)
      {
        this.BeginTrackingMove();
      }
      else
      {
        // An invalid reading removes any line that is showing and leaves none pending.
        this.CommitPendingMove();
      }
    }

    /// <summary>
    /// Drawing the previous line a second time is what erases it, so the commit must run before
    /// lastPosition and targetPosition are overwritten. Otherwise the old line stays on the map.
    /// </summary>
    private void BeginTrackingMove()
    {
      if (this.HasPositionChanged())
      {
        // This redraws the stored line before the new readings replace it.
        this.CommitPendingMove();
        this.lastPosition = this.positionTracker.CurrentPosition;
        this.targetPosition = this.positionTracker.TargetPosition;
        this.ApplyPosition(this.lastPosition, this.targetPosition);
        this.hasPendingMove = true;
      }
    }

    private void CommitPendingMove()
    {
      if (this.document != null)
      {
        if (this.hasPendingMove)
        {
          this.ApplyPosition(this.lastPosition, this.targetPosition);
          this.hasPendingMove = false;
        }
      }
    }

    private bool HasPositionChanged()
    {
      // With no line on the map, any reading counts as a change so that the first line gets drawn.
      if (!this.hasPendingMove)
      {
        return true;
      }
      bool lastValid = this.lastPosition.IsValid;
      Measurement reading = this.positionTracker.CurrentPosition;
      // A change in validity counts as movement even when the angles match.
      if (lastValid == reading.IsValid)
      {
        double lastAngle = this.lastPosition.Angle;
        reading = this.positionTracker.CurrentPosition;
        if (!(System.Math.Abs(lastAngle - reading.Angle) > CoordinateTolerance))
        {
          bool targetValid = this.targetPosition.IsValid;
          reading = this.positionTracker.TargetPosition;
          if (targetValid == reading.IsValid)
          {
            double targetAngle = this.targetPosition.Angle;
            reading = this.positionTracker.TargetPosition;
            // For example, a target angle difference of 0.0003 triggers a redraw, but 0.0002 does
            // not.
            return System.Math.Abs(targetAngle - reading.Angle) > 0.0002777777777777778;
          }
        }
      }
      return true;
    }

    private void ApplyPosition(Measurement position, Measurement target)
    {
      // The line is only drawn when the map width is at least 5.0 map units.
      if (this.document.ToMapDistance(this.document.Width) >= 5.0)
      {
        // The line runs 2000 units from the channel origin. Sin goes to X and cos goes to Y, so
        // angle plus rotation of 0 ends at (Origin.X, Origin.Y + 2000).
        double num = this.session.Channel.Origin.X + System.Math.Sin(position.Angle + this.session.Channel.Rotation) * 2000.0;
        double num2 = this.session.Channel.Origin.Y + System.Math.Cos(position.Angle + this.session.Channel.Rotation) * 2000.0;
        this.document.DrawLine(this.session.Channel.Origin.X, this.session.Channel.Origin.Y, num, num2, 4, this.markerStyle, PenStyle.Solid);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void OnFormLoad()
    {
    }
  }
}
