/*
 * Builds detail text for items the user picks on the map and shows it in a shared modal dialog,
 * and runs point-picking steps that take over the screen's prompt and buttons for a while. RunLoop
 * drives picking: it asks FindCandidates for items of a fixed set of kinds and formats lines for
 * each kind, either inline or through AddItemLines. It adds the source layer line through
 * AddSourceLine, shows the dialog and releases the candidates on every pass. SyncSelected chains
 * two TryRunStep calls, and each call saves and restores the prompt, panel and button states
 * around one location query. TrySyncItem projects a point onto an item's track, highlights it and
 * passes station and offset data to BuildContextMenu.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {
        /// <summary>
        /// Fills and shows the detail dialog for an item with area, length and height values.
        /// </summary>
        private void AddItemLines(string title, bool hasArea, double area, double length, Measurement height, Point2D point, BrushTool item, string note)
        {
            // The dialog shows the lines in the order they are added here, so the order of the
            // blocks below sets the layout.
            ArrayList lines = new ArrayList();
            string line;
            if (hasArea)
            {
                // The area line appears only when the caller reports a usable area, and it uses
                // the area decimals rather than the length decimals.
                line = resourceStrings[111];
                line += Geometry.FormatArea(area, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.AreaDecimals, true);
                lines.Add(line);
            }
            if (session.Chat.IsActive)
            {
                line = resourceStrings[197];
                line += Geometry.FormatLength(session.Chat.Convert(length), AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true);
                lines.Add(line);
                line = resourceStrings[198];
            }
            else
            {
                line = resourceStrings[112];
            }
            line += Geometry.FormatLength(length, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true);
            lines.Add(line);
            // A height without a value adds no line. The height is formatted with length decimals
            // here, while RunLoop formats its rise with height decimals.
            if (height.HasValue)
            {
                line = resourceStrings[113];
                line += Geometry.FormatLength(height.Value, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true);
                lines.Add(line);
            }
            lines.Add("");
            AddPointLines(resourceStrings[114], point, lines);
            AddSourceLine(item, lines);
            // The note is wrapped between resource 78 and string 1473 and is skipped when empty,
            // so callers pass "" for no note.
            if (!string.IsNullOrEmpty(note))
            {
                line = resourceStrings[78] + note + Strings.Get(1473);
                lines.Add(line);
            }
            // The dialog is created once and reused for all later calls; RunLoop shares the same
            // field.
            if (dialog == null)
            {
                dialog = new ConfirmDialog(true);
            }
            dialog.SetContent(title, lines);
            NavigationForm.ShowModal(dialog);
        }

        /// <summary>
        /// Lets the user pick items one after another and shows their details.
        /// </summary>
        /// <param name="current">show only the active item</param>
        private void RunLoop(bool current)
        {
            // done becomes true only when picking finds no candidate, which ends the loop.
            bool done = false;
            ArrayList candidates = new ArrayList();
            // Only these kinds are offered for picking, and each has its own branch below.
            int[] kinds = new int[] { 200, 202, 203, 205, 301 };
            // isBusy stays set for the whole loop and is cleared in the finally block even when an
            // exception escapes.
            isBusy = true;
            if (!current)
            {
                RestoreContentPanel(false);
            }
            try
            {
                double pickX, pickY;
                Measurement pickZ;
                string title;
                ArrayList lines = new ArrayList();
                // In picking mode the loop repeats until a pick yields no candidates. With current
                // set, the loop condition is false after the first pass, so it runs once.
                do
                {
                    candidates.Clear();
                    // With current set, FindCandidates is short-circuited and the active surface
                    // is shown instead. When picking, only the first candidate is used.
                    if (current || FindCandidates("", true, true, kinds, candidates, out pickX, out pickY, out pickZ) > 0)
                    {
                        BrushTool item;
                        if (current)
                        {
                            item = activeSurface;
                        }
                        else
                        {
                            item = (BrushTool)candidates[0];
                        }
                        lines.Clear();
                        title = "";
                        if (item.GetKind() == 200)
                        {
                            IndexedRecordWriter arc = (IndexedRecordWriter)(object)item;
                            double span = Geometry.CenterDistance(arc.Start, arc.End);
                            double rise = arc.End.Z.Value - arc.Start.Z.Value;
                            double dirX, dirY, normX, normY;
                            // GetCircleAngles supplies the direction vector used for the bearing
                            // line below and writes the span that is printed and used as the slope
                            // divisor.
                            Geometry.GetCircleAngles(arc.Start, arc.End, out dirX, out dirY, out normX, out normY, out span);
                            AddPointLines(resourceStrings[115], arc.Start, lines);
                            lines.Add("");
                            AddPointLines(resourceStrings[116], arc.End, lines);
                            lines.Add("");
                            string text = resourceStrings[117];
                            text += Geometry.FormatLength(span, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true);
                            lines.Add(text);
                            // Slope distance, rise and slope are added only when both ends carry
                            // heights. The slope is rise over span: a rise of 2 over a span of 50
                            // gives 0.04, which is then formatted in the profile's slope unit.
                            if (arc.Start.Z.HasValue && arc.End.Z.HasValue)
                            {
                                text = Strings.Get(1844);
                                text += Geometry.FormatLength(Geometry.SlopeDistance(arc.Start.X, arc.Start.Y, arc.Start.Z.Value, arc.End.X, arc.End.Y, arc.End.Z.Value), AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true);
                                lines.Add(text);
                                text = resourceStrings[118] + Geometry.FormatLength(rise, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.HeightDecimals, true);
                                lines.Add(text);
                                text = resourceStrings[119];
                                text += Geometry.FormatSlope(rise / span, AppContext.Profile.Headings.SlopeUnit, AppContext.Profile.Headings.AngleUnit, (int)AppContext.Profile.Metrics.SlopeDecimals, true);
                                lines.Add(text);
                            }
                            lines.Add("");
                            text = resourceStrings[86];
                            text += Geometry.FormatAngle(Geometry.ComputeAngle(dirX, dirY), AppContext.Profile.Headings.AngleUnit, AppContext.Profile.Headings.AngleFormat, AppContext.Profile.Headings.AngleOrigin, (int)AppContext.Profile.Metrics.AngleDecimals, false, true);
                            lines.Add(text);
                            title = resourceStrings[120];
                        }
                        else if (item.GetKind() == 203)
                        {
                            CircleEntry circle = (CircleEntry)(object)item;
                            AddPointLines(resourceStrings[121], circle.Center, lines);
                            lines.Add(resourceStrings[122] + Geometry.FormatLength(circle.Radius, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true));
                            double sweep;
                            // The subtraction order follows the direction of travel, so the sweep
                            // is measured the same way for both directions. Clockwise with start
                            // 0.2 and end 1.0 gives 1.0 − 0.2 = 0.8 before normalization.
                            if (circle.Clockwise)
                            {
                                sweep = Geometry.NormalizeAngle(circle.EndAngle - circle.StartAngle, ExponentKind.Positive);
                            }
                            else
                            {
                                sweep = Geometry.NormalizeAngle(circle.StartAngle - circle.EndAngle, ExponentKind.Positive);
                            }
                            lines.Add("");
                            // Radius times sweep is the arc length when sweep is in radians, e.g.
                            // radius 10 with a sweep of 0.5 gives 5.
                            lines.Add(resourceStrings[123] + Geometry.FormatLength(Math.Abs(circle.Radius * sweep), AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true));
                            title = resourceStrings[124];
                        }
                        else if (item.GetKind() == 202)
                        {
                            // A full circle shows area πr² and circumference 2πr. For example,
                            // radius 3 gives about 28.27 and about 18.85.
                            PointEntry full = (PointEntry)(object)item;
                            AddPointLines(resourceStrings[125], full.Center, lines);
                            lines.Add(resourceStrings[126] + Geometry.FormatLength(full.Radius, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true));
                            lines.Add("");
                            lines.Add(resourceStrings[127] + Geometry.FormatArea(full.Radius * full.Radius * Math.PI, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.AreaDecimals, true));
                            lines.Add(resourceStrings[128] + Geometry.FormatLength(2 * Math.PI * full.Radius, AppContext.Profile.Headings.LengthUnit, (int)AppContext.Profile.Metrics.LengthDecimals, true));
                            title = resourceStrings[129];
                        }
                        else if (item.GetKind() == 301)
                        {
                            double area, length;
                            Measurement height;
                            Point2D point;
                            ListRecord record = (ListRecord)(object)item;
                            // Kinds 301 and 205 go through AddItemLines, which shows its own
                            // dialog. This leaves lines empty, so the shared display step below is
                            // skipped for them.
                            bool hasArea = record.TryGetMeasures(out area, out length, out height, out point);
                            AddItemLines(resourceStrings[130], hasArea, area, length, height, point, item, "");
                        }
                        else if (item.GetKind() == 205)
                        {
                            double area, length;
                            Measurement height;
                            Point2D point;
                            Batch batch = (Batch)(object)item;
                            bool hasArea = false;
                            // For kind 205 the area is shown only when the measures were obtained
                            // and the batch is closed. The length, height and point are passed on
                            // as TryGetMeasures left them.
                            if (batch.TryGetMeasures(out area, out length, out height, out point))
                            {
                                hasArea = batch.IsClosed;
                            }
                            AddItemLines(resourceStrings[131], hasArea, area, length, height, point, item, batch.Note);
                        }
                        // Only kinds 200, 202 and 203 fill lines, so only they reach this display
                        // step.
                        if (lines.Count > 0)
                        {
                            AddSourceLine(item, lines);
                            if (dialog == null)
                            {
                                dialog = new ConfirmDialog(true);
                            }
                            dialog.SetContent(title, lines);
                            NavigationForm.ShowModal(dialog);
                        }
                    }
                    else
                    {
                        done = true;
                    }
                    // Candidates are released on every pass, including the final empty pass that
                    // ends the loop.
                    session.ReleaseCandidates(document, candidates);
                } while (!done && !current);
            }
            finally
            {
                // The cursor, toolbar and busy flag are reset here, however the loop ends.
                Cursor.Current = Cursors.Default;
                ShowToolbar();
                isBusy = false;
            }
        }

        /// <summary>
        /// Adds the name of the item's source layer to the lines.
        /// </summary>
        private void AddSourceLine(BrushTool item, ArrayList lines)
        {
            // A null item or a layer that Replay cannot find adds nothing. Otherwise a blank
            // separator and the layer name, wrapped in strings 1476 and 1473, are added.
            if (item != null)
            {
                SettingsRecord source = session.Replay.Find(item.SettingsId);
                if (source != null)
                {
                    lines.Add("");
                    string line = resourceStrings[186] + Strings.Get(1476) + source.Name + Strings.Get(1473);
                    lines.Add(line);
                }
            }
        }

        /// <summary>
        /// Projects a point onto the item's track, marks it and opens the context menu.
        /// </summary>
        private bool TrySyncItem(BrushTool item, Point2D point, EntryEventArgs args)
        {
            // The track is looked up through the item's TrackId. The method returns false when
            // there is no track or the projection fails, and it then draws and opens nothing.
            PendingAction track = session.Quest.Find(item.TrackId);
            double station, offset, dirX, dirY;
            Point2D2 projected;
            Point2D onTrack = default(Point2D);
            if (track != null)
            {
                MotionStateBase state = null;
                TrackSegment segment = null;
                if (track.TryProject(new Point2D2(point.X, point.Y), out station, out offset, out projected, out state))
                {
                    // The point is evaluated again at the projected station with zero offset, so
                    // the marker sits on the track line itself and projected is overwritten with
                    // that point.
                    track.GetPointAt(station, 0d, out projected, out dirX, out dirY);
                    onTrack.X = projected.X;
                    onTrack.Y = projected.Y;
                    // The height flag comes from TryGetElevation, which also fills the segment
                    // passed on to the menu.
                    onTrack.Z.HasValue = track.TryGetElevation(station, out onTrack.Z.Value, out segment);
                    document.HighlightPoint(Emphasis.Strong, onTrack.X, onTrack.Y, onTrack.Z.Value, 16);
                    // DoEvents lets the highlight paint, and the 200 ms sleep keeps it visible
                    // before the menu opens.
                    Application.DoEvents();
                    Thread.Sleep(200);
                    // The menu gets the original point together with the track data. The view is
                    // then centered on the original point, not on the on-track point.
                    BuildContextMenu(point, args, station, offset, dirX, dirY, onTrack, state, segment);
                    document.CenterOn(point.X, point.Y, point.Z);
                    document.Redraw();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Asks for two corner points and zooms the view to them.
        /// </summary>
        private void SyncSelected()
        {
            // When deferredRefresh is set, refreshing is suspended for the whole interaction and
            // resumed at the end.
            if (deferredRefresh)
            {
                SuspendRefresh();
            }
            double firstX, firstY, secondX, secondY;
            Measurement firstZ, secondZ;
            // The previous busy state is saved and restored rather than cleared, so a call made
            // during another busy operation leaves it busy.
            bool wasBusy = isBusy;
            isBusy = true;
            // The toolbar is shown again only when RestoreContentPanel reports true.
            bool restored = RestoreContentPanel(false);
            // The second corner is asked for only after the first one succeeds, and the zoom
            // happens only when both are picked.
            if (TryRunStep(resourceStrings[133], LocationQuery.Start, ErrorCode.Basic, out firstX, out firstY, out firstZ))
            {
                if (TryRunStep(resourceStrings[134], LocationQuery.End, ErrorCode.Basic, out secondX, out secondY, out secondZ))
                {
                    document.ZoomTo(firstX, firstY, secondX, secondY);
                }
            }
            if (restored)
            {
                ShowToolbar();
            }
            isBusy = wasBusy;
            if (deferredRefresh)
            {
                ResumeRefresh();
            }
        }

        /// <summary>
        /// Shows a prompt and lets the user pick a location on the map.
        /// </summary>
        private bool TryRunStep(string prompt, LocationQuery query, ErrorCode mode, out double x, out double y, out Measurement z)
        {
            // The outputs are zeroed and z is cleared first, so a failed or thrown query returns
            // zeros and no height.
            bool found = false;
            x = 0d;
            y = 0d;
            z = default(Measurement);
            z.Clear();
            // The prompt, panel and button states are captured here so the finally block can put
            // them back.
            string oldPrompt = promptLabel.Text;
            bool panelVisible = busyPanel.Visible;
            bool startEnabled = startButton.Enabled;
            bool nextEnabled = nextButton.Enabled;
            bool cancelEnabled = cancelButton.Enabled;
            bool closeEnabled = closeButton.Enabled;
            try
            {
                promptLabel.Text = prompt;
                busyPanel.Visible = false;
                // The mode decides which navigation buttons are enabled. Basic enables zoom out
                // only, Extended zoom in only, Standard both zooms, and Full both zooms plus
                // recenter. Tracking is always turned off.
                SetZoomInEnabled(mode == ErrorCode.Extended || mode == ErrorCode.Standard || mode == ErrorCode.Full);
                SetZoomOutEnabled(mode == ErrorCode.Basic || mode == ErrorCode.Standard || mode == ErrorCode.Full);
                SetRecenterEnabled(mode == ErrorCode.Full);
                SetTrackEnabled(false);
                startButton.Tag = 0;
                nextButton.Tag = 0;
                cancelButton.Tag = 0;
                // The height is flagged only when the document returns a location.
                if (document.TryGetLocation(query, out x, out y, out z.Value))
                {
                    z.HasValue = true;
                    found = true;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged with string 1855 and the error separator; found stays
                // false.
                Logger.Write(Strings.Get(1855) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                // The Set* calls are restored from the saved start, next, cancel and close button
                // states, in that pairing with zoom in, zoom out, recenter and track.
                promptLabel.Text = oldPrompt;
                busyPanel.Visible = panelVisible;
                SetZoomInEnabled(startEnabled);
                SetZoomOutEnabled(nextEnabled);
                SetRecenterEnabled(cancelEnabled);
                SetTrackEnabled(closeEnabled);
            }
            return found;
        }
    }
}
