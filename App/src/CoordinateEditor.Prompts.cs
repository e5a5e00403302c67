/*
 * Modal prompts for the coordinate editor: each method shows a prompt, then loops on
 * document.WaitForTap until a tap or a button press ends it. A tap returns true from WaitForTap
 * and is handled in place, for example by measuring a distance or turning a direction indicator. A
 * false return means a button was used; the loop reads a Tag of 1 on the start, next or cancel
 * button to tell which one. The prompt methods save the prompt text, the busy panel's visibility
 * and the button states on entry and put them back in finally, so they can be called one after
 * another. FindCandidates builds on TryRunStep and session.CollectItems to gather items into a
 * caller-owned list, by a tap or by a dragged rectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using App.Resources;

namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {
        /// <summary>
        /// Shows the content panel and hides the toolbar if the panel is hidden, returning true
        /// only when it made that change; the force argument does not affect the result.
        /// </summary>
        private bool RestoreContentPanel(bool force)
        {
            if (!contentPanel.Visible)
            {
                toolbar.Visible = false;
                // The height change runs only when the panel goes from hidden to shown, so calling
                // this again while the panel is visible does not shrink the document a second
                // time.
                document.AdjustHeight(-24);
                contentPanel.Visible = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks for a distance, either typed into entryBox or measured by tapping a point when
        /// measure is true. Returns true only when the start button ends the prompt, and then
        /// writes the typed value, converted to internal units, back into distance.
        /// </summary>
        private bool PromptForPoint(string prompt, ErrorCode mode, ref double distance, bool measure, Point2D reference)
        {
            bool accepted = false;
            // These saved values are restored in finally, so the screen looks as it did before the
            // prompt even if the loop throws.
            string oldPrompt = promptLabel.Text;
            bool busyVisible = busyPanel.Visible;
            bool startEnabled = startButton.Enabled;
            bool nextEnabled = nextButton.Enabled;
            bool cancelEnabled = cancelButton.Enabled;
            bool closeEnabled = closeButton.Enabled;
            try
            {
                promptLabel.Text = prompt;

                // Mode picks which setters are on: Extended turns on all three, Standard the first
                // two, Reduced only the first, and any other mode none of them.
                SetZoomInEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Reduced || mode == ErrorCode.Extended);
                SetZoomOutEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                SetRecenterEnabled(mode == ErrorCode.Extended);
                SetTrackEnabled(false);

                // A Tag of 1 is how a button press is read below. Resetting the tags to 0 stops a
                // press left over from an earlier prompt from ending this one, and gives the (int)
                // casts below an int to unbox.
                startButton.Tag = 0;
                nextButton.Tag = 0;
                cancelButton.Tag = 0;

                bool done = false;
                double x = 0, y = 0, z = 0;
                // The entry box is created once and reused, so the KeyPress handler is attached
                // only once however often the prompt runs.
                if (entryBox == null)
                {
                    Rectangle bounds = ClientBounds;

                    entryBox = new ValueField(promptLabel);
                    entryBox.Size = new Size(110 * DisplayMetrics.Factor, 20 * DisplayMetrics.Factor);
                    // The box is right-aligned with a 2-unit margin. For example, with Factor 2
                    // and a client width of 480, x is 480 - 224 = 256, and the 220-wide box ends
                    // at 476.
                    entryBox.Location = new Point(bounds.Width - 112 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
                    entryBox.AutoSelect = false;
                    entryBox.UnitIndex = (int)AppContext.Profile.Metrics.Distance;
                    entryBox.Heading = AppContext.Profile.Headings.Distance;
                    entryBox.KeyPress += EntryBox_KeyPress;
                    contentPanel.Controls.Add(entryBox);
                    // Added after the prompt label, which spans the footer and covered all but its
                    // top 4 pixels, it goes in front of it, as the input box added before it is.
                    entryBox.BringToFront();
                }

                busyPanel.Visible = false;
                entryBox.Visible = true;
                entryBox.Value = distance;
                do
                {
                    entryBox.Focus();

                    // A tap keeps the loop going; in measure mode it refreshes the displayed value
                    // and nothing is accepted until a button is pressed.
                    if (document.WaitForTap(LocationQuery.Point, out x, out y, out z))
                    {
                        if (measure)
                        {
                            // The measured distance stays in internal units in distance, while the
                            // box shows it converted to display units.
                            distance = Geometry.CenterDistance(x, y, reference.X, reference.Y);
                            entryBox.Value = AppContext.UserSession.ToDisplayUnits(distance);
                        }
                    }
                    else
                    {
                        // The buttons are checked in the order start, next, cancel, and only a
                        // button that is enabled counts. A false return with no pressed button
                        // still ends the prompt as not accepted.
                        if (startButton.Enabled)
                        {
                            if ((int)startButton.Tag == 1)
                            {
                                distance = entryBox.Value;
                                distance = AppContext.UserSession.ToInternal(distance);
                                done = true;
                                accepted = true;
                                // In a do-while, continue jumps to the while test, so setting done
                                // just before it ends the loop.
                                continue;
                            }
                        }
                        if (nextButton.Enabled)
                        {
                            if ((int)nextButton.Tag == 1)
                            {
                                done = true;
                                accepted = false;
                                continue;
                            }
                        }
                        if (cancelButton.Enabled)
                        {
                            if ((int)cancelButton.Tag == 1)
                            {
                                accepted = false;
                                done = true;
                                continue;
                            }
                        }
                        done = true;
                        accepted = false;
                    }
                }
                while (!done);
            }
            catch (Exception ex)
            {
                // If an exception is thrown, it is logged and the method returns whatever accepted
                // held at that point.
                Logger.Error(Strings.Get(2025) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                // entryBox is hidden but kept for the next prompt.
                entryBox.Visible = false;
                promptLabel.Text = oldPrompt;
                busyPanel.Visible = busyVisible;
                // Each setter gets the state saved from the button read in the same position at
                // entry: start, next, cancel, then close.
                SetZoomInEnabled(startEnabled);
                SetZoomOutEnabled(nextEnabled);
                SetRecenterEnabled(cancelEnabled);
                SetTrackEnabled(closeEnabled);
            }
            return accepted;
        }



        /// <summary>
        /// Asks for a number typed into busyPanel, which starts out showing distance. Taps are
        /// ignored. Returns true only when the start button is pressed and the text parses, and
        /// then stores the parsed value in distance.
        /// </summary>
        private bool PromptForDistance(string prompt, ErrorCode mode, int decimals, ref double distance)
        {
            bool accepted = false;
            string oldPrompt = promptLabel.Text;
            bool busyVisible = busyPanel.Visible;
            bool startEnabled = startButton.Enabled;
            bool nextEnabled = nextButton.Enabled;
            bool cancelEnabled = cancelButton.Enabled;
            bool closeEnabled = closeButton.Enabled;
            try
            {
                promptLabel.Text = prompt;

                busyPanel.Visible = true;
                // The format string is resource 2062 followed by the decimals count, so the count
                // sets how many digits the starting text shows.
                busyPanel.Text = distance.ToString(Strings.Get(2062) + Convert.ToString(decimals));
                busyPanel.Kind = LabelKind.Numeric;

                SetZoomInEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Reduced || mode == ErrorCode.Extended);
                SetZoomOutEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                SetRecenterEnabled(mode == ErrorCode.Extended);
                SetTrackEnabled(false);


                startButton.Tag = 0;
                nextButton.Tag = 0;
                cancelButton.Tag = 0;

                bool done = false;
                do
                {
                    busyPanel.Focus();
                    double x, y, z;
                    // A tap returns true, skips this block and just loops again.
                    if (!document.WaitForTap(LocationQuery.Point, out x, out y, out z))
                    {
                        if (startButton.Enabled)
                        {
                            if ((int)startButton.Tag == 1)
                            {
                                bool failed;
                                // If the text cannot be parsed, a warning is logged and the prompt
                                // stays open so the user can correct the text.
                                double parsed = DisplayMetrics.ParseDouble(busyPanel.Text, out failed);
                                if (failed)
                                {
                                    Logger.Warn(resourceStrings[137]);
                                    // Clearing the start tag makes the loop wait for a new press
                                    // instead of reading the same failed one again.
                                    startButton.Tag = 0;
                                    done = false;
                                    accepted = false;
                                    continue;
                                }
                                // Unlike the point and bearing prompts, the parsed value is stored
                                // as typed, with no conversion through ToInternal.
                                distance = parsed;
                                done = true;
                                accepted = true;
                                continue;
                            }
                        }
                        if (nextButton.Enabled)
                        {
                            if ((int)nextButton.Tag == 1)
                            {
                                done = true;
                                accepted = false;
                                continue;
                            }
                        }
                        if (cancelButton.Enabled)
                        {
                            if ((int)cancelButton.Tag == 1)
                            {
                                accepted = false;
                                done = true;
                                continue;
                            }
                        }
                        done = true;
                        accepted = false;
                    }
                }
                while (!done);
            }
            catch (Exception ex)
            {
                Logger.Error(Strings.Get(2025) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                promptLabel.Text = oldPrompt;
                // busyPanel is restored to its saved visibility rather than hidden, because it may
                // have been showing before the prompt.
                busyPanel.Visible = busyVisible;
                SetZoomInEnabled(startEnabled);
                SetZoomOutEnabled(nextEnabled);
                SetRecenterEnabled(cancelEnabled);
                SetTrackEnabled(closeEnabled);
            }
            return accepted;
        }
        /// <summary>
        /// Asks for a bearing typed into bearingBox. Taps only turn angleIndicator toward the
        /// tapped point. Returns true only when the start button is pressed, and then writes the
        /// box value, converted with ToInternal, into bearing.
        /// </summary>
        private bool PromptForBearing(ErrorCode mode, ref double bearing)
        {
            bool accepted = false;
            bool startEnabled = startButton.Enabled;
            bool nextEnabled = nextButton.Enabled;
            bool cancelEnabled = cancelButton.Enabled;
            bool closeEnabled = closeButton.Enabled;
            try
            {

                bearingBox.Visible = true;
                bearingBox.Value = bearing;

                SetZoomInEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Reduced || mode == ErrorCode.Extended);
                SetZoomOutEnabled(mode == ErrorCode.Standard || mode == ErrorCode.Extended);
                SetRecenterEnabled(mode == ErrorCode.Extended);
                SetTrackEnabled(false);


                startButton.Tag = 0;
                nextButton.Tag = 0;
                cancelButton.Tag = 0;

                bool done = false;
                do
                {
                    bearingBox.Focus();
                    double x, y, z;
                    if (document.WaitForTap(LocationQuery.Point, out x, out y, out z))
                    {
                        double angle = Geometry.Angle(projection.Center.X, projection.Center.Y, x, y);
                        // The tap angle around the projection centre is snapped to eight sectors,
                        // each π/4 wide and centred on a multiple of π/4. The indicator gets π/2
                        // minus the sector centre; for example, 0.5 rad falls between π/8 and 3π/8
                        // and gives π/4. On a shared boundary the earlier branch wins, and an
                        // angle below -π/8 matches no branch and leaves the indicator as it was.
                        if (angle >= -Math.PI / 8.0 && angle <= Math.PI / 8.0) angleIndicator.Value = Math.PI / 2;
                        else if (angle >= Math.PI / 8.0 && angle <= 3.0 * Math.PI / 8.0) angleIndicator.Value = Math.PI / 4;
                        else if (angle >= 3.0 * Math.PI / 8.0 && angle <= 5.0 * Math.PI / 8.0) angleIndicator.Value = 0.0;
                        else if (angle >= 5.0 * Math.PI / 8.0 && angle <= 7.0 * Math.PI / 8.0) angleIndicator.Value = -Math.PI / 4;
                        else if (angle >= 7.0 * Math.PI / 8.0 && angle <= 9.0 * Math.PI / 8.0) angleIndicator.Value = -Math.PI / 2;
                        else if (angle >= 9.0 * Math.PI / 8.0 && angle <= 11.0 * Math.PI / 8.0) angleIndicator.Value = -3.0 * Math.PI / 4;
                        else if (angle >= 11.0 * Math.PI / 8.0 && angle <= 13.0 * Math.PI / 8.0) angleIndicator.Value = -Math.PI;
                        else if (angle >= 13.0 * Math.PI / 8.0 && angle <= 15.0 * Math.PI / 8.0) angleIndicator.Value = -5.0 * Math.PI / 4;
                        else if (angle >= 15.0 * Math.PI / 8.0) angleIndicator.Value = Math.PI / 2;
                        // The redraw makes the new indicator direction show before the loop waits
                        // again.
                        document.Redraw();
                    }
                    else
                    {
                        if (startButton.Enabled)
                        {
                            if ((int)startButton.Tag == 1)
                            {
                                // The accepted bearing comes from what is in the box, not from the
                                // indicator set by taps.
                                bearing = bearingBox.Value;
                                bearing = AppContext.UserSession.ToInternal(bearing);
                                done = true;
                                accepted = true;
                                continue;
                            }
                        }
                        if (nextButton.Enabled)
                        {
                            if ((int)nextButton.Tag == 1)
                            {
                                done = true;
                                accepted = false;
                                continue;
                            }
                        }
                        if (cancelButton.Enabled)
                        {
                            if ((int)cancelButton.Tag == 1)
                            {
                                accepted = false;
                                done = true;
                                continue;
                            }
                        }
                        done = true;
                        accepted = false;
                    }
                }
                while (!done);
            }
            catch (Exception ex)
            {
                // The error log here uses resource 2065, not the 2025 used by the other prompts.
                Logger.Error(Strings.Get(2065) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                bearingBox.Visible = false;
                SetZoomInEnabled(startEnabled);
                SetZoomOutEnabled(nextEnabled);
                SetRecenterEnabled(cancelEnabled);
                SetTrackEnabled(closeEnabled);
            }
            return accepted;
        }
        /// <summary>
        /// Asks for free text in busyPanel, starting from text and shown with the given kind.
        /// Returns true with result set to the panel text only when the start button is pressed.
        /// </summary>
        private bool PromptForText(string prompt, string text, LabelKind kind, out string result)
        {
            bool accepted = false;
            // result is assigned before the try, so the out parameter holds an empty string on
            // every non-accepted path, including an exception.
            result = "";
            string oldPrompt = promptLabel.Text;
            bool busyVisible = busyPanel.Visible;
            bool startEnabled = startButton.Enabled;
            bool nextEnabled = nextButton.Enabled;
            bool cancelEnabled = cancelButton.Enabled;
            bool closeEnabled = closeButton.Enabled;
            try
            {
                promptLabel.Text = prompt; ;

                busyPanel.Visible = true;
                busyPanel.Text = text;
                busyPanel.Kind = kind;

                // Unlike the other prompts, these states are fixed here rather than chosen by a
                // mode.
                SetZoomInEnabled(true);
                SetZoomOutEnabled(true);
                SetRecenterEnabled(false);
                SetTrackEnabled(false);

                startButton.Tag = 0;
                nextButton.Tag = 0;
                cancelButton.Tag = 0;

                bool done = false;
                do
                {
                    busyPanel.Focus();
                    double x, y, z;
                    if (!document.WaitForTap(LocationQuery.Point, out x, out y, out z))
                    {
                        if (startButton.Enabled)
                        {
                            if ((int)startButton.Tag == 1)
                            {
                                done = true;
                                accepted = true;
                                result = busyPanel.Text;
                                continue;
                            }
                        }
                        if (nextButton.Enabled)
                        {
                            if ((int)nextButton.Tag == 1)
                            {
                                done = true;
                                accepted = false;
                                continue;
                            }
                        }
                        // The cancel tag is not read here, so any button other than start or next
                        // also ends the prompt without accepting.
                        done = true;
                        accepted = false;
                    }
                }
                while (!done);
            }
            catch (Exception ex)
            {
                Logger.Error(Strings.Get(2025) + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally
            {
                promptLabel.Text = oldPrompt;
                busyPanel.Visible = busyVisible;
                SetZoomInEnabled(startEnabled);
                SetZoomOutEnabled(nextEnabled);
                SetRecenterEnabled(cancelEnabled);
                SetTrackEnabled(closeEnabled);
            }
            return accepted;
        }
        /// <summary>
        /// Adds items picked by the user to found and returns found.Count, which also counts any
        /// items that were already in the list. Each round asks for a point; if that point picks
        /// nothing new and singleSelect is false, the tap becomes the first corner of a selection
        /// rectangle. The loop ends when a step is cancelled, or in single-select mode once a tap
        /// adds exactly one item.
        /// </summary>
        private int FindCandidates(string prompt, bool singleSelect, bool visibleOnly, int[] layerIds, System.Collections.ArrayList found, out double x, out double y, out Measurement measurement)
        {
            if (prompt.Length == 0) prompt = resourceStrings[135];
            string suffix = "";
            x = 0;
            y = 0;
            measurement = default(Measurement);
            int countBefore;
            // The pick tolerance is 8 scaled pixels converted to document units, so it stays the
            // same size on screen at any zoom.
            double tolerance = document.PixelsToUnits(8 * DisplayMetrics.Factor);


            BoundingBox box;
            BinaryTextSetting mode;

            bool done = false;
            while (!done)
            {
                // When found already holds items, the prompt shows their count between resources
                // 2110 and 2115.
                if (found.Count > 0) suffix = Strings.Get(2110) + found.Count.ToString() + Strings.Get(2115);
                else suffix = "";

                if (TryRunStep(prompt + suffix, LocationQuery.Point, ErrorCode.Search, out x, out y, out measurement))
                {
                    // The pick box is a square centred on the tap. For example, a tap at (10, 5)
                    // with a tolerance of 0.5 gives (9.5, 4.5) to (10.5, 5.5).
                    box.MinX = x - tolerance; box.MinY = y - tolerance;
                    box.MaxX = x + tolerance; box.MaxY = y + tolerance;
                    countBefore = found.Count;

                    // This pick always passes true as its first argument, whatever singleSelect
                    // is; only the rectangle pick below passes singleSelect.
                    session.CollectItems(true, true, visibleOnly, layerIds, box,
                                         BinaryTextSetting.Crossing,
                                         document, found);

                    // A point that picked nothing new starts a rectangle only in multi-select
                    // mode; in single-select mode the loop simply asks again.
                    if (countBefore == found.Count && singleSelect == false)
                    {
                        box.MinX = x;
                        box.MinY = y;

                        // The opposite corner is written straight into the box's max fields. If
                        // this step is cancelled, the whole search ends.
                        if (TryRunStep(resourceStrings[136], LocationQuery.Rectangle, ErrorCode.Search, out box.MaxX, out box.MaxY, out measurement))
                        {
                            // The horizontal drag direction picks the mode. Dragging right to left
                            // uses Crossing, dragging left to right uses Window. For example,
                            // starting at x 10 and ending at 4 swaps the values to 4..10 and uses
                            // Crossing.
                            if (box.MaxX < box.MinX)
                            {
                                DisplayMetrics.Swap(ref box.MinX, ref box.MaxX);
                                mode = BinaryTextSetting.Crossing;
                            }
                            else mode = BinaryTextSetting.Window;

                            // Only the corners are ordered here; the vertical direction does not
                            // affect the mode.
                            if (box.MaxY < box.MinY)
                            {
                                DisplayMetrics.Swap(ref box.MinY, ref box.MaxY);
                            }

                            session.CollectItems(singleSelect, true, visibleOnly, layerIds, box, mode,
                                                 document, found);
                        }
                        else done = true;
                    }
                    else if (found.Count == countBefore + 1)
                    {
                        // Ending requires exactly one new item; a pick that adds several items
                        // keeps the loop going even in single-select mode.
                        if (singleSelect == true) done = true;
                    }
                }
                else done = true;
            }
            return found.Count;
        }
    }
}
