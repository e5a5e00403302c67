/*
 * Reduces each target's repeated angle and distance readings to averages, extremes and spreads,
 * lists spreads per depth group, and turns the readings into measured records and a report file.
 * ComputeAllStatistics runs ComputeStatistics over the active rows, which stores the averages on
 * each Job. BuildRows then reads those averages (Duration, Deadline, Elapsed) to propagate a
 * position, so statistics must be current before it runs. Both statistics passes and LoadSector
 * apply the same reduction of readings with a vertical value of at least pi. ExportToFile builds a
 * ReportBuilder, fills it through the Write methods in a fixed order and saves it in the chosen
 * format.
 */
namespace App
{
    internal sealed partial class ReportExporter2 : App.ScreenBase
    {
        /// <summary>
        /// Shows one job's readings as one row per run of consecutive steps with the same Depth,
        /// giving the horizontal, vertical and distance spread (max minus min) of the included
        /// steps in that run. Steps are not sorted first, so two separate runs with the same Depth
        /// produce two rows.
        /// </summary>
        private void LoadSector(App.Job job)
        {
            // Expanded mode hides the menu and back actions; the view stays in that mode until
            // SetExpanded(false) is called elsewhere.
            this.SetExpanded(true);
            base.Title = job.Label;
            // The rows are rebuilt between BeginUpdate and EndUpdate so the list redraws once
            // rather than after every added row.
            this.listView.BeginUpdate();
            this.listView.DataRows.Clear();
            // These are shared by all groups and reset at the start of each group, so nothing from
            // one run carries into the next.
            double horizontal, vertical, minHorizontal, maxHorizontal, minVertical, maxVertical, minDistance, maxDistance, horizontalSpread, verticalSpread, distanceSpread;
            int index = 0;
            while (index < job.Steps.Count)
            {
                // The row's included flag comes from the first step of the run only, even though
                // the spreads use every included step in the run.
                bool included = job.Steps[index].IsIncluded;
                int depth = job.Steps[index].Depth;
                // The plus and minus 1e11 starting values make the first included reading become
                // both the minimum and the maximum.
                minHorizontal = 1e+011d;
                maxHorizontal = -1e+011d;
                minVertical = 1e+011d;
                maxVertical = -1e+011d;
                minDistance = 1e+011d;
                maxDistance = -1e+011d;
                int count = 0;
                // The inner loop advances the same index as the outer one, so each step is visited
                // once and the outer loop resumes at the first step of the next depth.
                while (index < job.Steps.Count && job.Steps[index].Depth == depth)
                {
                    if (job.Steps[index].IsIncluded)
                    {
                        // A reading whose vertical value is at least pi is reduced: the horizontal
                        // value is turned by half a turn and the vertical value becomes 2π minus
                        // itself, both passed through NormalizeAngle. For example, an EndValue of
                        // 4.0 gives a vertical value of about 2.283.
                        if (job.Steps[index].EndValue < System.Math.PI)
                        {
                            horizontal = job.Steps[index].StartValue;
                            vertical = job.Steps[index].EndValue;
                        }
                        else
                        {
                            horizontal = Geometry.NormalizeAngle(job.Steps[index].StartValue - System.Math.PI, App.ExponentKind.SphericalSurface);
                            vertical = Geometry.NormalizeAngle(6.283185307179586d - job.Steps[index].EndValue, App.ExponentKind.SphericalSurface);
                        }
                        // As in ComputeStatistics, a horizontal reading is kept within half a turn
                        // of the set's readings before it, so a set on both sides of zero has a
                        // small spread.
                        if (count > 0)
                        {
                            // Example: the first reading is 6.2 and the next is 0.1. Then
                            // maxHorizontal minus 0.1 is 6.1, which is more than pi, so 0.1
                            // becomes 6.383 and the spread is 0.183 rather than 6.1.
                            if (horizontal - minHorizontal > System.Math.PI)
                            {
                                horizontal = horizontal - 6.283185307179586d;
                            }
                            else if (maxHorizontal - horizontal > System.Math.PI)
                            {
                                horizontal = horizontal + 6.283185307179586d;
                            }
                        }
                        minHorizontal = System.Math.Min(minHorizontal, horizontal);
                        minVertical = System.Math.Min(minVertical, vertical);
                        minDistance = System.Math.Min(minDistance, job.Steps[index].Limit.Value);
                        maxHorizontal = System.Math.Max(maxHorizontal, horizontal);
                        maxVertical = System.Math.Max(maxVertical, vertical);
                        maxDistance = System.Math.Max(maxDistance, job.Steps[index].Limit.Value);
                        count++;
                    }
                    index++;
                }
                // A run with no included steps adds no row, because its min and max would still
                // hold the 1e11 starting values.
                if (count > 0)
                {
                    horizontalSpread = maxHorizontal - minHorizontal;
                    verticalSpread = maxVertical - minVertical;
                    distanceSpread = maxDistance - minDistance;
                    this.AddSpreadRow(job, depth.ToString(), horizontalSpread, verticalSpread, distanceSpread, included);
                }
            }
            bool updated = this.listView.EndUpdate();
        }

