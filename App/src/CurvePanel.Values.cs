/*
 * Derives curve cursor positions and heights from the panel's settings and exposes the panel's
 * current values to callers. UpdateCurve runs only on the third tab. It solves a CircleEntry twice
 * to place three cursors. It then sets their heights from the selected pair of series points and
 * marks the panel dirty on success. ComputeValue and Level both branch on the same selector index:
 * 0 uses two points, 1 or 2 uses the span endpoints, and anything else falls back to the brush
 * tool.
 */
using Resco.Controls.CommonControls;

namespace App
{
	internal sealed partial class CurvePanel : ScreenBase
	{
		private void UpdateCurve(double delta)
		{
			// Cleared first, so the panel stays not dirty whenever the tab check or the second
			// solve fails.
			this.dirty = false;
			if (this.tabControl.SelectedIndex == 2)
			{
				double offset = this.OffsetDistance;
				double step = 10.0;
				// An unchecked box flips both signs, e.g. OffsetDistance 3 becomes offset -3 and
				// step -10.
				if (!((ICheckable)this.autoCheck).Checked)
				{
					offset = -offset;
					step = -step;
				}
				CircleEntry circle = new CircleEntry();
				circle.SpanEnd = this.spanEnd;
				circle.Tolerance = this.tolerance;
				circle.ClampEnds = this.clampEnds;
				circle.Origin = this.origin;
				circle.SpanStart = this.spanStart;
				// Its result is not checked. The call after it overwrites cursorB, so this call
				// only decides cursorC.
				circle.TrySolve(this.LeadDistance, step, out this.cursorC.X, out this.cursorC.Y, out this.cursorC.Height, out this.cursorB.X, out this.cursorB.Y, out this.cursorB.Height);
				if (circle.TrySolve(this.LeadDistance, offset, out this.cursorA.X, out this.cursorA.Y, out this.cursorA.Height, out this.cursorB.X, out this.cursorB.Y, out this.cursorB.Height))
				{
					if (this.selector.SelectedIndex == 1 && this.primarySeries.Current.Point.Height.IsSet && this.tertiarySeries.Current.Point.Height.IsSet)
					{
						// The primary height is passed at position 0 and the tertiary height at
						// the computed offset, then evaluated at LeadDistance.
						double adjustmentOffset = Geometry.ComputeOffset(this.origin.X, this.origin.Y, this.primarySeries.Current.Point.X, this.primarySeries.Current.Point.Y, this.tertiarySeries.Current.Point.X, this.tertiarySeries.Current.Point.Y, this.spanStart, this.clampEnds);
						this.cursorB.Height.Value = Geometry.InterpolateHeight(0.0, this.primarySeries.Current.Point.Height.Value, adjustmentOffset, this.tertiarySeries.Current.Point.Height.Value, this.LeadDistance);
						this.cursorB.Height.IsSet = true;
					}
					else if (this.selector.SelectedIndex == 2 && this.primarySeries.Current.Point.Height.IsSet && this.secondarySeries.Current.Point.Height.IsSet)
					{
						double adjustmentOffset2 = Geometry.ComputeOffset(this.origin.X, this.origin.Y, this.primarySeries.Current.Point.X, this.primarySeries.Current.Point.Y, this.secondarySeries.Current.Point.X, this.secondarySeries.Current.Point.Y, this.spanStart, this.clampEnds);
						this.cursorB.Height.Value = Geometry.InterpolateHeight(0.0, this.primarySeries.Current.Point.Height.Value, adjustmentOffset2, this.secondarySeries.Current.Point.Height.Value, this.LeadDistance);
						this.cursorB.Height.IsSet = true;
					}
					else
					{
						// A selector value with no usable heights leaves cursorB with no height;
						// cursorA and cursorC copy that state below.
						this.cursorB.Height.Value = 0.0;
						this.cursorB.Height.IsSet = false;
					}
					this.cursorA.Height = this.cursorB.Height;
					if (this.cursorA.Height.IsSet)
					{
						// Only cursorA gets the delta, so with delta 2 and a base height 10,
						// cursorA is 12 while cursorB and cursorC stay 10.
						this.cursorA.Height.Value = this.cursorA.Height.Value + delta;
					}
					this.cursorC.Height = this.cursorB.Height;
					this.dirty = true;
				}
			}
		}

