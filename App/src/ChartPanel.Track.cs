/*
 * Draws the current track fix on the chart canvas and redraws only on change. UpdatePosition asks
 * HasMoved, redraws the stored pair through RedrawLastFix, then stores and draws the new from/to
 * measurements; hasFix marks a stored pair.
 */
using System;

namespace App {
internal sealed partial class ChartPanel : ScreenBase
{
		private void DrawTrackSegment(Measurement b, Measurement c)
		{
			if (canvas != null)
			{
				if (b.IsValid)
				{
					if (context.Channel.Unit == RangeUnit.Empty)
					{
						bool k = GeodeticMath.SwapFilterEnabled(false);
						Point2D destCoord;
						bool x = GeodeticMath.Propagate(context.Channel.Choices, context.Channel.BaseHeight, GetOffset(), b.Angle, context.Channel.Azimuth, c.Angle, 100, true, context.Chat.HorizontalTolerance, context.Chat.VerticalTolerance, fixSource.DisplayUnitSys.System.AzimuthTolerance, out destCoord);
						// Restored before the result is checked, so a failed propagation still
						// re-enables the filter.
						bool y = GeodeticMath.SwapFilterEnabled(true);
						if (!x)
						{
							return;
						}
						// Built once from channel settings and reused afterwards.
						if (layoutOptions == null)
						{
							layoutOptions = new PlaneProjector(context.Channel.Choices, context.Channel.LowerLeftZ, context.Channel.UpperRight, context.Channel.UpperRightZ);
						}
						double coneSize;
						double y3;
						double z3;
						layoutOptions.ProjectPoint(destCoord.X, destCoord.Y, destCoord.Z.Angle, out coneSize, out y3, out z3);
						// Cross arm half-length: 10 pixels scaled by the display factor, in world
						// units.
						double y4 = canvas.PixelsToWorld(10 * DisplayMetrics.Factor);
						canvas.DrawLine(coneSize - y4, y3, coneSize + y4, y3, 4, lineWidth, PenStyle.Solid);
						canvas.DrawLine(coneSize, y3 - y4, coneSize, y3 + y4, 4, lineWidth, PenStyle.Solid);
					}
					else if (canvas.PixelsToWorld(canvas.Width) >= 5.0)
					{
						// Bearing runs from +Y toward +X: a summed angle of 0 ends at (X, Y +
						// 2000).
						double x2 = context.Channel.Choices.X + Math.Sin(b.Angle + context.Channel.Azimuth) * 2000.0;
						double y2 = context.Channel.Choices.Y + Math.Cos(b.Angle + context.Channel.Azimuth) * 2000.0;
						canvas.DrawLine(context.Channel.Choices.X, context.Channel.Choices.Y, x2, y2, 4, (short)(2 * DisplayMetrics.Factor), PenStyle.Solid);
					}
				}
			}
		}

		private void RedrawLastFix()
		{
			if (!isExpanded && canvas != null && hasFix && state == InternalState.Graph)
			{
				DrawTrackSegment(currentSample, headingFix);
				// Cleared so repeated calls draw nothing until a new pair is stored.
				hasFix = false;
			}
		}

		private void UpdatePosition()
		{
			if (canvas.Visible && state == InternalState.Graph && tabControl.SelectedIndex == 0 && HasMoved())
			{
				int b = (int)Math.Sqrt(canvas.Width * canvas.Width + canvas.Height * canvas.Height);
				double distance = canvas.PixelsToWorld(b);
				RedrawLastFix();
				currentSample = fixSource.FromPosition;
				headingFix = fixSource.ToPosition;
				DrawTrackSegment(currentSample, headingFix);
				hasFix = true;
			}
		}

		private bool HasMoved()
		{
			// Unchanged only while both validity flags match and each angle moved at most
			// OneArcSecond; with no stored pair it reports moved.
			if (hasFix && currentSample.IsValid == fixSource.FromPosition.IsValid && !(Math.Abs(currentSample.Angle - fixSource.FromPosition.Angle) > OneArcSecond) && headingFix.IsValid == fixSource.ToPosition.IsValid)
			{
				return Math.Abs(headingFix.Angle - fixSource.ToPosition.Angle) > OneArcSecond;
			}
			return true;
		}
}
}