        /// <summary>
        /// Switches the screen between the per-sector detail view and the overview. The cell
        /// offsets are scaled by DisplayMetrics.Factor so the layout keeps the same proportions at
        /// any display density.
        /// </summary>
        private void SetExpanded(bool expanded)
        {
            this.isExpanded = expanded;
            base.MenuEnabled = !expanded;
            if (expanded)
            {
                this.toggleCell.Visible = true;
                this.moveCell.Location = new System.Drawing.Point(36 * App.DisplayMetrics.Factor, 0 * App.DisplayMetrics.Factor);
                base.BackEnabled = false;
                return;
            }
            this.toggleCell.Visible = false;
            this.moveCell.Location = new System.Drawing.Point(2 * App.DisplayMetrics.Factor, 0 * App.DisplayMetrics.Factor);
            // Leaving the detail view puts back the fixed screen title that LoadSector replaced
            // with the job label.
            base.Title = this.labels[13];
            base.BackEnabled = true;
        }

        /// <summary>
        /// Computes and stores a position for each usable row, then writes one measured record for
        /// each included step. Records are sorted before they are saved and inserted into the
        /// project. Rows whose Steps list is empty still reach Propagate, using the zero averages
        /// that ComputeStatistics stores for them.
        /// </summary>
        private void BuildRows()
        {
            App.Point2D position;
            App.EntryEventArgs entry;
            App.PageRecord record;
            System.Collections.Generic.List<EntryHandle> records = new System.Collections.Generic.List<EntryHandle>();
            int rowIndex = 0;
            int stepIndex;
            while (rowIndex < this.rows.Count)
            {
                if (this.rows[rowIndex].IsActive && !AllStepsExcluded(this.rows[rowIndex]))
                {
                    // Propagate takes the station origin, station height, the row's target height
                    // (Weight), the averaged horizontal (Duration), vertical (Deadline) and
                    // distance (Elapsed) values, plus the atmosphere and projection settings, and
                    // returns the position through out. That position is copied onto the row and
                    // onto the matching project entry.
                    bool propagated = App.GeodeticMath.Propagate(this.context.Channel.Origin, this.context.Channel.StationHeight, this.rows[rowIndex].Weight, this.rows[rowIndex].Duration, this.context.Channel.Orientation, this.rows[rowIndex].Deadline, this.rows[rowIndex].Elapsed, true, this.context.Chat.Atmosphere, this.context.Chat.Refraction, this.coordinates.CurrentSystem.Projection.Parameters, out position);
                    this.rows[rowIndex].Range = position;
                    // The project entry is looked up by the row's label. When no entry matches,
                    // only the row keeps the new position.
                    if (this.context.Project.TryFind(this.rows[rowIndex].Label, true, false, out entry))
                    {
                        entry.Range = position;
                        entry.Save(this.context.Storage);
                    }
                    stepIndex = 0;
                    while (stepIndex < this.rows[rowIndex].Steps.Count)
                    {
                        if (this.rows[rowIndex].IsActive && this.rows[rowIndex].Steps[stepIndex].IsIncluded)
                        {
                            // Each record combines the step's own raw readings, weight and time
                            // with the row's position and the station's channel settings. The
                            // stored angles are the unreduced StartValue and EndValue, not the
                            // averaged ones.
                            record = new App.PageRecord();
                            record.DatasetId = this.context.Dataset.Id;
                            record.Orientation = this.context.Channel.Orientation;
                            record.ProjectionParameters = this.coordinates.CurrentSystem.Projection.Parameters;
                            record.HorizontalAngle = this.rows[rowIndex].Steps[stepIndex].StartValue;
                            record.VerticalAngle = this.rows[rowIndex].Steps[stepIndex].EndValue;
                            record.SlopeDistance = this.rows[rowIndex].Steps[stepIndex].Limit;
                            record.CreatedAt = this.rows[rowIndex].Steps[stepIndex].CreatedAt;
                            record.StationHeight = this.context.Channel.StationHeight;
                            record.Code = this.context.Channel.Code;
                            record.Remark = this.context.Channel.Remark;
                            record.Origin = this.context.Channel.Origin;
                            record.Label = this.rows[rowIndex].Label;
                            record.Comment = "";
                            record.Description = "";
                            record.Position = this.rows[rowIndex].Range;
                            record.TargetHeight = this.rows[rowIndex].Weight;
                            record.Status = this.rows[rowIndex].State;
                            record.State = App.StateKind.Measured;
                            record.Zone = (short)this.coordinates.CurrentSystem.ZoneNumber;
                            record.KindCode = (short)this.rows[rowIndex].Kind;
                            record.Weight = this.rows[rowIndex].Steps[stepIndex].Weight;
                            // The Fix field is set only when details are included; otherwise it
                            // keeps whatever value a new PageRecord starts with.
                            if (this.includeDetails)
                            {
                                record.Fix = App.FixState.Float;
                            }
                            // The correction is worked out again for every record from the same
                            // projection and atmosphere inputs.
                            record.CorrectionPpm = App.GeodeticMath.ComputeCorrectionPpm(true, this.coordinates.CurrentSystem.Projection.Parameters, this.context.Chat.Atmosphere, this.context.Chat.Refraction);
                            records.Add(record);
                        }
                        stepIndex++;
                    }
                }
                rowIndex++;
            }
            // The list holds EntryHandle values, so RecordComparer sets the order, and the cast
            // below relies on every item added above being a PageRecord.
            System.Collections.Generic.IComparer<EntryHandle> comparer = new App.RecordComparer();
            records.Sort(comparer);
            System.Collections.Generic.List<EntryHandle>.Enumerator enumerator = records.GetEnumerator();
            while (enumerator.MoveNext())
            {
                App.PageRecord item = (App.PageRecord)enumerator.Current;
                item.Save(this.context.Storage);
                // Inserting each record at position 0 reverses the sorted order in Measurements:
                // the record that sorts last ends up first. Storage is flushed once, after all
                // records are saved.
                this.context.Project.Measurements.Insert(0, item);
            }
            this.context.Flush();
        }

