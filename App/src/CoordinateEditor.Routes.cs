/*
 * Implements the editor's route tools: interactive capture of a circle centre from two picked
 * lines, loading found or just-edited route objects into the document through the session,
 * toggling a surface's segment overlay, and exporting route records. CaptureRoute stores picked
 * points in the shared results list in a fixed order: first line start and end, second line start
 * and end, then the centre. While capture runs, RedrawPath is installed as paintHandler and
 * rebuilds the temporary lines and point rows from that list. LoadRoutes and ExportRoutes follow
 * one pattern: FindCandidates fills a list, WaitForChoice confirms, and a declined prompt hands
 * the list back to session.Discard.
 */
using System.Collections.Generic;
using System.Collections;

using System.IO.Ports;

 
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.AdvancedList;
 
using GpsToolsNET;



namespace App
{
    public sealed partial class CoordinateEditor : ScreenBase
    {

        #region строительство пользовательской траектории

        /// <summary>
        /// Runs as nested do/while loops, one level per point: each level picks its point, adds a
        /// point row, pushes the point onto results and enters the next level. flag2 true means
        /// stop. When a level's inner loop ends and cancelButton.Tag is 1, flag2 is forced back to
        /// false, that level's point is popped, temporary graphics are cleared and the same level
        /// prompts again, so cancel steps back one point instead of leaving.
        /// </summary>
        private void CaptureRoute()
        {
            double xx, yy, dist, ccos, ssin;
            // The points are filled field by field through out parameters and reused when a level
            // repeats; each one is added to results after it is picked.
            Point2D mp = default(Point2D), mp1 = default(Point2D), mp2 = default(Point2D), mp3 = default(Point2D), mpp = default(Point2D);
            string cp;
            EntryEventArgs me;
            short rowsSite = 0;
            // results is shared with RedrawPath, so it is emptied before picking starts.
            if (results == null) results = new ArrayList();
            else results.Clear();
            // Removed again in finally, so RedrawPath is only hooked up while a capture is in
            // progress.
            paintHandler = new CallbackQueue(RedrawPath);
            try
            {
                // Used to extend each drawn line past both picked points. With xx = 0.6, yy = 0.8
                // and scale1 = 10, the line runs from (mp.x - 6, mp.y - 8) to (mp1.x + 6, mp1.y +
                // 8).
                double scale1 = document.ScaleForHeight(document.ClientRectangle.Height);
                bool flag2 = false;
                bool circleFlag;
                do
                {
                    // Level 1: start of the first line, later results[0]. A false return sets
                    // flag2 and ends the whole capture.
                    if (PickLocation(resourceStrings[149], "", LocationQuery.DistPoint, ErrorCode.Standard, out mp.x, out mp.y, out mp.h, out cp, out me))
                    {
                        // AddPointRow takes rowsSite by ref, so it is reset to zero before every
                        // call.
                        rowsSite = 0;
                        bool f1 = document.AddPointRow(mp.x, mp.y, mp.h.value, Strings.Get(1447), "",
                            mp.h, 6, 140, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite);


                        results.Add(mp);
                        do
                        {
                            // Level 2: end of the first line, later results[1]. A false return
                            // ends this level, and cancelButton.Tag decides whether level 1
                            // repeats.
                            if (PickLocation(resourceStrings[150], "", LocationQuery.GetLine, ErrorCode.Alternate, out mp1.x, out mp1.y, out mp1.h, out cp, out me))
                            {
                                Geometry.GetCircleAngles(mp, mp1, out xx, out yy, out dist, out ccos, out ssin);
                                // The first call draws the line through both points, extended
                                // beyond them. The second draws only the picked segment, with
                                // different style arguments.
                                bool f1_ = document.AddTempLine(mp.x - xx * scale1, mp.y - yy * scale1, 0, mp1.x + xx * scale1, mp1.y + yy * scale1, 0, 7, 0, 1, 1, UpdateMode.Normal);
                                bool f2_ = document.AddTempLine(mp.x, mp.y, 0, mp1.x, mp1.y, 0, 0, 0, 2, 1, UpdateMode.Normal);

                                rowsSite = 0;
                                bool f2 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1452), "",
                                    mp1.h, 6, 140, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite);

                                results.Add(mp1);
                                do
                                {
                                    // Level 3: start of the second line, stored as results[2].
                                    if (PickLocation(resourceStrings[151], "", LocationQuery.DistPoint, ErrorCode.Alternate, out mp2.x, out mp2.y, out mp2.h, out cp, out me))
                                    {
                                        rowsSite = 0;
                                        bool f3 = document.AddPointRow(mp2.x, mp2.y, mp2.h.value, Strings.Get(1457), "",
                                            mp2.h, 6, 80, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite);

                                        results.Add(mp2);
                                        do
                                        {
                                            // Level 4: end of the second line, stored as
                                            // results[3]. It is drawn the same way as the first
                                            // line.
                                            if (PickLocation(resourceStrings[152], "", LocationQuery.GetLine, ErrorCode.Alternate, out mp3.x, out mp3.y, out mp3.h, out cp, out me))
                                            {

                                                Geometry.GetCircleAngles(mp2, mp3, out xx, out yy, out dist, out ccos, out ssin);
                                                
                                               
                                                bool f1_2 = document.AddTempLine(mp2.x - xx * scale1, mp2.y - yy * scale1, 0, mp3.x + xx * scale1, mp3.y + yy * scale1, 0, 7, 0, 1, 1, UpdateMode.Normal);
                                                bool f2_2 = document.AddTempLine(mp2.x, mp2.y, 0, mp3.x, mp3.y, 0, 0, 0, 2, 1, UpdateMode.Normal);

                                                rowsSite = 0;
                                                bool f4 = document.AddPointRow(mp3.x, mp3.y, mp3.h.value, Strings.Get(1462), "",
                                                    mp3.h, 6, 80, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite);

                                                results.Add(mp3);
                                                
                                                // The centre is computed from the two lines given by
                                                // results[0] to results[3]. A false return shows an
                                                // error and sets flag2, which ends every level
                                                // unless cancelButton.Tag is 1.
                                                if (Geometry.GetCircleCenter(mp, mp1, mp2, mp3, out mpp.x, out mpp.y, out circleFlag))
                                                {
                                                    // The centre has no height of its own, so its height
                                                    // is marked unset with value 0 before it is added as
                                                    // results[4].
                                                    mpp.h.isSet = false;
                                                    mpp.h.value = 0;
                                                    rowsSite = 0;
                                                    bool f5 = document.AddPointRow(mpp.x, mpp.y, mpp.h.value, Strings.Get(1442), "",
                                                        mpp.h, 6, 0, 255, 1, UpdateMode.Center, DrawMode.Normal, true, ref rowsSite);

                                                    results.Add(mpp);

                                                    // Confirming opens EditLayerProperties for the
                                                    // centre and ends capture.
                                                    if (WaitForChoice(resourceStrings[153], ErrorCode.Alternate))
                                                    {
                                                        EditLayerProperties(mpp);
                                                        flag2 = true;
                                                    }
                                                    else
                                                    {
                                                        // Declined with cancelButton.Tag 1: the centre and
                                                        // the fourth point are popped, so results goes from
                                                        // 5 entries to 3. flag2 false repeats level 4, so
                                                        // only the end of the second line is picked again.
                                                        if ((int)cancelButton.Tag == 1)
                                                        {
                                                            results.RemoveAt(results.Count - 1);
                                                            results.RemoveAt(results.Count - 1);
                                                            document.ClearTemporaryGraphics();
                                                            flag2 = false;
                                                        }
                                                        else
                                                        {
                                                            // Any other decline drops every point and ends
                                                            // capture. The outer levels then pop nothing because
                                                            // cancelButton.Tag is not 1.
                                                            results.Clear();
                                                            document.ClearTemporaryGraphics();
                                                            flag2 = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                        Logger.ShowError(resourceStrings[154]);
                                                        flag2 = true;
                                                        
                                                }

                                            }
                                            else flag2 = true;
                                        } while (!flag2);

                                        // After level 4 stops, cancelButton.Tag 1 reverts to level
                                        // 3: the third point is popped and picked again. Otherwise
                                        // the true flag ends this level as well.
                                        if ((int)cancelButton.Tag == 1) flag2 = false;
                                        if (!flag2)
                                        {
                                            results.RemoveAt(results.Count - 1);
                                            document.ClearTemporaryGraphics();
                                        }


                                    }
                                    else flag2 = true;
                                } while (!flag2);
                               
                                // Same step-back rule one level up: the first line's end point is
                                // popped and picked again.
                                if ((int)cancelButton.Tag == 1) flag2 = false;
                                if (!flag2)
                                {
                                    results.RemoveAt(results.Count - 1);
                                    document.ClearTemporaryGraphics();
                                }
                            }
                            else flag2 = true;
                        } while (!flag2);

                        // Same step-back rule for level 1: the first point is popped and the
                        // capture restarts from its first prompt.
                        if ((int)cancelButton.Tag == 1) flag2 = false;

                        if (!flag2)
                        {
                            results.RemoveAt(results.Count - 1);
                            document.ClearTemporaryGraphics();
                        }

                    }
                    else flag2 = true;

                } while (!flag2);

              
            }
            finally
            {
                // Runs even when a pick or dialog throws, so no points stay in results after
                // capture.
                results.Clear();
                paintHandler = null;
            }
        }

