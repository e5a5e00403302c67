/*
 * Runs an interactive construction that finds where two circles cross: the user picks a centre and
 * enters a width for each circle, the crossing points are computed, and when there are two the
 * user picks which one to keep. Execute drives the prompts through nested do/while loops, one per
 * step, and records each accepted value in the shared results list in a fixed order: first point,
 * first width, second point, second width, then either one crossing point or a side flag and two
 * crossing points. While Execute runs, paintHandler wraps Rebuild, which redraws the markers and
 * circles from the entries results holds, choosing what to draw by its count. Cancelling a step
 * removes the entry of the step before it and asks that step again, and the finally block empties
 * results and drops the handler however Execute ends.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {
        /// <summary>
        /// Each level sets done to true when its prompt fails and leaves its loop. The level above
        /// then turns done back to false if cancelButton.Tag is 1, removes its own entry and
        /// repeats its prompt. So a cancel steps back one level, while any other failed prompt lets
        /// every enclosing loop finish and ends the procedure.
        /// </summary>
        private void Execute()
        {
            // Both widths start at 0 and are passed by ref to PromptForPoint, which writes the
            // entered width back into them.
            double firstWidth = 0;
            double secondWidth = 0;
            Point2D firstPoint = default(Point2D);
            Point2D secondPoint = default(Point2D);
            Point2D pickedPoint = default(Point2D);
            EntryEventArgs selection;
            short markerId = 0;
            string label;
            // Shared by all five nested loops: each loop repeats while done is false, so the value
            // an inner loop leaves decides whether the enclosing loops repeat.
            bool done = false;

            // Every run starts with an empty list, so Rebuild's count checks see only this run's
            // entries.
            if (results == null)
            {
                results = new System.Collections.ArrayList();
            }
            else
            {
                results.Clear();
            }

            // Rebuild is wrapped in a CallbackQueue only for the length of this run; the finally
            // block sets the handler back to null.
            paintHandler = new CallbackQueue(Rebuild);
            try
            {
                // Get the first point
                do
                {
                    // The first point is asked with ErrorCode.Standard, unlike the later
                    // Cancelable prompts; if it fails, done becomes true and Execute ends with
                    // nothing to undo.
                    if (PickLocation(resourceStrings[140], "",
                        LocationQuery.None, ErrorCode.Standard, out firstPoint.X,
                        out firstPoint.Y, out firstPoint.Attributes,
                        out label, out selection))
                    {
                        // Marks the first centre at once; Rebuild repeats this call with the same
                        // arguments for results[0].
                        markerId = 0;
                        document.AddMarker(firstPoint.X,
                            firstPoint.Y,
                            firstPoint.Attributes.Height,
                            Strings.Get(1447),
                            "",
                            firstPoint.Attributes,
                            6,
                            140,
                            -1,
                            1,
                            UpdateMode.None, DrawMode.Normal,
                            false, ref markerId);

                        // Make copy of point 1
                        int firstPointIndex = results.Add(firstPoint);

                        // Get the Width of the buffer
                        do
                        {
                            // On success the width becomes results[1] and the radius of the first
                            // circle. The circle is drawn with Math.Abs, so -25 and 25 draw the
                            // same circle, while CircleIntersections later receives the value as
                            // entered.
                            if (PromptForPoint(resourceStrings[141], ErrorCode.Cancelable,
                                ref firstWidth, false, default(Point2D)))
                            {
                                // Draw a circle at the first point
                                bool firstCircleAdded = document.AddCircle(firstPoint.X,
                                    firstPoint.Y, 0, Math.Abs(firstWidth), 0, 0, 1, 1f, UpdateMode.None);


                                // Make copy of the width
                                int firstWidthIndex = results.Add(firstWidth);

                                // Get Coord 2
                                do
                                {
                                    // If this prompt fails with cancelButton.Tag set to 1, the
                                    // width loop removes results[1] and asks the first width
                                    // again.
                                    if (PickLocation(resourceStrings[142], "",
                                        LocationQuery.None, ErrorCode.Cancelable, out secondPoint.X,
                                        out secondPoint.Y, out secondPoint.Attributes,
                                        out label, out selection))
                                    {
                                        markerId = 0;
                                        document.AddMarker(secondPoint.X,
                                            secondPoint.Y,
                                            secondPoint.Attributes.Height,
                                            Strings.Get(1452), "",
                                            secondPoint.Attributes, 6, 80, -1, 1, UpdateMode.None, DrawMode.Normal, false, ref markerId);

                                        // Make copy of point 2
                                        int secondPointIndex = results.Add(secondPoint);

                                        // Width
                                        do
                                        {
                                            // Once accepted, the second width is stored as
                                            // results[3], so the list holds four entries before
                                            // the crossings are computed.
                                            if (PromptForPoint(resourceStrings[143], ErrorCode.Cancelable,
                                                ref secondWidth, false, default(Point2D)))
                                            {
                                                // Draw a circle at the second point now that the width is known
                                                bool secondCircleAdded = document.AddCircle(secondPoint.X,
                                                    secondPoint.Y, 0, Math.Abs(secondWidth), 0, 0, 1, 1f, UpdateMode.None);

                                                // Make a copy of the width
                                                int secondWidthIndex = results.Add(secondWidth);

                                                Point2D firstCandidate,
                                                    secondCandidate;
                                                // Returns how many crossings were found and fills
                                                // the two out points; the branches below handle more
                                                // than one, exactly one, and none.
                                                int intersectionCount = Geometry.CircleIntersections(firstPoint,
                                                    firstWidth,
                                                    secondPoint,
                                                    secondWidth,
                                                    out firstCandidate, out secondCandidate);

                                                // Do the two circles cross at two points
                                                if (intersectionCount > 1)
                                                {
                                                    // Starts on the first candidate, matching the
                                                    // initial side flag of 1 and the highlighted first
                                                    // marker drawn below.
                                                    bool keepFirst = true;

                                                    // The side that must be removed
                                                    int sideIndex = results.Add(1);
                                                    // With the side flag these adds make seven entries:
                                                    // [4] side, [5] first candidate, [6] second
                                                    // candidate, the layout Rebuild checks with Count ==
                                                    // 7.
                                                    int firstCandidateIndex = results.Add(firstCandidate);
                                                    int secondCandidateIndex = results.Add(secondCandidate);

                                                    // Draw a circle at first coord
                                                    bool firstCandidateAdded = document.AddMarker(firstCandidate.X,
                                                        firstCandidate.Y,
                                                        firstCandidate.Attributes.Height,
                                                        resourceStrings[147],
                                                        "",
                                                        firstCandidate.Attributes, 6, 0, 255, 1, UpdateMode.Selected, DrawMode.Normal, true, ref markerId);

                                                    // Draw a circle at second coord
                                                    bool secondCandidateAdded = document.AddMarker(secondCandidate.X,
                                                        secondCandidate.Y,
                                                        secondCandidate.Attributes.Height,
                                                        resourceStrings[148],
                                                        "",
                                                        secondCandidate.Attributes, 6, -1, -1, 1, UpdateMode.None, DrawMode.Normal, false, ref markerId);



                                                    // Which side must be removed
                                                    do
                                                    {
                                                        // Each successful pick selects the candidate nearer
                                                        // to the picked point and the loop asks again, so
                                                        // the choice can be changed; the loop ends only when
                                                        // TryRunStep fails.
                                                        if (TryRunStep(resourceStrings[144],
                                                            LocationQuery.None, ErrorCode.Cancelable,
                                                            out pickedPoint.X,
                                                            out pickedPoint.Y,
                                                            out pickedPoint.Attributes))
                                                        {
                                                            // Set the one to be removed
                                                            if (Geometry.CenterDistance(pickedPoint, firstCandidate) <
                                                                Geometry.CenterDistance(pickedPoint, secondCandidate))
                                                            {
                                                                // With seven entries Count - 3 is index 4, the side
                                                                // flag; 1 records that the first candidate is
                                                                // chosen.
                                                                results[results.Count - 3] = 1;
                                                                keepFirst = true;
                                                            }
                                                            else
                                                            {
                                                                // Equal distances also land here and choose the
                                                                // second candidate.
                                                                results[results.Count - 3] = 2;
                                                                keepFirst = false;
                                                            }
                                                            // Rebuild, when run, reads results[4] to decide
                                                            // which candidate marker is drawn highlighted.
                                                            document.Redraw();
                                                        }
                                                        else if ((int)startButton.Tag == 1)  // Set First
                                                        {
                                                            // Ending the step with the start button applies
                                                            // EditLayerProperties to the candidate currently
                                                            // chosen, then leaves the loop.
                                                            if (keepFirst)
                                                                EditLayerProperties(firstCandidate);
                                                            else
                                                                EditLayerProperties(secondCandidate);

                                                            done = true;
                                                        }
                                                        else
                                                        {
                                                            // Any other end of the step, a cancel included,
                                                            // leaves the loop; the cancel check below decides
                                                            // whether to step back.
                                                            done = true;
                                                        }
                                                    } while (!done);

                                                    // Was the cancel button pressed
                                                    if ((int)cancelButton.Tag == 1)
                                                    {
                                                        // Removes the second candidate, first candidate,
                                                        // side flag and second width, taking seven entries
                                                        // back to three.
                                                        results.RemoveAt(results.Count - 1);
                                                        results.RemoveAt(results.Count - 1);
                                                        results.RemoveAt(results.Count - 1);
                                                        results.RemoveAt(results.Count - 1);
                                                        document.Redraw();
                                                        // Keeps the width loop running, so the second width
                                                        // is asked again.
                                                        done = false;
                                                    }
                                                }
                                                else if (intersectionCount == 1)
                                                {
                                                    // The single crossing becomes results[4], giving the
                                                    // five-entry layout that Rebuild draws when Count ==
                                                    // 5.
                                                    int candidateIndex = results.Add(firstCandidate);
                                                    markerId = 0;
                                                    document.AddMarker(firstCandidate.X,
                                                        firstCandidate.Y,
                                                        firstCandidate.Attributes.Height,
                                                        Strings.Get(1442), "",
                                                        firstCandidate.Attributes,
                                                        6,
                                                        0, 255, 1, UpdateMode.Selected, DrawMode.Normal, true, ref markerId);
                                                    // Confirming applies EditLayerProperties to the
                                                    // crossing point; done stays true on the way out, so
                                                    // every loop ends unless cancelButton.Tag is 1.
                                                    if (WaitForChoice(resourceStrings[145],
                                                        ErrorCode.Cancelable))
                                                    {
                                                        EditLayerProperties(firstCandidate);
                                                        done = true;
                                                    }
                                                    else if ((int)cancelButton.Tag == 1)
                                                    {
                                                        // Removes the crossing point and the second width,
                                                        // five entries back to three, and the width loop
                                                        // asks the second width again.
                                                        results.RemoveAt(results.Count - 1);
                                                        results.RemoveAt(results.Count - 1);
                                                        document.Redraw();
                                                        done = false;
                                                    }
                                                    else
                                                    {
                                                        // Any other failure drops every entry and ends the
                                                        // procedure; the outer levels see done true and
                                                        // remove nothing more.
                                                        results.Clear();
                                                        document.Redraw();
                                                        done = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // No crossing: a warning is logged, nothing is added
                                                    // after the second width, and done true lets the
                                                    // enclosing loops finish.
                                                    Logger.Warn(resourceStrings[146]);
                                                    done = true;
                                                }
                                            }
                                            else
                                            {
                                                // The second width prompt failed; the check below
                                                // turns this into a step back when it was a cancel.
                                                done = true;
                                            }
                                        } while (!done); // WIDTH

                                        // Was Cancel pressed
                                        if ((int)cancelButton.Tag == 1)
                                        {
                                            done = false;
                                        }
                                        if (!done)
                                        {
                                            // Removes the second point, results[2], so the
                                            // enclosing loop asks for the second point again.
                                            results.RemoveAt(results.Count - 1);
                                            document.Redraw();
                                        }
                                    }
                                    else
                                    {
                                        done = true;
                                    }
                                } while (!done); // Coord 2

                                // Was Cancel pressed
                                if ((int)cancelButton.Tag == 1)
                                {
                                    done = false;
                                }

                                if (!done)
                                {
                                    // Removes the first width, results[1], so it is asked again.
                                    results.RemoveAt(results.Count - 1);
                                    document.Redraw();
                                }
                            }
                            else
                            {
                                done = true;
                            }
                        } while (!done); // WIDTH

                        // Was Cancel pressed
                        if ((int)cancelButton.Tag == 1)
                        {
                            done = false;
                        }

                        if (!done)
                        {
                            // Removes the first point, emptying the list, and the outer loop asks
                            // for the first point again.
                            results.RemoveAt(results.Count - 1);
                            document.Redraw();
                        }

                    }
                    else
                    {
                        // The first point prompt failed, which ends Execute.
                        done = true;
                    }
                } while (!done);
            }
            finally
            {
                // Runs on every exit, an exception included, so neither the entries nor the paint
                // callback outlive the run.
                results.Clear();
                paintHandler = null;
            }
        }

        /// <summary>
        /// Redraws the construction from results alone: each block draws one step when the list is
        /// long enough, using the same AddMarker and AddCircle arguments as Execute. For example
        /// four entries give both markers and both circles, five add the single crossing marker,
        /// and seven add both candidates with the one chosen by results[4] highlighted.
        /// </summary>
        private void Rebuild()
        {
            // results stays null until Execute first creates it.
            if (results != null)
            {
                double width;
                Point2D point;
                short markerId;
                int keepType;

                // The first circle
                if (results.Count > 0)
                {
                    // Draw first point
                    point = (Point2D)results[0];
                    markerId = 0;
                    document.AddMarker(point.X,
                        point.Y,
                        point.Attributes.Height,
                        Strings.Get(1447),
                        "", point.Attributes,
                        6,
                        140,
                        -1,
                        1,
                        UpdateMode.None, DrawMode.Normal,
                        false, ref markerId);
                }

                // The width for the first circle
                if (results.Count > 1)
                {
                    // Draw circle at point 1 (Buffer)
                    point = (Point2D)results[0];
                    // results[1] holds the boxed double added by Execute, so this unboxing cast
                    // matches it.
                    width = (double)results[1];

                    bool firstCircleAdded = document.AddCircle(
                        point.X,
                        point.Y, 0, Math.Abs(width), 0, 0, 1, 1f, UpdateMode.None);
                }

                // Draw second point
                if (results.Count > 2)
                {
                    // Draw Second Point;
                    point = (Point2D)results[2];
                    markerId = 0;
                    document.AddMarker(point.X,
                        point.Y,
                        point.Attributes.Height,
                        Strings.Get(1452),
                        "", point.Attributes,
                        6,
                        80,
                        -1,
                        1,
                        UpdateMode.None, DrawMode.Normal,
                        false, ref markerId);
                }

                // Second Width
                if (results.Count > 3)
                {
                    // The second circle is centred on results[2] with radius Math.Abs(results[3]).
                    point = (Point2D)results[2];
                    width = (double)results[3];

                    bool secondCircleAdded = document.AddCircle(
                        point.X,
                        point.Y, 0, Math.Abs(width), 0, 0, 1, 1f, UpdateMode.None);
                }

                // Single crossing point
                if (results.Count == 5)
                {
                    // With five entries index 4 holds the single crossing point added by Execute.
                    point = (Point2D)results[4];
                    markerId = 0;
                    document.AddMarker(point.X,
                        point.Y,
                        point.Attributes.Height,
                        Strings.Get(1442),
                        "", point.Attributes,
                        6,
                        0, 255, 1, UpdateMode.Selected, DrawMode.Normal, true, ref markerId);
                }

                // Side to keep
                if (results.Count == 7)
                {
                    // Type keep
                    keepType = (int)results[4];

                    // keepType 1 means the first candidate was chosen: it gets the highlighted
                    // style (0, 255, Selected, true) and the second gets the plain one (-1, -1,
                    // None, false); any other value, 2 in Execute, swaps them.
                    point = (Point2D)results[5];
                    markerId = 0;
                    if (keepType == 1)
                    {
                        document.AddMarker(point.X,
                            point.Y,
                            point.Attributes.Height,
                            resourceStrings[147],
                            "",
                            point.Attributes,
                            6,
                            0, 255, 1, UpdateMode.Selected, DrawMode.Normal, true, ref markerId);
                    }
                    else
                    {
                        document.AddMarker(point.X,
                            point.Y,
                            point.Attributes.Height,
                            resourceStrings[147],
                            "",
                            point.Attributes,
                            6,
                            -1, -1, 1, UpdateMode.None, DrawMode.Normal, false, ref markerId);
                    }

                    point = (Point2D)results[6];
                    markerId = 0;
                    // Mirrors the test above, so exactly one of the two candidates is drawn
                    // highlighted.
                    if (keepType != 1)
                    {
                        document.AddMarker(point.X,
                            point.Y,
                            point.Attributes.Height,
                            resourceStrings[148],
                            "",
                            point.Attributes,
                            6,
                            0, 255, 1, UpdateMode.Selected, DrawMode.Normal, true, ref markerId);
                    }
                    else
                    {
                        document.AddMarker(point.X,
                            point.Y,
                            point.Attributes.Height,
                            resourceStrings[148],
                            "",
                            point.Attributes,
                            6,
                            -1, -1, 1, UpdateMode.None, DrawMode.Normal, false, ref markerId);
                    }
                }
            }
        }
    }
}
