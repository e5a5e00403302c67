/*
 * Pushes the chart panel's current readings onto its canvas line, text labels, gauge and series
 * values, and resets those outputs. RefreshDisplay does nothing unless a secondary point exists
 * and the canvas is ready; it redraws the line, fills labels, rescales and draws the gauge, sets
 * signed series values, and may start playback on a background thread. ResetDisplay clears the
 * same outputs and drops the secondary flag. UpdateSeriesLayout adds markers and redraws the line
 * with a different flag from the one RefreshDisplay passes.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace App {
    internal sealed partial class ChartPanel : ScreenBase {
        /// <summary>
        /// Both guards must hold before anything changes, so a missing secondary point or an
        /// unready canvas leaves every label, gauge and series value untouched.
        /// </summary>
        private void RefreshDisplay(bool startPlayback) {
            if (hasSecondary) {
                if (canvasReady) {
                    if (canvas != null) {
                        if (canvas.Visible) {
                            if (state == InternalState.Graph) {
                                canvas.DrawLine(defaultPoint.X, defaultPoint.Y, 0d, dragStart.X, dragStart.Y, context.Chat.LineWidth * 2f, true, false);
                            } else if (state == InternalState.Secondary) {
                                // In Candle mode the vertical coordinate is measured from the
                                // baseline; every other mode uses the raw extra value.
                                canvas.DrawLine(baseOffset, mode == CorrectionSource.Candle ? defaultPoint.Extras.Value - baseline.Value : defaultPoint.Extras.Value, 0d, leftOffset, tickInterval, context.Chat.LineWidth * 2f, true, false);
                            }
                        }
                    }
                    // The value labels are blanked when no reading is set, so stale text never
                    // outlives its reading.
                    if (lastReading.IsSet) {
                        maximumValue.Text = context.Items2.FormatReading(lastReading.Value);
                        detailLabel.Text = context.Items2.FormatValue(baseOffset);
                        minimumValue.Visible = true;
                        captionLabel.Visible = true;
                    } else {
                        maximumValue.Text = "";
                        detailLabel.Text = "";
                    }
                    if (mode == CorrectionSource.Edit || mode == CorrectionSource.Candle || mode == CorrectionSource.Bar || mode == CorrectionSource.Area) {
                        double balanceMagnitude = Math.Abs(balance);
                        // The scale is rebuilt only when the value sits near either end: with
                        // scale 100, a balance of 10 gives scale 11, a balance of 90 gives scale
                        // 99, and a balance of 50 leaves it at 100.
                        if (balanceMagnitude > 0d && (balanceMagnitude <= formatter.Scale * 0.15 || balanceMagnitude >= formatter.Scale * 0.85)) {
                            // The magnitude is compared, so a negative balance keeps a positive
                            // scale and a zero balance keeps the current one.
                            formatter.Scale = balanceMagnitude * 1.1;
                        }
                        // Inverted display or enabled tracing flips the sign of the volume and
                        // price parts of the gauge, while the balance keeps its sign.
                        if (fixSource.Settings.Display.Inverted || context.Chat.Trace == TraceMode.Enabled) {
                            formatter.DrawGauge(0d, 0d, balance, -volume, -priceDelta, context.Items2.FormatValue(balance), true);
                        } else {
                            formatter.DrawGauge(0d, 0d, balance, volume, priceDelta, context.Items2.FormatValue(balance), true);
                        }
                    } else if (mode == CorrectionSource.Line) {
                        double magnitude = Math.Abs(balance);
                        // This is the same 15% and 85% band rule as above, applied to the Line
                        // gauge, which uses the balance for both of its values.
                        if (magnitude > 0d && (magnitude <= formatter.Scale * 0.15 || magnitude >= formatter.Scale * 0.85)) {
                            formatter.Scale = magnitude * 1.1;
                        }
                        formatter.DrawGauge(0d, 0d, balance, balance, 0d, context.Items2.FormatValue(balance), true);
                    }
                    // The displayed amounts are always absolute values; only the signed value
                    // given to each series changes with the inversion and trace settings.
                    if (fixSource.Settings.Display.Inverted || context.Chat.Trace == TraceMode.Enabled) {
                        priceSeries.SetValue(priceDelta, context.Items2.FormatAmount(Math.Abs(priceDelta), false));
                        endTime.SetValue(volume, context.Items2.FormatAmount(Math.Abs(volume), false));
                    } else {
                        priceSeries.SetValue(-priceDelta, context.Items2.FormatAmount(Math.Abs(priceDelta), false));
                        // Even without inversion, volume keeps its sign when tracing is not
                        // disabled and the channel range is not empty.
                        if (context.Chat.Trace == TraceMode.Disabled || context.Channel.Range == RangeUnit.Empty) {
                            endTime.SetValue(-volume, context.Items2.FormatAmount(Math.Abs(volume), false));
                        } else {
                            endTime.SetValue(volume, context.Items2.FormatAmount(Math.Abs(volume), false));
                        }
                    }
                    // Candle and Area modes take the elapsed series from the axis kind; other
                    // modes fall back to calibration, or else clear it.
                    if (mode == CorrectionSource.Candle || mode == CorrectionSource.Area) {
                        if (clipRegion.IsSet) {
                            if (animator == AxisKind.Linear || animator == AxisKind.Time) {
                                // For a Time axis a positive clip is counted back from the left
                                // limit, and a non-positive one is offset by the fade duration;
                                // Linear axes show axisMax either way.
                                if (clipRegion.Value > 0d) {
                                    if (animator == AxisKind.Time) {
                                        elapsedTime.SetValue(leftLimit - clipRegion.Value, context.Items2.FormatTime(Math.Abs(clipRegion.Value)));
                                    } else {
                                        elapsedTime.SetValue(axisMax, context.Items2.FormatValue(Math.Abs(axisMax)));
                                    }
                                } else if (animator == AxisKind.Time) {
                                    elapsedTime.SetValue(clipRegion.Value - fadeDuration, context.Items2.FormatTime(Math.Abs(clipRegion.Value)));
                                } else {
                                    elapsedTime.SetValue(axisMax, context.Items2.FormatValue(Math.Abs(axisMax)));
                                }
                            } else if (animator == AxisKind.Logarithmic) {
                                elapsedTime.SetValue(axisMin, context.Items2.FormatScaled(Math.Abs(axisMin)));
                            } else if (animator == AxisKind.Percent) {
                                // axisCenter must be recomputed before it is read here, or the
                                // Percent axis would show a stale centre.
                                ComputeAxisCenter();
                                elapsedTime.SetValue(axisCenter, context.Items2.FormatScaled(Math.Abs(axisCenter)));
                            }
                        }
                        elapsedTime.Refresh();
                    } else if (calibration.IsSet) {
                        elapsedTime.SetValue(calibration.Value, context.Items2.FormatCalibration(calibration.Value, false));
                    } else {
                        elapsedTime.ClearValue();
                    }
                    // The flag is set before the thread starts, so a second refresh during
                    // playback does not start another thread.
                    if (startPlayback && !isPlaying && context.Chat.PlaybackEnabled) {
                        isPlaying = true;
                        playbackThread = new Thread(new ThreadStart(RunPlayback));
                        playbackThread.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Zeroing the balance and dropping the secondary flag makes later RefreshDisplay calls
        /// return early until the flag is set again.
        /// </summary>
        private void ResetDisplay() {
            maximumValue.Text = "";
            detailLabel.Text = "";
            priceSeries.ClearValue();
            endTime.ClearValue();
            elapsedTime.ClearValue();
            balance = 0d;
            hasSecondary = false;
            // A visible canvas is cleared and the method returns at once, so the gauge is reset
            // only when there is no canvas or it is hidden.
            if (canvas != null) {
                if (canvas.Visible) {
                    canvas.Clear();
                    return;
                }
            }
            if (formatter != null) {
                if (formatter.Visible) {
                    formatter.ResetGauge();
                    formatter.Repaint();
                }
            }
        }

        private void FetchIndex(out int index) {
            context.GetIndex(canvas, out index);
        }

        private void FetchLength(out int length) {
            context.GetLength(out length);
        }

        /// <summary>
        /// Clearing hasFix is the only effect of this method.
        /// </summary>
        private void ClearPendingRefresh() {
            hasFix = false;
        }

        private void UpdateSeriesLayout() {
            if (state == InternalState.Graph) {
                // One marker id is passed by reference to both AddMarker calls in turn, so the
                // second call starts from whatever the first left in it.
                short markerId = 0;
                if (context.Channel.Range != RangeUnit.Empty) {
                    bool referenceAdded = canvas.AddMarker(context.Channel.Choices.X, context.Channel.Choices.Y, context.Channel.Choices.Extras.Value, "", "", context.Channel.Choices.Extras, (short)0, (short)0, (short)0, (short)0, UpdateMode.None, DrawMode.Reference, false, ref markerId);
                }
                if (hasSecondary) {
                    bool currentAdded = canvas.AddMarker(dragStart.X, dragStart.Y, dragStart.Extras.Value, "", "", dragStart.Extras, (short)0, (short)0, (short)0, (short)0, UpdateMode.None, DrawMode.Current, false, ref markerId);
                }
                // The line is drawn only when both endpoints exist and the canvas is ready;
                // otherwise the markers are all that is added.
                if (canvasReady && hasSecondary) {
                    canvas.DrawLine(defaultPoint.X, defaultPoint.Y, 0d, dragStart.X, dragStart.Y, context.Chat.LineWidth * 2f, false, false);
                    return;
                }
            } else if (state == InternalState.Secondary && canvasReady && hasSecondary) {
                // As in RefreshDisplay, Candle mode subtracts the baseline from the vertical
                // coordinate.
                if (mode == CorrectionSource.Candle) {
                    canvas.DrawLine(baseOffset, defaultPoint.Extras.Value - baseline.Value, 0d, leftOffset, tickInterval, context.Chat.LineWidth * 2f, false, false);
                    return;
                }
                canvas.DrawLine(baseOffset, defaultPoint.Extras.Value, 0d, leftOffset, tickInterval, context.Chat.LineWidth * 2f, false, false);
            }
        }

        /// <summary>
        /// This only delegates, so the state and mode checks in UpdateSeriesLayout apply to it as
        /// well.
        /// </summary>
        private void RedrawLayout() {
            UpdateSeriesLayout();
        }
    }
}
