/*
 * Writes three sections of a tabular report through a ReportBuilder: a station summary, a per-job
 * detail block, and a table of points computed from each job's values. Each method takes its
 * columns from b.Layout.Columns by fixed index (0 label, 1 coordinate, 2 distance, 3 height, 4
 * angle). It calls NewRow before the AddCell calls, so each cell lands in the row most recently
 * opened. The detail and grouped methods both walk the shared rows collection and skip any job
 * that is inactive or for which AllStepsExcluded returns true. Labels come from the labels array,
 * and number formatting comes from the context.Items2 settings.
 */
using System;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;
using Resco.Controls.AdvancedComboBox;

namespace App
{
    internal sealed partial class ReportExporter2 : ScreenBase
    {
        /// <summary>
        /// Emits the station name, instrument height, planar position and optional elevation, one
        /// value per row, and ends with an empty row.
        /// </summary>
        void WriteSummarySection(ReportBuilder b)
        {
            ColumnRef labelColumn = b.Layout.Columns[0];
            ColumnRef coordinateColumn = b.Layout.Columns[1];
            ColumnRef heightColumn = b.Layout.Columns[3];
            b.NewRow();
            // Each label in this section has Strings.Get(17951) appended. The value cell after it
            // is added without a column argument.
            b.AddCell(CellKind2.Text, ((labels[76]) + (Strings.Get(17951))), labelColumn);
            b.AddCell(CellKind2.Text, ((context.Channel.StationName)));
            b.NewRow();
            b.AddCell(CellKind2.Text, ((labels[77]) + (Strings.Get(17951))), labelColumn);
            b.AddCell(CellKind2.Number, (context.Items2.FormatHeight(((double)context.Channel.InstrumentHeight), false)), heightColumn);
            // NorthFirst only decides which coordinate is listed first. Only the first coordinate
            // row carries the labels[78] caption. The second gets an empty label cell so it reads
            // as a continuation of the first.
            if (context.Items2.Axes.NorthFirst)
            {
                b.NewRow();
                b.AddCell(CellKind2.Text, ((labels[78]) + (Strings.Get(17951))), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.NorthLabel));
                b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((context.Channel.Position.Northing)), false)), coordinateColumn);
                b.NewRow();
                b.AddCell(CellKind2.Text, (""), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.EastLabel));
                b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((context.Channel.Position.Easting)), false)), coordinateColumn);
            }
            else
            {
                b.NewRow();
                b.AddCell(CellKind2.Text, ((labels[78]) + (Strings.Get(17951))), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.EastLabel));
                b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((context.Channel.Position.Easting)), false)), coordinateColumn);
                b.NewRow();
                b.AddCell(CellKind2.Text, (""), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.NorthLabel));
                b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((context.Channel.Position.Northing)), false)), coordinateColumn);
            }
            // The elevation row is written only when the station position has a height. Without
            // one, the summary has two coordinate rows.
            if (context.Channel.Position.Height.HasValue)
            {
                b.NewRow();
                b.AddCell(CellKind2.Text, (""), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.ElevationLabel));
                b.AddCell(CellKind2.Number, (context.Items2.FormatHeight(((context.Channel.Position.Height.Value)), false)), heightColumn);
            }
            // This trailing NewRow leaves a blank row, which separates the summary from whatever
            // section is written next.
            b.NewRow();
        }
        /// <summary>
        /// After a section heading, each qualifying job gets a header row with its label, then a
        /// column-caption row, one row per included step, and five rows of job-level values.
        /// </summary>
        void WriteDetailSection(ReportBuilder b)
        {
            ColumnRef labelColumn = b.Layout.Columns[0];
            ColumnRef distanceColumn = b.Layout.Columns[2];
            ColumnRef angleColumn = b.Layout.Columns[4];
            b.NewRow();
            b.AddCell(CellKind2.Text, ((labels[79])), labelColumn);
            foreach (Job job in rows)
            {
                if (job.IsActive && !AllStepsExcluded(job))
                {
                    // The first NewRow leaves an empty row so consecutive job blocks are visually
                    // separated. The second opens the job header row.
                    b.NewRow();
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[80])), labelColumn);
                    b.AddCell(CellKind2.Text, (job.Label));
                    b.NewRow();
                    // The four caption cells all use labelColumn, unlike the value cells below
                    // them, which use the angle and distance columns.
                    b.AddCell(CellKind2.Text, ((labels[79])), labelColumn);
                    b.AddCell(CellKind2.Text, ((labels[81])), labelColumn);
                    b.AddCell(CellKind2.Text, ((labels[82])), labelColumn);
                    b.AddCell(CellKind2.Text, ((labels[83])), labelColumn);
                    foreach (ExportCell cell in job.Steps)
                    {
                        // Steps that are not included produce no row at all, so the step rows show
                        // only the included subset.
                        if (cell.IsIncluded)
                        {
                            b.NewRow();
                            // A Style of 1 selects labels[84]. Every other Style value falls back
                            // to labels[85].
                            if (cell.Style == 1)
                            {
                                b.AddCell(CellKind2.Text, ((labels[84])));
                            }
                            else
                            {
                                b.AddCell(CellKind2.Text, ((labels[85])));
                            }
                            b.AddCell(CellKind2.Number, (context.Items2.FormatHorizontalAngle(cell.StartValue, false)), angleColumn);
                            b.AddCell(CellKind2.Number, (context.Items2.FormatVerticalAngle(cell.EndValue, false)), angleColumn);
                            // Limit is read through .Value, so every included step must have a
                            // Limit. A step without one raises InvalidOperationException and
                            // aborts the rest of the section.
                            b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(cell.Limit.Value, false)), distanceColumn);
                        }
                    }
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[86])));
                    b.AddCell(CellKind2.Number, (context.Items2.FormatHorizontalAngle(job.Margin, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatVerticalAngle(job.Scale, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(job.Tolerance, false)), distanceColumn);
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[87])));
                    b.AddCell(CellKind2.Number, (context.Items2.FormatHorizontalAngle(job.Distance, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatVerticalAngle(job.Threshold, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(job.Rate, false)), distanceColumn);
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[88])));
                    // The difference row subtracts the second value row from the first, column by
                    // column. It formats the angles directly with Geometry.FormatAngle, using the
                    // project's unit, style and Precision.Decimals cast to int. For example,
                    // Margin 10.5 and Distance 10.2 give 0.3 in that unit and style.
                    b.AddCell(CellKind2.Number, (Geometry.FormatAngle((job.Margin - job.Distance), context.Items2.AngleFormat.Unit, context.Items2.AngleFormat.Style, (int)context.Items2.Precision.Decimals, true, true)), angleColumn);
                    b.AddCell(CellKind2.Number, (Geometry.FormatAngle((job.Scale - job.Threshold), context.Items2.AngleFormat.Unit, context.Items2.AngleFormat.Style, (int)context.Items2.Precision.Decimals, true, true)), angleColumn);
                    // The distance column of the difference row is Tolerance minus Rate, formatted
                    // like the other distances.
                    b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(job.Tolerance - job.Rate, false)), distanceColumn);
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[89])));
                    // Cost and Progress are formatted with the same FormatAngle arguments as the
                    // difference row, not with the horizontal and vertical formatters.
                    b.AddCell(CellKind2.Number, (Geometry.FormatAngle((job.Cost), context.Items2.AngleFormat.Unit, context.Items2.AngleFormat.Style, (int)context.Items2.Precision.Decimals, true, true)), angleColumn);
                    b.AddCell(CellKind2.Number, (Geometry.FormatAngle((job.Progress), context.Items2.AngleFormat.Unit, context.Items2.AngleFormat.Style, (int)context.Items2.Precision.Decimals, true, true)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(job.Offset, false)), distanceColumn);
                    b.NewRow();
                    b.AddCell(CellKind2.Text, ((labels[90])));
                    b.AddCell(CellKind2.Number, (context.Items2.FormatHorizontalAngle(job.Duration, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatVerticalAngle(job.Deadline, false)), angleColumn);
                    b.AddCell(CellKind2.Number, (context.Items2.FormatDistance(job.Elapsed, false)), distanceColumn);
                }
            }
            b.NewRow();
        }
        /// <summary>
        /// Writes a header row, then one row per qualifying job with a point computed by
        /// GeodeticMath.Propagate. This section does not end with an empty row.
        /// </summary>
        void WriteGroupedRows(ReportBuilder b)
        {
            // point is filled by Propagate's out parameter on every loop pass, and it is read only
            // when Propagate returned true.
            Point2D point;
            ColumnRef labelColumn = b.Layout.Columns[0];
            ColumnRef coordinateColumn = b.Layout.Columns[1];
            ColumnRef heightColumn = b.Layout.Columns[3];
            b.NewRow();
            b.AddCell(CellKind2.Text, ((labels[80])), labelColumn);
            if (context.Items2.Axes.NorthFirst)
            {
                b.AddCell(CellKind2.Text, (context.Items2.Axes.NorthLabel), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.EastLabel), labelColumn);
            }
            else
            {
                b.AddCell(CellKind2.Text, (context.Items2.Axes.EastLabel), labelColumn);
                b.AddCell(CellKind2.Text, (context.Items2.Axes.NorthLabel), labelColumn);
            }
            // The elevation caption is always written, even though individual rows may lack a
            // height value.
            b.AddCell(CellKind2.Text, (context.Items2.Axes.ElevationLabel), labelColumn);
            foreach (Job job in rows)
            {
                if (job.IsActive && !AllStepsExcluded(job))
                {
                    // Propagate combines the station position, instrument height and orientation
                    // with the job's Weight, Duration, Deadline and Elapsed values. It applies the
                    // scale and refraction corrections and the active project's height-correction
                    // setting.
                    bool propagated = GeodeticMath.Propagate(context.Channel.Position, context.Channel.InstrumentHeight, job.Weight, job.Duration, context.Channel.Orientation, job.Deadline, job.Elapsed, true, context.Chat.ScaleCorrection, context.Chat.RefractionCorrection, coordinates.ActiveProject.Settings.HeightCorrection, out point);
                    // The row and its label are written before the result is checked. A failed
                    // propagation therefore still leaves a row that holds only the job label.
                    b.NewRow();
                    b.AddCell(CellKind2.Text, (job.Label), labelColumn);
                    // On failure, continue moves to the next job, so that row gets no coordinate
                    // cells.
                    if (!propagated)
                    {
                        continue;
                    }
                    // The coordinate cells follow the same NorthFirst order as the header row, so
                    // each value sits under its matching axis caption.
                    if (context.Items2.Axes.NorthFirst)
                    {
                        b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((point.Northing)), false)), coordinateColumn);
                        b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((point.Easting)), false)), coordinateColumn);
                    }
                    else
                    {
                        b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((point.Easting)), false)), coordinateColumn);
                        b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((point.Northing)), false)), coordinateColumn);
                    }
                    // Without a computed height, the row ends after the two coordinates and the
                    // elevation column stays empty.
                    if (point.Height.HasValue)
                    {
                        b.AddCell(CellKind2.Number, (context.Items2.FormatCoordinate(((point.Height.Value)), false)), heightColumn);
                    }
                }
            }
        }
    }
}