        /// <summary>
        /// Rebuilds the drawing from results by count. Two or more entries draw the first line,
        /// four or more draw the second, and each stored point gets the same label and style
        /// arguments CaptureRoute used; only the fifth, the centre, uses UpdateMode.Center. With 3
        /// entries, for example, this draws the first line and three point rows. Does nothing when
        /// results is null.
        /// </summary>
        private void RedrawPath()
        {
            if (results != null)
            {
                double xx, yy, dist, ccos, ssin;
                Point2D mp1, mp2;
                double scale1 = document.ScaleForHeight(document.ClientRectangle.Height);
                if (results.Count > 1)
                {
                    mp1 = (Point2D)results[0];
                    mp2 = (Point2D)results[1];

                    Geometry.GetCircleAngles(mp1, mp2, out xx, out yy, out dist, out ccos, out ssin);
                    bool f1_ = document.AddTempLine(mp1.x - xx * scale1, mp1.y - yy * scale1, 0, mp2.x + xx * scale1, mp2.y + yy * scale1, 0, 7, 0, 1, 1, UpdateMode.Normal);
                    bool f2_ = document.AddTempLine(mp1.x, mp1.y, 0, mp2.x, mp2.y, 0, 0, 0, 2, 1, UpdateMode.Normal);
                }
                if (results.Count > 3)
                {
                    mp1 = (Point2D)results[2];
                    mp2 = (Point2D)results[3];
                    Geometry.GetCircleAngles(mp1, mp2, out xx, out yy, out dist, out ccos, out ssin);
                    bool f1_2 = document.AddTempLine(mp1.x - xx * scale1, mp1.y - yy * scale1, 0, mp2.x + xx * scale1, mp2.y + yy * scale1, 0, 7, 0, 1, 1, UpdateMode.Normal);
                    bool f2_2 = document.AddTempLine(mp1.x, mp1.y, 0, mp2.x, mp2.y, 0, 0, 0, 2, 1, UpdateMode.Normal);
                }
                
                // Reset before each AddPointRow call because it is passed by ref.
                short rowsSite = 0;
                if (results.Count > 0) { mp1 = (Point2D)results[0];rowsSite = 0;
                    bool f1 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1447), "",
                  mp1.h, 6, 140, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite); }
                if (results.Count > 1) { mp1 = (Point2D)results[1];rowsSite = 0;
                    bool f2 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1452), "",
                   mp1.h, 6, 140, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite); }
                if (results.Count > 2) { mp1 = (Point2D)results[2];rowsSite = 0;
                    bool f3 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1457), "",
                   mp1.h, 6, 80, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite); }
                if (results.Count > 3) { mp1 = (Point2D)results[3];rowsSite = 0;
                    bool f4 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1462), "",
                   mp1.h, 6, 80, -1, 1, UpdateMode.Normal, DrawMode.Normal, false, ref rowsSite); }
                if (results.Count > 4) { mp1 = (Point2D)results[4];rowsSite = 0;
                    bool f5 = document.AddPointRow(mp1.x, mp1.y, mp1.h.value, Strings.Get(1442), "",
                 mp1.h, 6, 0, 255, 1, UpdateMode.Center, DrawMode.Normal, true, ref rowsSite); }

            }
           
        }

        /// <summary>
        /// With bEnd true this finishes the current projection or surface instead of searching. The
        /// || short-circuit skips FindCandidates, so alPoints starts empty and gets at most one
        /// item below. With bEnd false, candidates in the listed categories are searched, and the
        /// method continues only if at least one is found.
        /// </summary>
        private void LoadRoutes(bool bEnd)
        {
            double dx, dy;
            Measurement entKm;
            ArrayList alPoints = new ArrayList();
            int[] cats = { 200, 203, 202, 205, 204, 201, 301, 307 };//категории объектов
            if (bEnd)
            {
                // Finishing first restores the content panel; the toolbar is shown again in
                // finally.
                bool restored = RestoreContentPanel(false);
            }
            try
            {
                if (bEnd || FindCandidates("", false, false, cats, alPoints, out dx, out dy, out entKm) > 0)
                {
                    if (WaitForChoice(resourceStrings[51], ErrorCode.Standard))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        if (bEnd)
                        {
                            // The projection takes priority: the surface is added only when there
                            // is no projection with points.
                            if (projection != null && projection.PointCount > 0)
                            {
                                alPoints.Add(projection);
                            }
                            else if (activeSurface != null && activeSurface.PointCount > 0)
                            {
                                alPoints.Add(activeSurface);
                            }
                        }
                        // Loads whatever was found or added; skipped when the list is empty.
                        if (alPoints.Count > 0)
                        {
                            session.LoadItems(document, alPoints, true, true);
                        }

                        if (bEnd)
                        {
                            // Both are discarded only when nothing was added, meaning neither had
                            // points. In every case both fields are reset and the selection is
                            // cleared.
                            if (alPoints.Count == 0 && activeSurface != null)
                            {
                                session.Discard(document, activeSurface);
                            }
                            if (alPoints.Count == 0 && projection != null)
                            {
                                session.Discard(document, (BrushTool)projection);
                            }
                            activeSurface = null;
                            projection = null;
                            ClearSelection();
                        }
                        // Flush and the modified flag happen only on the confirmed path.
                        session.Flush();
                        Cursor.Current = Cursors.Default;
                        document.IsModified = true;
                    }
                    else
                    {
                        // Declined: the found candidates are handed back to the session and the
                        // local list is emptied.
                        session.Discard(document, alPoints);
                        alPoints.Clear();
                    }
                }
            }
            finally
            {
                // When finishing, the toolbar is shown again on every exit, including exceptions.
                if (bEnd)
                    ShowToolbar();
            }
        }

        /// <summary>
        /// Toggles a segment overlay for activeSurface, using the emptiness of segments as the
        /// on/off state. If the list is empty, segments for the surface's Id are loaded and the
        /// label is set from resource string 192. Otherwise they are removed from Replay, the list
        /// is emptied and the label shows string 191. Does nothing without an active surface.
        /// </summary>
        private void ToggleSegments()
        {
            if (activeSurface != null)
            {
                // Created lazily on first use and kept afterwards, so its count carries the toggle
                // state between calls.
                if (segments == null) segments = new List<SettingsRecord>();
                if (segments.Count == 0)
                {
                    session.Replay.LoadSegments(activeSurface.Id, segments);
                    routeLabelItem.Text = DisplayMetrics.FormatLabel(resourceStrings[192]);
                }
                else
                {
                    session.Replay.RemoveSegments(segments);
                    segments.Clear();
                    routeLabelItem.Text = resourceStrings[191];
                }
                // Temporary graphics are cleared on both paths of the toggle.
                document.ClearTemporaryGraphics();
            }
        }

        /// <summary>
        /// Searches candidates in category 205, asks for confirmation, loads them, then walks each
        /// batch's routes. IndexedRecordWriter and CircleEntry items are transformed into the
        /// session coordinate system. They are appended to the project's records when their
        /// ProjectId equals session.Project.Id, and to the aggregator's records otherwise. Items of
        /// other types are skipped.
        /// </summary>
        private void ExportRoutes()
        {
            double dx, dy;
            Measurement entKm;
            ArrayList alRoutes = new ArrayList();
            int[] cats = { 205 };
            List<BrushTool> routeItems;
            Batch batch;
            IndexedRecordWriter writer;
            CircleEntry entry;
            try
            {
                if (FindCandidates("", false, false, cats, alRoutes, out dx, out dy, out entKm) > 0)
                {
                    // The prompt appears only when the list is non-empty; otherwise the else
                    // branch discards the candidates.
                    if (alRoutes.Count > 0 && WaitForChoice(resourceStrings[204], ErrorCode.Standard))
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // The false arguments are passed here, while LoadRoutes passes true for
                        // both.
                        session.LoadItems(document, alRoutes, false, false);
                        for (int k = 0; k < alRoutes.Count; k++)
                        {
                            // Each candidate is cast to Batch; a failing cast raises an exception
                            // that the catch below shows as an error.
                            batch = (Batch)alRoutes[k];
                            routeItems = batch.GetRoutes();
                            // A batch with no route list adds nothing.
                            if (routeItems != null)
                            {
                                for (int l = 0; l < routeItems.Count; l++)
                                {
                                    object item = routeItems[l];
                                    if (item is IndexedRecordWriter)
                                    {
                                        writer = (IndexedRecordWriter)item;
                                        // Converted into the session coordinate system before it
                                        // is appended, so both record stores receive coordinates
                                        // in that system.
                                        writer.Transform(session.CoordinateSystem);
                                        if (writer.ProjectId == session.Project.Id)
                                            session.Project.Records.Append(writer);
                                        else
                                            session.Aggregator.Records.Append(writer);
                                    }
                                    else if (item is CircleEntry)
                                    {
                                        entry = (CircleEntry)item;
                                        entry.Transform(session.CoordinateSystem);
                                        if (entry.ProjectId == session.Project.Id)
                                            session.Project.Records.Append(entry);
                                        else
                                            session.Aggregator.Records.Append(entry);
                                    }
                                }
                            }
                        }
                        // Cleared once, after all batches are processed.
                        document.ClearTemporaryGraphics();
                        Cursor.Current = Cursors.Default;
                    }
                    else
                    {
                        // Declined: candidates are handed back to the session and the local list
                        // is emptied.
                        session.Discard(document, alRoutes);
                        alRoutes.Clear();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception restores the normal cursor, since the wait cursor set above would
                // otherwise stay, and shows the exception's message.
                Cursor.Current = Cursors.Default;
                Logger.ShowError(ex.Message);
            }
        }

        #endregion
    }
}