        /// <summary>
        /// Returns true only when there is at least one step and none of them is included. An empty
        /// Steps list returns false, so such a row is still treated as usable.
        /// </summary>
        private static bool AllStepsExcluded(App.Job job)
        {
            int index = 0;
            while (index < job.Steps.Count)
            {
                if (job.Steps[index].IsIncluded)
                {
                    return false;
                }
                index++;
            }
            return job.Steps.Count > 0;
        }

        /// <summary>
        /// Only active rows are recomputed, so inactive rows keep whatever statistics they had
        /// before.
        /// </summary>
        private void ComputeAllStatistics()
        {
            int index = 0;
            while (index < this.rows.Count)
            {
                if (this.rows[index].IsActive)
                {
                    this.ComputeStatistics(this.rows[index]);
                }
                index++;
            }
        }

        /// <summary>
        /// Stores the mean, minimum, maximum and standard deviation of the included steps'
        /// horizontal, vertical and distance values on the job. Horizontal values are unwrapped
        /// before they are summed, so that the mean is taken over continuous values.
        /// </summary>
        private void ComputeStatistics(App.Job job)
        {
            if (job.Steps.Count > 0)
            {
                App.ExportCell cell;
                double sumHorizontal = 0d;
                double sumVertical = 0d;
                double sumDistance = 0d;
                double horizontal, vertical;
                System.Collections.ArrayList horizontalValues = new System.Collections.ArrayList();
                System.Collections.ArrayList verticalValues = new System.Collections.ArrayList();
                System.Collections.ArrayList distanceValues = new System.Collections.ArrayList();
                double minHorizontal = 1e+011d;
                double maxHorizontal = -1e+011d;
                double minVertical = 1e+011d;
                double maxVertical = -1e+011d;
                double minDistance = 1e+011d;
                double maxDistance = -1e+011d;
                int count = 0;
                int index = 0;
                while (index < job.Steps.Count)
                {
                    cell = job.Steps[index];
                    if (cell.IsIncluded)
                    {
                        if (cell.EndValue < System.Math.PI)
                        {
                            horizontal = cell.StartValue;
                            vertical = cell.EndValue;
                        }
                        else
                        {
                            horizontal = Geometry.NormalizeAngle(cell.StartValue - System.Math.PI, App.ExponentKind.SphericalSurface);
                            vertical = Geometry.NormalizeAngle(6.283185307179586d - cell.EndValue, App.ExponentKind.SphericalSurface);
                        }
                        // Horizontal readings are kept within half a turn of the first included
                        // reading, so readings on both sides of zero average correctly.
                        if (count > 0)
                        {
                            // The reference is the first included reading, not the running minimum
                            // or maximum as in LoadSector. Example: readings 6.2 and 0.1. The
                            // second becomes 0.1 + 2π = 6.383, because 6.2 minus 0.1 is more than
                            // pi.
                            double reference = (double)horizontalValues[0];
                            if (horizontal - reference > System.Math.PI)
                            {
                                horizontal = horizontal - 6.283185307179586d;
                            }
                            else if (reference - horizontal > System.Math.PI)
                            {
                                horizontal = horizontal + 6.283185307179586d;
                            }
                        }
                        horizontalValues.Add(horizontal);
                        verticalValues.Add(vertical);
                        distanceValues.Add(cell.Limit.Value);
                        sumHorizontal = sumHorizontal + horizontal;
                        sumVertical = sumVertical + vertical;
                        sumDistance = sumDistance + cell.Limit.Value;
                        minHorizontal = System.Math.Min(minHorizontal, horizontal);
                        minVertical = System.Math.Min(minVertical, vertical);
                        minDistance = System.Math.Min(minDistance, cell.Limit.Value);
                        maxHorizontal = System.Math.Max(maxHorizontal, horizontal);
                        maxVertical = System.Math.Max(maxVertical, vertical);
                        maxDistance = System.Math.Max(maxDistance, cell.Limit.Value);
                        count++;
                    }
                    index++;
                }
                // If Steps is non-empty but none of them is included, count stays zero. The
                // averages then come out as NaN and the min and max fields keep their 1e11
                // starting values, so such a target is left out (AllStepsExcluded).
                job.Duration = sumHorizontal / (double)count;
                // The unwrapped mean can fall just outside one turn, so it is brought back by a
                // single turn. Continuing the example, (6.2 + 6.383) / 2 = 6.2915, which is at
                // least 2π, so the mean becomes about 0.0084.
                if (job.Duration < 0d)
                {
                    job.Duration = job.Duration + 6.283185307179586d;
                }
                else if (job.Duration >= 6.283185307179586d)
                {
                    job.Duration = job.Duration - 6.283185307179586d;
                }
                job.Deadline = sumVertical / (double)count;
                job.Elapsed = sumDistance / (double)count;
                // The field names do not match their content: Distance and Margin receive the
                // horizontal minimum and maximum, Threshold and Scale the vertical ones, and Rate
                // and Tolerance the distance ones.
                job.Distance = minHorizontal;
                job.Margin = maxHorizontal;
                job.Threshold = minVertical;
                job.Scale = maxVertical;
                job.Rate = minDistance;
                job.Tolerance = maxDistance;
                // Cost, Progress and Offset receive the standard deviations, computed from the
                // unwrapped values collected above.
                job.Cost = Geometry.StandardDeviation(horizontalValues);
                job.Progress = Geometry.StandardDeviation(verticalValues);
                job.Offset = Geometry.StandardDeviation(distanceValues);
                return;
            }
            // With no steps at all, the averages and deviations are set to zero, but the min and
            // max fields keep their previous values.
            job.Duration = 0d;
            job.Deadline = 0d;
            job.Elapsed = 0d;
            job.Cost = 0d;
            job.Progress = 0d;
            job.Offset = 0d;
        }