		public double ComputeValue()
		{
			// Index 0 needs both series to have a valid current point; otherwise the result is 0.
			if (this.selector.SelectedIndex == 0)
			{
				if (this.primarySeries.Current != null && this.primarySeries.Current.IsValid && this.secondarySeries.Current != null && this.secondarySeries.Current.IsValid)
				{
					return Geometry.CenterDistance(this.primarySeries.Current.Point, this.secondarySeries.Current.Point);
				}
				return 0.0;
			}
			if (this.selector.SelectedIndex == 1 || this.selector.SelectedIndex == 2)
			{
				Point2D device;
				Point2D device2;
				// Indexes 1 and 2 ignore the series and measure against endpoints derived from
				// origin, span and tolerance.
				Geometry.GetEndPoints(this.origin, this.spanStart, this.spanEnd, this.tolerance, out device, out device2);
				return Geometry.ComputeOffset(this.origin.X, this.origin.Y, device.X, device.Y, device2.X, device2.Y, this.spanStart, this.clampEnds);
			}
			// Any other selector value delegates to the fallback tool.
			return this.fallback.Evaluate();
		}

		public ErrorLevel Level
		{
			get
			{
				// Uses the same index grouping as ComputeValue, so the level reported matches the
				// branch that produced the value.
				if (this.selector.SelectedIndex == 0)
				{
					return ErrorLevel.Manual;
				}
				if (this.selector.SelectedIndex == 1 || this.selector.SelectedIndex == 2)
				{
					return ErrorLevel.Automatic;
				}
				return ErrorLevel.Unknown;
			}
		}

		public Point2D FirstPoint
		{
			get
			{
				// Returns the default point when the series has no valid current entry;
				// SecondPoint follows the same rule.
				if (this.primarySeries.Current != null && this.primarySeries.Current.IsValid)
				{
					return this.primarySeries.Current.Point;
				}
				return default(Point2D);
			}
		}

		public Point2D SecondPoint
		{
			get
			{
				if (this.secondarySeries.Current != null && this.secondarySeries.Current.IsValid)
				{
					return this.secondarySeries.Current.Point;
				}
				return default(Point2D);
			}
		}

		public Point2D Origin
		{
			get
			{
				return this.origin;
			}
		}

		public double SpanEnd
		{
			get
			{
				return this.spanEnd;
			}
		}

		public double Tolerance
		{
			get
			{
				return this.tolerance;
			}
		}

		public double SpanStart
		{
			get
			{
				return this.spanStart;
			}
		}

		public bool ClampEnds
		{
			get
			{
				return this.clampEnds;
			}
		}

		public BrushTool Fallback
		{
			get
			{
				return this.fallback;
			}
		}

		public double LeadOffset
		{
			get
			{
				// Returns 0 when leadMarker is null.
				if (this.leadMarker != null)
				{
					return this.LeadDistance;
				}
				return 0.0;
			}
		}

		public double SignedOffset
		{
			get
			{
				// Returns 0 when sizeBox is null. Otherwise it returns OffsetDistance, negated
				// when autoCheck is unchecked, the same sign rule UpdateCurve uses.
				if (this.sizeBox != null)
				{
					if (((ICheckable)this.autoCheck).Checked)
					{
						return this.OffsetDistance;
					}
					return -this.OffsetDistance;
				}
				return 0.0;
			}
		}

		public double PeerOffset
		{
			get
			{
				if (this.peerMarker != null)
				{
					// The sign comes from peerAxis: checked keeps the editor value and unchecked
					// negates it.
					if (((ICheckable)this.peerAxis).Checked)
					{
						return ((IValueEditor)this.peerMarker).Value;
					}
					return -((IValueEditor)this.peerMarker).Value;
				}
				return 0.0;
			}
		}

		public double PrimaryMagnitude
		{
			get
			{
				if (this.primaryField != null)
				{
					return ((IValueEditor)this.primaryField).Value;
				}
				return 0.0;
			}
		}

		public double EndValue
		{
			get
			{
				if (this.endMagnitude != null)
				{
					// The editor value is always negated, e.g. 5 is returned as -5.
					return -((IValueEditor)this.endMagnitude).Value;
				}
				return 0.0;
			}
		}

		public Point2D CursorA
		{
			get
			{
				return this.cursorA;
			}
		}

		public Point2D CursorB
		{
			get
			{
				return this.cursorB;
			}
		}

		public Point2D CursorC
		{
			get
			{
				return this.cursorC;
			}
		}

		public bool AutoChecked
		{
			get
			{
				if (this.autoCheck != null)
				{
					return ((ICheckable)this.autoCheck).Checked;
				}
				return false;
			}
		}

		public void ApplyOffset()
		{
			// Selects tab index 2, the only tab on which UpdateCurve does any work. It then adds
			// the interval to the lead marker, e.g. 12 plus 4 gives 16.
			this.tabControl.SelectedIndex = 2;
			((IValueEditor)this.leadMarker).Value = ((IValueEditor)this.leadMarker).Value + ((IValueEditor)this.intervalBox).Value;
		}
	}
}
