/*
 * Runs three modal prompts on the coordinate editor. Each one takes over the prompt label, the
 * input panel and the toolbar buttons, loops until the user gives a point, a typed name or a
 * button press, and then restores the label, panel visibility and button states in a finally
 * block. PickLocation and SearchLocation write the chosen coordinates to the document with
 * SetPosition. PickLocation snaps a pointer point to dataset targets, while SearchLocation looks
 * up the nearest project entry. WaitForChoice only reports which button ended the wait. All three
 * treat a button Tag of 1 as a press, so each clears the Tags to 0 before looping, and each logs
 * errors rather than throwing them.
 */
using System;
using System.Windows.Forms;
using App.Resources;
namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {
        /// <summary>
        /// Returns true when a location was chosen, with x, y and height filled from either the
        /// snapped pointer point or the project entry matching the typed name. name is set only in
        /// the typed-name path. entry is written by the name lookup or by a snap onto an object of
        /// kind 300, and otherwise stays null. On false, x, y and height can still hold the last
        /// snapped point.
        /// </summary>
        bool PickLocation(string prompt, string defaultText, LocationQuery query, ErrorCode mode, out double x, out double y, out Measurement height, out string name, out EntryEventArgs entry)
        {
            bool picked = false;
            x = 0.0;
            y = 0.0;
            height = default(Measurement);
            height.Clear();
            name = "";
            entry = null;
            // The label text, panel visibility and the four buttons' enabled states are captured
            // before anything changes, so the finally block can restore them even if a lookup
            // throws.
            string oldPrompt = this.promptLabel.Text;
            bool oldInputVisible = this.busyPanel.Visible;
            bool oldStartEnabled = this.startButton.Enabled;
            bool oldNextEnabled = this.nextButton.Enabled;
            bool oldCancelEnabled = this.cancelButton.Enabled;
            bool oldCloseEnabled = this.closeButton.Enabled;
            try
            {
                this.promptLabel.Text = prompt;
                this.busyPanel.Text = defaultText;
                this.busyPanel.Visible = true;
                this.busyPanel.LabelMode = LabelKind.Numeric;
                // mode acts as a level for the map controls: Basic enables only zoom in, Standard
                // adds zoom out, and Extended adds recentre as well. Any other value leaves all
                // three disabled, while tracking is always on during a pick.
                this.SetZoomInEnabled(mode == ErrorCode.Basic || mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                this.SetZoomOutEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                this.SetRecenterEnabled(mode == ErrorCode.Extended);
                this.SetTrackEnabled(true);
                // The loop treats a Tag of 1 as a press, so resetting to 0 discards a press left
                // over from an earlier prompt.
                this.startButton.Tag = 0;
                this.nextButton.Tag = 0;
                this.cancelButton.Tag = 0;
                bool focused = this.busyPanel.Focus();
                bool done = false;
                double checkX, checkY, checkZ;
                // Snap radius in map units, converted from 8 display units scaled by
                // DisplayMetrics.Factor; with a factor of 1.5, the value 12 is passed in. The
                // confirmation check later allows twice this distance.
                double tolerance = this.document.ToMapDistance(8 * DisplayMetrics.Factor);
                Emphasis emphasis = Emphasis.Invalid;
                // Each pass takes the first source that applies: a point from the document, then a
                // start press with a typed name, and otherwise it ends the prompt. Only a rejected
                // snap confirmation sends control round again.
                do
                {
                    if (this.document.TryGetPoint(query, out x, out y, out height.Elevation))
                    {
                        height.IsManual = false;
                        picked = true;
                        BrushTool snapped;
                        // TrySnap can move x, y and height onto a snap target and sets emphasis
                        // for the marker. If it reports no snap, the raw point is accepted
                        // unchanged.
                        if (this.session.TrySnap(this.document, this.session.Dataset.SnapTargets, ref x, ref y, ref height, ref emphasis, tolerance, out snapped))
                        {
                            // Only a snapped object of kind 300 is passed back as entry; other
                            // kinds leave entry null.
                            if (snapped != null && snapped.GetKind() == 300)
                            {
                                entry = (EntryEventArgs)snapped;
                            }
                            this.document.ShowMarker(emphasis, x, y, height.Elevation, 16);
                            // With ConfirmSnap set, the user must give a second Cross point near
                            // the marker. One within twice the tolerance accepts the pick, one
                            // farther away rejects it and restarts the loop, and no second point
                            // abandons the pick. For example, with a tolerance of 5, a confirming
                            // point 9 away accepts and one 11 away retries.
                            if ((this.session.Dataset.Flags & StatusFlags.ConfirmSnap) == StatusFlags.ConfirmSnap)
                            {
                                if (this.document.TryGetPoint(LocationQuery.Cross, out checkX, out checkY, out checkZ))
                                {
                                    if (Geometry.CenterDistance(x, y, checkX, checkY) <= tolerance * 2.0)
                                    {
                                        done = true;
                                    }
                                    else
                                    {
                                        picked = false;
                                    }
                                }
                                else
                                {
                                    done = true;
                                    picked = false;
                                }
                            }
                            else
                            {
                                // Without confirmation, pending messages are pumped so the marker
                                // is drawn, and it then stays visible for about 200 ms.
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(200);
                                done = true;
                            }
                            // Every snapped path reaches this, so the marker never stays up past
                            // the current pass.
                            this.document.HideMarker();
                            Application.DoEvents();
                        }
                        else
                        {
                            done = true;
                        }
                    }
                    else if (this.startButton.Enabled && 1 == (int)this.startButton.Tag)
                    {
                        // A start press means looking up a project entry by the trimmed panel
                        // text, and that entry's stored position replaces x, y and height. A blank
                        // name returns false.
                        name = this.busyPanel.Text.Trim();
                        if (name.Length > 0)
                        {
                            picked = this.session.Project.TryFindByName(name, true, true, out entry);
                            if (picked)
                            {
                                x = entry.Position.X;
                                y = entry.Position.Y;
                                height = entry.Position.Height;
                                this.document.ShowMarker(Emphasis.OnTrack, x, y, height.Elevation, 16);
                                Application.DoEvents();
                                System.Threading.Thread.Sleep(200);
                                this.document.HideMarker();
                                Application.DoEvents();
                            }
                        }
                        else
                        {
                            picked = false;
                        }
                        done = true;
                    }
                    else if (this.cancelButton.Enabled && 1 == (int)this.cancelButton.Tag)
                    {
                        // Cancel and any other outcome end the prompt, and picked keeps its
                        // current value, which on these paths is always false.
                        done = true;
                    }
                    else
                    {
                        done = true;
                    }
                }
                while (!done);
                if (picked)
                {
                    // A successful pick moves the document's current position to the result and
                    // centres the view on it.
                    this.document.SetPosition(x, y, height);
                    this.document.CenterOn(x, y, height.Elevation);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown; the return value is whatever picked held
                // when the error occurred.
                Logger.Log(Strings.Get(1894) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                this.promptLabel.Text = oldPrompt;
                this.busyPanel.Visible = oldInputVisible;
                // The saved start, next, cancel and close states are handed back, in that order,
                // to the same four setters used during setup.
                this.SetZoomInEnabled(oldStartEnabled);
                this.SetZoomOutEnabled(oldNextEnabled);
                this.SetRecenterEnabled(oldCancelEnabled);
                this.SetTrackEnabled(oldCloseEnabled);
            }
            return picked;
        }
        /// <summary>
        /// Finds a project entry and returns true with entry holding it. The entry comes either
        /// from a point the user gives, via FindNearest within the snap tolerance, or from a name
        /// typed into the panel. Unlike PickLocation, it clears the panel, forces numeric-only
        /// input, disables tracking, and never asks for confirmation or centres the view.
        /// </summary>
        bool SearchLocation(string prompt, LocationQuery query, bool allowRecenter, bool firstFlag, bool secondFlag, out EntryEventArgs entry)
        {
            bool found = false;
            entry = null;
            string oldPrompt = this.promptLabel.Text;
            bool oldInputVisible = this.busyPanel.Visible;
            bool oldStartEnabled = this.startButton.Enabled;
            bool oldNextEnabled = this.nextButton.Enabled;
            bool oldCancelEnabled = this.cancelButton.Enabled;
            bool oldCloseEnabled = this.closeButton.Enabled;
            // InputState is saved as well because this method switches the panel to numeric-only
            // input.
            ViewState oldInputState = this.busyPanel.InputState;
            try
            {
                this.promptLabel.Text = prompt;
                this.busyPanel.Text = "";
                this.busyPanel.Visible = true;
                this.busyPanel.LabelMode = LabelKind.Numeric;
                this.busyPanel.InputState = ViewState.OnlyNumeric;
                this.SetZoomInEnabled(true);
                this.SetZoomOutEnabled(true);
                // Zoom in and zoom out are always on, and recentre follows allowRecenter.
                this.SetRecenterEnabled(allowRecenter);
                this.SetTrackEnabled(false);
                this.startButton.Tag = 0;
                this.nextButton.Tag = 0;
                this.cancelButton.Tag = 0;
                bool focused = this.busyPanel.Focus();
                bool zoomToBounds;
                bool done = false;
                double x, y;
                Measurement height = new Measurement(0.0, false);
                // This loop repeats after a zoom to bounds, after a point with nothing nearby, and
                // after an unknown name. It ends only on a found entry, a start press with an
                // empty panel, or a pass with neither a point nor a start press.
                do
                {
                    double tolerance;
                    string name;
                    if (this.document.TryGetPoint(query, out x, out y, out height.Elevation))
                    {
                        height.IsManual = false;
                        // The tolerance is recomputed on every pass, after any ZoomTo made by the
                        // previous pass has run.
                        tolerance = this.document.ToMapDistance(8 * DisplayMetrics.Factor);
                        BoundingBox bounds;
                        entry = this.session.Project.FindNearest(x, y, tolerance, firstFlag, secondFlag, out zoomToBounds, out bounds);
                        if (zoomToBounds)
                        {
                            // When FindNearest asks for a zoom to bounds, the view is zoomed and
                            // the loop asks again instead of choosing an entry.
                            this.document.ZoomTo(bounds, true, true);
                        }
                        else if (entry != null)
                        {
                            x = entry.Position.X;
                            y = entry.Position.Y;
                            height = entry.Position.Height;
                            this.document.ShowMarker(Emphasis.OnTrack, entry.Position.X, entry.Position.Y, entry.Position.Height.Elevation, 16);
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(200);
                            this.document.HideMarker();
                            Application.DoEvents();
                            found = true;
                            done = true;
                        }
                    }
                    else if (this.startButton.Enabled && 1 == (int)this.startButton.Tag)
                    {
                        name = this.busyPanel.Text.Trim();
                        if (name.Length > 0)
                        {
                            if (!this.session.Project.TryFindByName(name, true, true, out entry))
                            {
                                // An unknown name clears the start press and retries, so the user
                                // can correct the text. continue jumps to the while test, where
                                // done is still false.
                                this.startButton.Tag = 0;
                                continue;
                            }
                            x = entry.Position.X;
                            y = entry.Position.Y;
                            height = entry.Position.Height;
                            this.document.ShowMarker(Emphasis.OnTrack, entry.Position.X, entry.Position.Y, entry.Position.Height.Elevation, 16);
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(200);
                            this.document.HideMarker();
                            Application.DoEvents();
                            found = true;
                            done = true;
                            continue;
                        }
                        else if (this.cancelButton.Enabled && 1 == (int)this.cancelButton.Tag)
                        {
                            // This is reached only when start was pressed with an empty panel, and
                            // both branches end the search without a result.
                            found = false;
                            done = true;
                            continue;
                        }
                        else
                        {
                            found = false;
                            done = true;
                            continue;
                        }
                    }
                    else
                    {
                        // Neither a point nor a start press ends the search, and found stays
                        // false.
                        done = true;
                    }
                }
                while (!done);
                if (found)
                {
                    // Only the document position is updated here; the view is not recentred.
                    this.document.SetPosition(x, y, height);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(Strings.Get(1939) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                this.promptLabel.Text = oldPrompt;
                this.busyPanel.Visible = oldInputVisible;
                this.busyPanel.InputState = oldInputState;
                this.SetZoomInEnabled(oldStartEnabled);
                this.SetZoomOutEnabled(oldNextEnabled);
                this.SetRecenterEnabled(oldCancelEnabled);
                this.SetTrackEnabled(oldCloseEnabled);
            }
            return found;
        }
        /// <summary>
        /// Waits until start, next or cancel is pressed and returns true only for start. The input
        /// panel is hidden. Extended, Basic and Standard allow zoom in; Minimal, Standard and
        /// Extended allow zoom out; and only Extended allows recentre.
        /// </summary>
        bool WaitForChoice(string prompt, ErrorCode mode)
        {
            bool accepted = false;
            string oldPrompt = this.promptLabel.Text;
            bool oldInputVisible = this.busyPanel.Visible;
            bool oldStartEnabled = this.startButton.Enabled;
            bool oldNextEnabled = this.nextButton.Enabled;
            bool oldCancelEnabled = this.cancelButton.Enabled;
            bool oldCloseEnabled = this.closeButton.Enabled;
            try
            {
                this.promptLabel.Text = prompt;
                this.busyPanel.Visible = false;
                this.SetZoomInEnabled(mode == ErrorCode.Extended || mode == ErrorCode.Basic || mode == ErrorCode.Standard);
                this.SetZoomOutEnabled(mode == ErrorCode.Minimal || mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                this.SetRecenterEnabled(mode == ErrorCode.Extended);
                this.SetTrackEnabled(false);
                this.startButton.Tag = 0;
                this.nextButton.Tag = 0;
                this.cancelButton.Tag = 0;
                bool done = false;
                do
                {
                    double x, y, z;
                    // Button presses are checked only when no Cross point is returned, with start
                    // taking precedence over next and next over cancel. A pass that yields a point
                    // or finds no press loops again, so the wait ends only on a button or an
                    // exception.
                    if (!this.document.TryGetPoint(LocationQuery.Cross, out x, out y, out z))
                    {
                        if (this.startButton.Enabled && 1 == (int)this.startButton.Tag)
                        {
                            done = true;
                            accepted = true;
                            continue;
                        }
                        else if (this.nextButton.Enabled && 1 == (int)this.nextButton.Tag)
                        {
                            done = true;
                            accepted = false;
                            continue;
                        }
                        else if (this.cancelButton.Enabled && 1 == (int)this.cancelButton.Tag)
                        {
                            accepted = false;
                            done = true;
                        }
                    }
                }
                while (!done);
            }
            catch (Exception ex)
            {
                // accepted becomes true only just before the loop exits, so an error here always
                // leads to a logged message and a false result.
                Logger.Log(Strings.Get(1986) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                this.promptLabel.Text = oldPrompt;
                this.busyPanel.Visible = oldInputVisible;
                this.SetZoomInEnabled(oldStartEnabled);
                this.SetZoomOutEnabled(oldNextEnabled);
                this.SetRecenterEnabled(oldCancelEnabled);
                this.SetTrackEnabled(oldCloseEnabled);
            }
            return accepted;
        }
    }
}