        /// <summary>
        /// Asks which of two formats to export, then asks for a file name and writes the report. A
        /// negative choice or a cancelled dialog ends the method without writing anything. Choice 0
        /// selects the first filter and ExportTarget.Default; any other non-negative choice selects
        /// the second filter and ExportTarget.Data.
        /// </summary>
        private void ExportToFile()
        {
            string title = this.labels[14];
            string question = this.labels[22];
            int choice = App.Logger.AskChoice(title, question, new string[]
            {
                App.Strings.Get(29836),
                App.Strings.Get(29857)
            });
            if (choice >= 0)
            {
                string filter;
                if (choice == 0)
                {
                    filter = App.Strings.Get(29900);
                }
                else
                {
                    filter = App.Strings.Get(29941);
                }
                // The save dialog opens in the folder of the current project file.
                SaveFileOptions options = new SaveFileOptions(true, this.labels[70], "", System.IO.Path.GetDirectoryName(this.context.FilePath), filter, true, false, App.NavigationForm.Instance.GetDisplayMode());
                if (App.NavigationForm.ShowSaveDialog(options) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Any export failure is reported to the user. The information message is
                        // shown only after the report has been saved.
                        try
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            App.ReportBuilder report = new App.ReportBuilder(this.labels[14]);
                            // The column order matters, because the Write methods place text in
                            // column 0 and the numeric cells follow it. The first column is wide,
                            // bold text; the next four are numeric.
                            App.ColumnRef labelColumn = report.AddColumn(App.SectionKind.Text, App.ColumnKind.Wide);
                            labelColumn.Style.Bold = true;
                            App.ColumnRef angleColumn = report.AddColumn(App.SectionKind.Numeric, App.ColumnKind.Default);
                            // Each numeric format is a fixed prefix followed by one zero per
                            // configured decimal place. For example, an AngleDecimals of 4 appends
                            // "0000".
                            angleColumn.NumberFormat = App.Strings.Get(29982) + "".PadRight((int)this.context.Items2.Metrics.AngleDecimals, '0');
                            App.ColumnRef distanceColumn = report.AddColumn(App.SectionKind.Numeric, App.ColumnKind.Default);
                            distanceColumn.NumberFormat = App.Strings.Get(29982) + "".PadRight((int)this.context.Items2.Metrics.DistanceDecimals, '0');
                            App.ColumnRef heightColumn = report.AddColumn(App.SectionKind.Numeric, App.ColumnKind.Default);
                            heightColumn.NumberFormat = App.Strings.Get(29982) + "".PadRight((int)this.context.Items2.Metrics.HeightDecimals, '0');
                            App.ColumnRef coordinateColumn = report.AddColumn(App.SectionKind.Numeric, App.ColumnKind.Default);
                            coordinateColumn.NumberFormat = App.Strings.Get(29982) + "".PadRight((int)this.context.Items2.Metrics.CoordinateDecimals, '0');
                            // The sections are written top to bottom in this order, so reordering
                            // these calls reorders the file.
                            this.WriteHeader(report);
                            this.WriteSummary(report);
                            this.WriteSummarySection(report);
                            this.WriteDetailSection(report);
                            this.WriteGroupedRows(report);
                            report.FileName = options.FileName;
                            if (choice == 0)
                            {
                                report.Save(App.ExportTarget.Default);
                            }
                            else
                            {
                                report.Save(App.ExportTarget.Data);
                            }
                            App.Logger.ShowInfo(this.labels[71]);
                        }
                        catch (System.Exception ex)
                        {
                            App.Logger.ShowError(ex.Message);
                        }
                    }
                    finally
                    {
                        // The finally block resets the cursor whether saving succeeded, failed and
                        // was reported, or threw from the message display itself.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the report title from labels[70], a blank line, and the current date and time in
        /// display format, all in the first column.
        /// </summary>
        private void WriteHeader(App.ReportBuilder report)
        {
            App.ColumnRef firstColumn = report.Table.Columns[0];
            report.NewLine();
            report.AddCell(App.CellKind2.Text, this.labels[70], firstColumn);
            report.NewLine();
            report.NewLine();
            report.AddCell(App.CellKind2.Text, App.DisplayMetrics.FormatDate(System.DateTime.Now) + App.Strings.Get(3306) + App.DisplayMetrics.FormatTime(System.DateTime.Now), firstColumn);
            report.NewLine();
        }

        /// <summary>
        /// Writes a heading and three label and value lines: the project file name without its
        /// extension, that file's last write time, and the name of the first stage. Each label is
        /// followed by the same separator string, and its value goes in the next cell.
        /// </summary>
        private void WriteSummary(App.ReportBuilder report)
        {
            App.ColumnRef firstColumn = report.Table.Columns[0];
            report.NewLine();
            report.AddCell(App.CellKind2.Text, this.labels[72], firstColumn);
            report.NewLine();
            report.NewLine();
            report.AddCell(App.CellKind2.Text, this.labels[73] + App.Strings.Get(17951), firstColumn);
            report.AddCell(App.CellKind2.Text, System.IO.Path.GetFileNameWithoutExtension(this.context.FilePath));
            // The time shown is the file's last write time as reported by the file system, not the
            // time of the export.
            System.DateTime modified = System.IO.File.GetLastWriteTime(this.context.FilePath);
            report.NewLine();
            report.AddCell(App.CellKind2.Text, this.labels[74] + App.Strings.Get(17951), firstColumn);
            report.AddCell(App.CellKind2.Text, App.DisplayMetrics.FormatDate(modified) + App.Strings.Get(3306) + App.DisplayMetrics.FormatTime(modified));
            report.NewLine();
            report.AddCell(App.CellKind2.Text, this.labels[75] + App.Strings.Get(17951), firstColumn);
            report.AddCell(App.CellKind2.Text, this.context.FirstStage.Name);
            report.NewLine();
        }
    }
}
