/*
 * Projects an anchor point onto the current selection (a solved path, the straight line from
 * origin to target, or an arc around offset) and shows the resulting along-path measure, side
 * offset and height difference. ResetState fills the shared fields currentMeasure, scale,
 * backupPath, nextMeasure and scrollMeasure, and sets isBusy only when a projection was found.
 * UpdatePlot and SendPlotPoints read those fields to draw the connecting line and fill the three
 * buttons. RefreshView reloads readings only when the stored start and end readings have moved,
 * using isScrolling to remember that a range was already loaded.
 */
using System;

namespace App
{
	internal sealed partial class ItemListScreen : ScreenBase
	{
		/// <summary>
		/// Does nothing unless the formatter is visible, the view is in Graph mode and the first
		/// tab is selected. It stores the readings it loaded so that the next call can compare
		/// against them.
		/// </summary>
		private void RefreshView()
		{
			if (itemFormatter.Visible)
			{
				if (viewMode == InternalState.Graph)
				{
					if (tabControl.SelectedIndex == 0)
					{
						if (HasValueChanged())
						{
							int diagonal = (int)Math.Sqrt(itemFormatter.Width * itemFormatter.Width + itemFormatter.Height * itemFormatter.Height);
							double mapDistance = itemFormatter.ToMapDistance(diagonal);
							PrepareView();
							previousMeasure = Context.StartReading;
							pendingMeasure = Context.EndReading;
							LoadReadings(previousMeasure, pendingMeasure);
							// Marks previousMeasure and pendingMeasure as holding the last loaded
							// range.
							isScrolling = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when a range is loaded, both readings keep their presence, and
		/// neither differs from the stored value by more than HourFraction. Otherwise it returns
		/// true, so the first call after ClearReadyFlag always reloads.
		/// </summary>
		private bool HasValueChanged()
		{
			if (isScrolling)
			{
				if (previousMeasure.HasValue == Context.StartReading.HasValue)
				{
					if (!(Math.Abs(previousMeasure.Value - Context.StartReading.Value) > HourFraction))
					{
						if (pendingMeasure.HasValue == Context.EndReading.HasValue)
						{
							return Math.Abs(pendingMeasure.Value - Context.EndReading.Value) > HourFraction;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Clears all outputs first, so a failed solve leaves isBusy false and no measure.
		/// </summary>
		private void ResetState()
		{
			currentMeasure.Value = 0.0;
			currentMeasure.HasValue = false;
			scale = 0.0;
			isBusy = false;
			measure.HasValue = false;
			measure.Value = 0.0;
			nextMeasure.HasValue = false;
			nextMeasure.Value = 0.0;
			if (itemSource == RenderMode.Normal)
			{
				isBusy = selection.TrySolve(anchorPoint.X, anchorPoint.Y, out backupPath.X, out backupPath.Y, out backupPath.Extras, out currentMeasure.Value, out scale);
				currentMeasure.HasValue = isBusy;
				double length = selection.GetTotalLength();
				// Counts the measure back from the far end. A total length of 500 and a solved
				// measure of 120 give 380.
				if (unitSystem == Toggle.End)
				{
					currentMeasure.Value = length - currentMeasure.Value;
				}
				double solvedX;
				double solvedY;
				double extraA;
				double extraB;
				Measurement extraMeasure;
				bool solved;
				// Later code only uses backupPath.Extras from these calls, which takes the value
				// at the start or end of the path.
				if (fallbackUnitSystem == Toggle.Start)
				{
					solved = selection.TryLocate(0.0, 0.0, out solvedX, out solvedY, out backupPath.Extras, out extraA, out extraB, out extraMeasure);
				}
				else if (fallbackUnitSystem == Toggle.End)
				{
					solved = selection.TryLocate(length, 0.0, out solvedX, out solvedY, out backupPath.Extras, out extraA, out extraB, out extraMeasure);
				}
			}
			else if (itemSource == RenderMode.Outline)
			{
				// Projection onto the origin–target line has no failure case, so isBusy is set
				// unconditionally.
				isBusy = true;
				Geometry.ProjectToLine(origin.X, origin.Y, origin.Extras, target.X, target.Y, target.Extras, anchorPoint.X, anchorPoint.Y, out backupPath.X, out backupPath.Y, out backupPath.Extras, out currentMeasure.Value, out scale);
				currentMeasure.HasValue = true;
				if (unitSystem == Toggle.End)
				{
					currentMeasure.Value = Geometry.CenterDistance(origin.X, origin.Y, target.X, target.Y) - currentMeasure.Value;
				}
				if (fallbackUnitSystem == Toggle.Start)
				{
					backupPath.Extras = origin.Extras;
				}
				else if (fallbackUnitSystem == Toggle.End)
				{
					backupPath.Extras = target.Extras;
				}
			}
			else if (itemSource == RenderMode.Filled)
			{
				Point2D first = default(Point2D);
				Point2D second = default(Point2D);
				first.Extras.Value = 0.0;
				first.Extras.HasValue = false;
				second.Extras.Value = 0.0;
				second.Extras.HasValue = false;
				bool firstOnArc;
				bool secondOnArc;
				// The return value is the number of intersections. With zero hits, isBusy stays
				// false and the measure block below is skipped.
				int hits = Geometry.IntersectArc(anchorPoint.X, anchorPoint.Y, offset.X, offset.Y, offset.X, offset.Y, minValue, maxValue, stepValue, isLoaded, out first.X, out first.Y, out firstOnArc, out second.X, out second.Y, out secondOnArc);
				if (hits == 1)
				{
					backupPath.X = first.X;
					backupPath.Y = first.Y;
					isBusy = true;
				}
				else if (hits == 2)
				{
					// When there are two hits, the one nearer anchorPoint is chosen.
					if (Geometry.CenterDistance(anchorPoint.X, anchorPoint.Y, first.X, first.Y) < Geometry.CenterDistance(anchorPoint.X, anchorPoint.Y, second.X, second.Y))
					{
						backupPath.X = first.X;
						backupPath.Y = first.Y;
					}
					else
					{
						backupPath.X = second.X;
						backupPath.Y = second.Y;
					}
					isBusy = true;
				}
				if (isBusy)
				{
					currentMeasure.Value = Geometry.ArcDistance(offset.X, offset.Y, origin.X, origin.Y, backupPath.X, backupPath.Y, minValue, isLoaded);
					currentMeasure.HasValue = true;
					// Signed distance from the arc of radius minValue. With minValue 50 and an
					// anchor 40 from the centre, the result is 10 when isLoaded is set and −10
					// otherwise.
					if (isLoaded)
					{
						scale = minValue - Geometry.CenterDistance(anchorPoint.X, anchorPoint.Y, offset.X, offset.Y);
					}
					else
					{
						scale = Geometry.CenterDistance(anchorPoint.X, anchorPoint.Y, offset.X, offset.Y) - minValue;
					}
					double arcLength = Geometry.ArcDistance(offset.X, offset.Y, origin.X, origin.Y, target.X, target.Y, minValue, isLoaded);
					if (origin.Extras.HasValue && target.Extras.HasValue)
					{
						// Interpolates linearly from the origin's value at measure 0 to the
						// target's value at the full arc length.
						backupPath.Extras.Value = Geometry.Interpolate(0.0, origin.Extras.Value, arcLength, target.Extras.Value, currentMeasure.Value);
						backupPath.Extras.HasValue = true;
					}
					else
					{
						backupPath.Extras.Value = 0.0;
						backupPath.Extras.HasValue = false;
					}
					if (unitSystem == Toggle.End)
					{
						currentMeasure.Value = arcLength - currentMeasure.Value;
					}
					if (fallbackUnitSystem == Toggle.Start)
					{
						backupPath.Extras = origin.Extras;
					}
					else if (fallbackUnitSystem == Toggle.End)
					{
						backupPath.Extras = target.Extras;
					}
				}
			}
			// Copied even when nothing was solved, so it carries the cleared or fallback value.
			nextMeasure = backupPath.Extras;
			if (isBusy)
			{
				// Anchor height minus path height. When isBusy is false, scrollMeasure keeps its
				// previous value.
				if (backupPath.Extras.HasValue && anchorPoint.Extras.HasValue)
				{
					scrollMeasure.HasValue = true;
					scrollMeasure.Value = anchorPoint.Extras.Value - backupPath.Extras.Value;
				}
				else
				{
					scrollMeasure.HasValue = false;
					scrollMeasure.Value = 0.0;
				}
			}
			// All geometry runs in internal units, and only these two results are converted for
			// display.
			currentMeasure.Value = context.UserSession.ToDisplayUnits(currentMeasure.Value);
			scale = context.UserSession.ToDisplayUnits(scale);
		}

		private void UpdatePlot()
		{
			if (isBusy)
			{
				if (isDirty)
				{
					if (itemFormatter != null)
					{
						if (itemFormatter.Visible)
						{
							if (viewMode == InternalState.Graph)
							{
								itemFormatter.DrawLine(anchorPoint.X, anchorPoint.Y, 0.0, backupPath.X, backupPath.Y, context.UserSession.LineWidth * 2f, true, false);
							}
						}
					}
					double absScale = Math.Abs(scale);
					// Resizes the marker extent when |scale| sits at or below 15% of it, or at or
					// above 85%. For example, a scale of 100 on an extent of 100 becomes 110.
					if (absScale <= layout.Extent * 0.15 || absScale >= layout.Extent * 0.85)
					{
						layout.Extent = absScale * 1.1;
					}
					layout.DrawMarker(0.0, 0.0, scale, scale, 0.0, "", true);
					// The displayed number is the absolute value, while the formatted text keeps
					// the sign.
					okButton.ShowValue(Math.Abs(currentMeasure.Value), context.Profile.FormatStation(currentMeasure.Value, false));
					cancelButton.ShowValue(scale, context.Profile.FormatOffset(scale, false));
					if (scrollMeasure.HasValue)
					{
						helpButton.ShowValue(scrollMeasure.Value, context.Profile.FormatHeight(scrollMeasure.Value, false));
					}
					else
					{
						helpButton.ClearValue();
					}
				}
			}
		}

		private void ClearPlots()
		{
			okButton.ClearValue();
			cancelButton.ClearValue();
			helpButton.ClearValue();
			isBusy = false;
			// Returns early, so layout markers are cleared only when the formatter is hidden or
			// missing.
			if (itemFormatter != null)
			{
				if (itemFormatter.Visible)
				{
					itemFormatter.ClearDrawing();
					return;
				}
			}
			if (layout != null)
			{
				if (layout.Visible)
				{
					layout.ClearMarkers();
				}
			}
		}

		private void GetControlSize(out int size)
		{
			context.GetControlSize(itemFormatter, out size);
		}

		private void GetScreenSize(out int size)
		{
			context.GetScreenSize(out size);
		}

		/// <summary>
		/// Forces the next RefreshView to reload readings.
		/// </summary>
		private void ClearReadyFlag()
		{
			isScrolling = false;
		}

		private void SendPlotPoints()
		{
			if (viewMode == InternalState.Graph)
			{
				short status = 0;
				// The customer point is added only when its unit is set.
				if (context.Customer.Unit != RangeUnit.Empty)
				{
					itemFormatter.AddPoint(context.Customer.Choices.X, context.Customer.Choices.Y, context.Customer.Choices.Extras.Value, "", "", context.Customer.Choices.Extras, 0, 0, 0, 0, UpdateMode.None, DrawMode.Symbol, false, ref status);
				}
				if (isDirty && isBusy)
				{
					itemFormatter.DrawLine(anchorPoint.X, anchorPoint.Y, 0.0, backupPath.X, backupPath.Y, context.UserSession.LineWidth * 2f, false, false);
				}
			}
		}

		/// <summary>
		/// Re-sends the customer point and, if a projection exists, the connecting line.
		/// </summary>
		private void RefreshPoints()
		{
			SendPlotPoints();
		}
	}
}
