/*
 * Writes a project out as a comma-separated text file of tagged records, and builds point entries
 * from command arguments. Save opens the shared writer field on the given path and calls the
 * record writers in a fixed order: header, settings, layers, points, lines, areas, trailer. Each
 * writer appends one or more lines to that field, so they may run only between its opening and
 * closing in Save. ParseArguments picks three project items from prefixed arguments and adds an
 * entry when a center and radius can be solved from their positions. QueueEntry wraps a center,
 * radius and flags in a path segment and enqueues it on a batch.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace App {
    internal sealed partial class GpsReportWriter
    {
        /// <summary>
        /// Each argument longer than two characters is split into a two-letter key and the rest as
        /// value, so "U1Tower" gives key "U1" and value "Tower". Shorter arguments and unknown keys
        /// are ignored, and a repeated key overwrites the earlier result.
        /// </summary>
        private void ParseArguments(string[] args) {
            string key, value;
            PointEntry entry = new PointEntry();
            EntryEventArgs
             first = null, second = null, third = null;
            entry.Layer = host.Project.ActiveLayer;
            // Starts at 1, so args[0] is never read as a key.
            for (int i = 1; i < args.Length; i++) {
                if (args[i].Length > 2) {
                    key = args[i].Substring(0, 2);
                    value = args[i].Substring(2);
                    switch (key) {
                        case "VU":
                            entry.Index = host.Replay.FindIndex(value);
                            // A name FindIndex cannot match gives a negative index, which is
                            // clamped to the first item.
                            if (entry.Index < 0)
                                entry.Index = 0;
                            break;
                        case "U1":
                            bool
                            flag = host.Project.TryFind(value, true, false, out first);
                            // An unmatched name skips the rest of this argument, leaving FirstId
                            // as it was; first stays null, which later blocks the solve.
                            if (first == null)
                                continue;
                            entry.FirstId = first.Id;
                            break;
                        case "U2":
                            bool
                            flag1 = host.Project.TryFind(value, true, false, out second);
                            if (second == null)
                                continue;
                            entry.SecondId = second.Id;
                            break;
                        case "U3":
                            bool
                            flag2 = host.Project.TryFind(value, true, false, out third);
                            if (third != null)
                                entry.ThirdId = third.Id;
                            break;
                    }
                }
            }
            Point2D center = default(Point2D);
            double radius;
            // All three items must be found and the solve must succeed; otherwise nothing is
            // written or added. Center is a value type, so its X and Y fields are filled in place
            // through out.
            if (first != null && second != null && third != null && Geometry.SolveQuadratic(
                first.Position.X, first.Position.Y,
                second.Position.X, second.Position.Y,
                third.Position.X, third.Position.Y,
                out center.X, out center.Y, out radius)) {
                entry.Center = center;
                entry.Radius = radius;
                // The entry is written to the host context before it joins the project's entry
                // list.
                entry.Write(host.Context);
                int index = host.
                    Project.Entries.Add(entry);
            }
        }

        private void QueueEntry(Batch batch, Point2D center, double radius, uint flags) {
            PathSegment
             segment = new PathSegment();
            segment.Center = center;
            segment.Radius = radius;
            segment.Flags = flags;
            // ExtraFlags carries the batch id, so the segment records which batch queued it.
            segment.ExtraFlags = batch.Id;
            batch.Enqueue(segment);
        }

        public void Save(string path)
        {
            // The previous cursor is kept so the finally block can restore it after the wait
            // cursor.
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try {
                writer = new StreamWriter(path);
                WriteHeader();
                WriteSettings();
                WriteLayers();
                WritePoints();
                WriteLines();
                WriteAreas();
                WriteTrailer();
            }
            catch (Exception ex) {
                // Errors are only logged, so the caller sees no exception and the file may hold
                // only the records written before the failure.
                Logger.Error("Problem writing PGD File" + DisplayMetrics.ErrorSeparator + ex.Message);
            }
            finally {
                // Null when no writer was ever assigned.
                if (writer != null)
                    writer.Close();
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Builds one RT1 line of key=value fields. The date and time each read DateTime.Now
        /// separately.
        /// </summary>
        private void WriteHeader()    // Format Header records
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            line.Append("RT1");
            line.Append(',');
            line.Append("U1.0=");
            // The version value is the constant 1.0 formatted with five decimals in the invariant
            // culture, so it always reads 1.00000.
            line.Append((1.0f).ToString("0.00000", System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("NT=");
            line.Append(FormatDate(System.DateTime.Now));
            line.Append(',');
            line.Append("IO=");
            line.Append(FormatTime(System.DateTime.Now));
            line.Append(',');
            line.Append("IN=");
            // Only the file name is written, without its directory.
            line.Append(Path.GetFileName(host.FilePath));
            line.Append(',');
            line.Append("Z0=");
            // Z0 and Z1 carry the first stage's minimum and maximum, formatted by FormatNumber.
            line.Append(FormatNumber(host.FirstStage.Minimum));
            line.Append(',');
            line.Append("Z1=");
            line.Append(FormatNumber(host.FirstStage.Maximum));
            writer.WriteLine(line.ToString());
        }

        /// <summary>
        /// Writes four lines, RT2 to RT5, reusing one builder that is emptied between records.
        /// </summary>
        private void WriteSettings()
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            line.Append("RT2");
            line.Append(',');
            line.Append("DC=");
            // Meters write "m" and feet write "ft"; every other unit leaves the field empty,
            // giving "DC=,".
            if (host.Items2.Headings.DisplayUnits == ExponentKind.Meters)
                line.Append("m");
            else if (host.Items2.Headings.DisplayUnits == ExponentKind.Feet)
                line.Append("ft");
            else if (host.Items2.Headings.DisplayUnits == ExponentKind.Kilometers)
                line.Append("");
            else if (host.Items2.Headings.DisplayUnits == ExponentKind.Miles)
                line.Append("");
            else
                line.Append("");
            line.Append(',');
            // A bare field with no key, always the same text.
            line.Append("UTM");
            line.Append(',');
            line.Append("DS=");
            // Any datum other than Nad83 is written as WGS84.
            if (host.Items2.Headings.Datum == FlagState.Nad83)
                line.Append("NAD83");
            else
                line.Append("WGS84");
            line.Append(',');
            line.Append("PU=");
            // Any projection unit other than meters is written as "ft".
            if (host.Items2.Headings.ProjectionUnits == ExponentKind.Meters)
                line.Append("m");
            else
                line.Append("ft");
            writer.WriteLine(line.ToString());
            // Setting Length to zero clears the builder, so RT3 does not carry the RT2 text.
            line.Length = 0;
            line.Append("RT3");
            line.Append(',');
            line.Append("K0=");
            // These values are written with the invariant culture, so a comma culture does not
            // split a field.
            line.Append(host.Items2.Metrics.K0.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("Y0=");
            line.Append(host.Items2.Metrics.Y0.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("X0=");
            line.Append(host.Items2.Metrics.X0.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("K1=");
            line.Append(host.Items2.Metrics.K1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("Y1=");
            line.Append(host.Items2.Metrics.Y1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("X1=");
            line.Append(host.Items2.Metrics.X1.ToString(System.Globalization.CultureInfo.InvariantCulture));
            line.Append(',');
            line.Append("K2=");
            line.Append(host.Items2.Metrics.K2.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteLine(line.ToString());
            line.Length = 0;
            line.Append("RT4");
            line.Append(',');
            line.Append("QC=");
            line.Append(host.Items2.Translations.CodeColumn);
            line.Append(',');
            line.Append("QF=");
            line.Append(host.Items2.Translations.FeatureColumn);
            line.Append(',');
            line.Append("QE=");
            line.Append(host.Items2.Translations.ElevationColumn);
            line.Append(',');
            // The boolean is written as 1 or 0.
            if (host.Items2.Translations.FirstRowHeader)
                line.Append("FH=1");
            else
                line.Append("FH=0");
            writer.WriteLine(line.ToString());
            line.Length = 0;
            line.Append("RT5");
            line.Append(',');
            line.Append("WC=");
            // The text "1-7" is followed directly by the waypoint columns with no separator
            // between them.
            line.Append("1-");
            line.Append("7");
            line.Append(NavigationForm.WaypointColumns);
            writer.WriteLine(line.ToString());
        }
    }
}
