/*
 * Writes survey measurements, read through caller-supplied delegates, into two tab-separated text
 * files next to a given path. Export stores the delegates in fields, then runs two writers that
 * each ask for the record count and walk indices from count - 1 down to 0. One writer writes a
 * line for each non-excluded record of kind 302; the other writes a titled file with lines for
 * records of kind 306. Both writers show a wait cursor, turn any exception into a message box and
 * a false result, and restore the cursor afterwards.
 */
namespace Reporting
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public sealed class SurveyReportExporter
    {
        /// <summary>
        /// Path given at construction; both output files take its directory and its file name
        /// without extension.
        /// </summary>
        private string rawFilePath;
        /// <summary>
        /// The four delegates stay null until Export assigns them, and both private writers call
        /// them without checks, so Export must run first.
        /// </summary>
        private MeasurementCountGetter countGetter;
        private MeasurementStateGetter stateGetter; 
        private GnssMeasurementCallback gnssMeasurementCallback;
        private MeasurementDetailsGetter detailsGetter;

        public SurveyReportExporter(string fileName)
        {

            this.rawFilePath = fileName;
            this.countGetter = null;
            this.stateGetter = null;
            this.gnssMeasurementCallback = null;
            this.detailsGetter = null;
        }

        /// <summary>
        /// Writes information about station and outstations to files.
        /// The location of the files is the same as the location of the .RAW file
        /// The filenames are composed by the RAW filename with "SM.TXT" and "IN.TXT" extentions
        /// </summary>
        public bool Export(string jobName, MeasurementCountGetter countGetter, MeasurementStateGetter stateGetter, GnssMeasurementCallback gnssMeasurementCallback, MeasurementDetailsGetter detailsGetter, AngleUnit angleUnit)
        {
            this.countGetter = countGetter;
            this.stateGetter = stateGetter;
            this.gnssMeasurementCallback = gnssMeasurementCallback;
            this.detailsGetter = detailsGetter;
            // Both writers run in every case, even when the first one fails, so a failed summary
            // still leaves the coordinate file attempted.
            bool summaryWritten = this.WriteStationSummary(this.rawFilePath);
            bool coordinatesWritten = this.WriteCoordinateFile(jobName, this.rawFilePath, angleUnit);
            // Returns true only when both files were written; for example, summary true and
            // coordinates false gives false.
            if (summaryWritten)
            {
                return coordinatesWritten;
            }
            return false;
        }

        private bool WriteStationSummary(string rawFile)
        {
            bool success = false;
            // Keeps the current cursor so the finally block can restore it even after an
            // exception.
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            StringBuilder line = new StringBuilder();
            //Compile filename from original driectory+filename with appended SM.TXT extenstion
            string outputFile = Path.GetDirectoryName(rawFile) + @"\" + Path.GetFileNameWithoutExtension(rawFile) + "SM.TXT";

            bool flag;
            bool excluded;
            int count;
            int kind;
            int flags;
            int extra1;
            int extra2;
            // Declared outside the try so the finally block can close whatever was opened before a
            // failure.
            StreamWriter writer = null;

            try
            {
                writer = new StreamWriter(outputFile);
                uint id;
                string stationName;
                string text1;
                string description;
                string text2;
                string text3;
                double value1;
                double value2;
                double value3;
                double x;
                double y;
                double z;
                double value4;
                double value5;
                double value6;
                double value7;
                double value8;
                double value9;
                double value10;
                double value11;
                double value12;
                double value13;
                double value14;
                double value15;
                double value16;
                double value17;
                double quality;
                double value18;
                double value19;
                double value20;
                double value21;
                double value22;
                double value23;
                double value24;
                double value25;
                double value26;
                DateTime time;
                
                //Get the number of items of supergrup (station)
                this.countGetter(out count);
                // Walks from the last index to the first, so output lines come out in reverse
                // index order.
                for (int index = count - 1; index >= 0; --index)
                {
                    // Only the kind decides whether this record is read; the flags are not used in
                    // this method.
                    this.stateGetter(index, out kind, out flags);
                    if (kind == 302)
                    {
                        // Reads the full record, but only the station name, x, y, z, quality,
                        // description and time reach the output.
                        this.gnssMeasurementCallback(index, true, out id, out stationName, out text1, out description, out text2, out text3, out value1, out value2, out value3, out x, out y, out z, out value4, out value5, out value6, out value7, out value8, out value9, out value10, out value11, out value12, out value13, out value14, out value15, out value16, out value17, out quality, out value18, out value19, out value20, out value21, out value22, out value23, out value24, out value25, out value26, out extra1, out extra2, out flag, out excluded, out time);
                        if (!excluded)
                        {
                            // Clears the shared builder so no text from the previous record
                            // carries over.
                            line.Length = 0;
                            // Tab-separated fields: coordinates with three decimals, quality with
                            // four, then the date and time in the current culture's short formats.
                            // For example, x = 12.3456 becomes "12.346".
                            line.Append(stationName).Append(@"	").Append(x.ToString("F3")).Append(@"	").Append(y.ToString("F3")).Append(@"	").Append(z.ToString("F3")).Append(@"	").Append(quality.ToString("F4")).Append(@"	").Append(description).Append(@"	").Append(time.ToShortDateString()).Append(@"	").Append(time.ToShortTimeString());
                            writer.WriteLine(line.ToString());
                        }
                    }
                }
                // Reached only when every record was written without an exception.
                success = true;
            }
            catch (Exception exception)
            {
                // Errors are shown to the user and not rethrown; the method then returns false.
                DialogResult result = MessageBox.Show(exception.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
                Cursor.Current = previousCursor;
            }
            return success;
        }

        private bool WriteCoordinateFile(string jobName, string rawFile, AngleUnit angleUnit)
        {
            bool success = false;
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            StringBuilder line = new StringBuilder();
            // Same directory and base name as the summary file, with the other suffix.
            string outputFile = Path.GetDirectoryName(rawFile) + @"\" + Path.GetFileNameWithoutExtension(rawFile) + "IN.TXT";

            bool flag1;
            bool flag2;
            int count;
            int kind;
            int flags;
            int extra;
            string stationId;
            string targetId;
            string timeLabel;
            string lastTimeLabel;
            string text1;
            string text2;
            string secondsText;
            double firstAngle;
            double stationValue;
            double secondAngle;
            double lastValue;
            double firstValue;
            double timeValue;
            double value1;
            double degrees;
            double minutes;
            double seconds;
            double value2;
            double value3;
            double value4;
            DateTime time;
            Point3D point1;
            Point3D point2;
            uint id1;
            uint id2;

            StreamWriter writer = null;

            try
            {
                // The first line written is a title containing the job name.
                writer = new StreamWriter(outputFile);
                line.Length = 0;
                line.Append("Topcon Coordinate file for ").Append(jobName);
                writer.WriteLine(line.ToString());
                // Holds the last time label written, so a Time line is written only when the label
                // changes between records.
                lastTimeLabel = "";
                //Get the number of items of supergrup (station)
                this.countGetter(out count);
                for (int index = count - 1; index >= 0; --index)
                {
                    this.stateGetter(index, out kind, out flags);
                    if (kind == 306)
                    {
                       
                        // Fills many outputs, but only the ids, time label, the two angles, the
                        // first, last, time and station values are written.
                        this.detailsGetter(index, true, out id1, out id2, out stationId, out targetId, out timeLabel, out text1, out firstAngle, out secondAngle, out lastValue, out firstValue, out timeValue, out stationValue, out flag1, out flag2, out time, out point1, out point2, out text2, out value1, out value2, out value3, out value4, out extra);

                        if (timeLabel != lastTimeLabel)
                        {
                            line.Length = 0;
                            line.Append(@"Time	").Append(timeLabel.PadRight(11, ' ')).Append(@"	").Append(timeValue.ToString("F3"));
                            writer.WriteLine(line.ToString());
                            lastTimeLabel = timeLabel;
                        }
                        
                        // When bit value 4 is set in the record's flags, an extra StationID line
                        // holding the station value is written before the regular line.
                        if ((flags & 4) == 4)
                        {
                            line.Length = 0;
                            line.Append("StationID	").Append(stationId.PadRight(11, ' ')).Append("   500206   500207   500208	").Append(stationValue.ToString(" ###,##0.000"));
                            writer.WriteLine(line.ToString());
                        }
                        line.Length = 0;
                        // Regular line: station id and target id, each padded to 11 characters,
                        // then the first value with three decimals.
                        line.Append(@"StationID	").Append(stationId.PadRight(11, ' ')).Append(@"	").Append(targetId.PadRight(11, ' ')).Append(@"   500205   500206	");
                        line.Append(firstValue.ToString("F3").PadRight(11, ' '));

                        if (angleUnit == AngleUnit.sxgon200)
                        {
                            // Scales both angles by 180/200 before writing; for example, 100
                            // becomes 90, written as " 90.000" padded to 15 characters.
                            firstAngle = firstAngle * 180.0 / 200.0;
                            secondAngle = secondAngle * 180.0 / 200.0;
                            line.Append(@"	").Append(firstAngle.ToString(" ###,##0.000").PadRight(15, ' ')).Append(@"	").Append(secondAngle.ToString(" ###,##0.000").PadRight(14, ' '));
                        }
                        else if (angleUnit == AngleUnit.sxgrad)
                        {
                            line.Append(@"	");
                            // Multiplies the angle by π/200 and passes 6 with it to the splitter,
                            // which returns degrees, minutes and seconds through its out
                            // parameters.
                            AngleFormatter.SplitAngle(firstAngle * Math.PI / 200.0, 6, out degrees, out minutes, out seconds);
                            secondsText = seconds.ToString(@"0.#####");
                            // A dot at index 1 means the seconds have a single integer digit, so a
                            // leading zero is added and the dot removed; for example, 5.25 becomes
                            // "0525".
                            if (secondsText.IndexOf('.') == 1)
                            {
                                secondsText = @"0" + seconds.ToString(@"0.#####").Replace(".", "");
                            }
                            else
                            {
                                // Two-digit seconds only lose the dot, so 12.5 becomes "125";
                                // whole seconds such as 7 have no dot and stay "7" without
                                // padding.
                                secondsText = seconds.ToString(@"0.#####").Replace(".", "");
                            }

                            // Builds degrees, "d", two-digit minutes and the seconds digits; for
                            // example, 45°, 3′ and 5.25″ give " 45d030525", padded to 15
                            // characters.
                            line.Append((degrees.ToString(" ##0") + "d" + minutes.ToString("##0").PadLeft(2, '0') + secondsText).PadRight(15, ' '));
                            line.Append(@"	");
                            // The second angle gets the same scaling and seconds handling, but its
                            // field is padded to 14 characters.
                            AngleFormatter.SplitAngle(secondAngle * Math.PI / 200.0, 6, out degrees, out minutes, out seconds);
                            secondsText = seconds.ToString(@"0.#####");
                            if (secondsText.IndexOf('.') == 1)
                            {
                                secondsText = @"0" + seconds.ToString(@"0.#####").Replace(".", "");
                            }
                            else
                            {
                                secondsText = seconds.ToString(@"0.#####").Replace(".", "");
                            }
                            line.Append((degrees.ToString(" ##0") + "d" + minutes.ToString("##0").PadLeft(2, '0') + secondsText).PadRight(14, ' '));
                        }
                        else
                        {
                            // Any other unit writes both angles unchanged, with the same field
                            // widths as the 180/200 case.
                            line.Append(@"	");
                            line.Append(firstAngle.ToString(" ###,##0.000").PadRight(15, ' '));
                            line.Append(@"	");
                            line.Append(secondAngle.ToString(" ###,##0.000").PadRight(14, ' '));
                        }

                        line.Append(@"	");
                        
                        // Each line ends with the last value, padded to 11 characters.
                        line.Append(lastValue.ToString(" ###,##0.000").PadRight(11, ' '));
                        writer.WriteLine(line.ToString());

                    }
                }
                // Set only after every matching record has been written.
                success = true;
            }
            catch (Exception exception)
            {
                // As in the summary writer, the exception message is shown and the method returns
                // false.
                DialogResult result = MessageBox.Show(exception.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
                // Restores the cursor saved at the start, whether or not the write succeeded.
                Cursor.Current = previousCursor;
            }
            return success;
        }
    }
}
