/*
 * Writes a text export of measurement records to a file, pulling each record through
 * caller-supplied delegates. Export stores the five delegates and writes a header line. It then
 * walks the record indices from the highest down to zero, asks the state delegate for each
 * record's kind, and sends the record to the GNSS, detail or point delegate according to that
 * kind. Each accepted record gives one measurement line, written at once; detail records may first
 * give a group line. GNSS and point records also give a summary line, which is buffered and
 * written after every measurement line.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Reporting
{
    /// <summary>
    /// Each instance targets one path, and every Export call writes that file again from the start,
    /// using the delegates passed to that call.
    /// </summary>
    public sealed class ReportExporter6
    {

        /// <summary>
        /// Set only by the constructor; nothing is opened or checked until Export runs.
        /// </summary>
        private string filePath;
        /// <summary>
        /// These five delegate fields start as null and are replaced on each Export call, including
        /// with null, which makes that call return false without touching the file.
        /// </summary>
        private MeasurementCountGetter measurementCountGetter;
        private MeasurementStateGetter measurementStateGetter;
        private GnssMeasurementCallback gnssMeasurementCallback;
        private MeasurementDetailsGetter measurementDetailsGetter;
        private PointDetailsGetter pointDetailsGetter;

        public ReportExporter6(string path)
        {
            filePath = path;
            measurementCountGetter = null;
            measurementStateGetter = null;
            gnssMeasurementCallback = null;
            measurementDetailsGetter = null;
            pointDetailsGetter = null;
        }

        /// <summary>
        /// Returns true only when the whole file was written and closed. It returns false when any
        /// delegate is null, in which case neither the file nor the cursor is touched, or when an
        /// exception is caught.
        /// </summary>
        public bool Export(MeasurementCountGetter countGetter, MeasurementStateGetter stateGetter, GnssMeasurementCallback gnssCallback, MeasurementDetailsGetter detailsGetter, PointDetailsGetter pointGetter)
        {
            bool success = false;

            measurementCountGetter = countGetter;
            measurementStateGetter = stateGetter;
            gnssMeasurementCallback = gnssCallback;
            measurementDetailsGetter = detailsGetter;
            pointDetailsGetter = pointGetter;

            if (measurementCountGetter != null)
            {

                // The other four delegates are required as well, because any kind may appear and
                // each kind's branch calls its delegate unconditionally.
                if (measurementStateGetter != null && gnssMeasurementCallback != null && measurementDetailsGetter != null && pointDetailsGetter != null)
                {
                    // The previous cursor is saved so the finally block can put it back on
                    // success, on failure, or after the error box is shown.
                    Cursor previousCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    StreamWriter writer = null;

                    try
                    {
                        // This StreamWriter constructor creates the file or overwrites an existing
                        // one, so an earlier export at the same path is lost. A bad path throws
                        // and ends in the catch block.
                        writer = new StreamWriter(filePath);
                        string line = "";
                        // Because lastGroup starts empty, a first detail record whose group is
                        // also empty writes no group line.
                        string lastGroup = "";

                        // These buffers collect GNSS and point summary lines so they can be
                        // written as two blocks after all measurement lines.
                        StringBuilder gnssLines = new StringBuilder();
                        StringBuilder pointLines = new StringBuilder();

                        line = BuildHeader();
                        writer.WriteLine(line);

                        int count;
                        measurementCountGetter(out count);

                        // Records are visited in reverse. With count 3 the order is indices 2, 1,
                        // 0, so the file lists the last record first. A count of zero or less
                        // leaves only the header.
                        for (int index = count - 1; index >= 0; index--)
                        {
                            int kind;
                            int state;
                            // Only kind decides the branch below; state is fetched for each record
                            // but not read afterwards.
                            measurementStateGetter(index, out kind, out state);

                            bool skip;
                            bool isGnss = false;
                            bool isExcluded = false;
                            bool isPoint = false;

                            // Every value starts at zero, so any column a branch's delegate does
                            // not fill is written as zero for that record.
                            double coordX = 0;
                            double coordY = 0;
                            double coordZ = 0;
                            double gnssX = 0;
                            double gnssY = 0;
                            double gnssZ = 0;
                            double reading1 = 0;
                            double reading2 = 0;
                            double reading3 = 0;
                            double reading4 = 0;
                            double heightValue = 0;
                            double groupValue = 0;
                            double stat1 = 0;
                            double stat2 = 0;
                            double stat3 = 0;
                            double stat4 = 0;
                            double stat5 = 0;
                            double stat6 = 0;
                            double quality1 = 0;
                            double quality2 = 0;
                            double pointValue1 = 0;
                            double pointValue2 = 0;
                            double pointValue3 = 0;
                            double pointValue4 = 0;
                            double gnssValue7 = 0;
                            double gnssValue8 = 0;
                            string group = "";
                            string code = "";
                            string pointId = "";
                            string gnssInfo = "";

                            DateTime timestamp;
                            // The point delegate has no timestamp output, so point records carry
                            // the clock time read at this step of the loop rather than a stored
                            // time.
                            timestamp = DateTime.Now;

                            int flag = 0;
                            int secondaryFlag = 0;
                            int detailCount;

                            string pointText1 = "";
                            string pointText2 = "";

                            int direction;
                            direction = 0;

                            uint recordId = 0;
                            uint secondRecordId = 0;
                            Point3D firstPoint;
                            Point3D secondPoint;
                            uint pointRef1;
                            uint pointRef2;
                            double detailValue2;
                            double detailValue3;
                            double detailValue4;
                            string remark;
                            string detailText;
                            double gnssValue1;
                            double gnssValue2;
                            double gnssValue3;
                            double gnssValue4;
                            double gnssValue5;
                            double gnssValue6;
                            double sharedValue1;
                            double sharedValue2;
                            double sharedValue3;
                            double sharedValue4;
                            double sharedValue5;
                            double sharedValue6;
                            double detailValue1;
                            double detailValue5;

                            // Kind 302 goes to the GNSS callback, 306 to the detail getter and 303
                            // to the point getter. Each of these delegates sets skip and
                            // isExcluded through its out parameters.
                            switch (kind)
                            {
                                case 302:
                                    isGnss = true;

                                    // The true argument is passed on every GNSS call; the callback
                                    // fills both the GNSS-side coordinates (gnssX/Y/Z) and the
                                    // record coordinates (coordX/Y/Z).
                                    gnssMeasurementCallback(index, true, out recordId, out pointId, out gnssInfo, out code, out remark, out group, out gnssValue1, out gnssValue2, out gnssValue3, out sharedValue1, out sharedValue2, out sharedValue3, out sharedValue4, out sharedValue5, out sharedValue6, out coordX, out coordY, out coordZ, out gnssValue4, out gnssValue5, out gnssValue6, out gnssX, out gnssY, out gnssZ, out heightValue, out groupValue, out gnssValue7, out gnssValue8, out quality1, out quality2, out stat1, out stat2, out stat3, out stat4, out stat5, out stat6, out flag, out secondaryFlag, out skip, out isExcluded, out timestamp);

                                    // This discards the value the callback returned, so the value
                                    // column of every GNSS summary line is written as zero.
                                    groupValue = 0;

                                    break;
                                case 306:

                                    // The detail getter fills the four readings and the height,
                                    // but not coordinates, quality or stat values, so those
                                    // columns stay zero in detail lines.
                                    measurementDetailsGetter(index, true, out recordId, out secondRecordId, out pointId, out code, out group, out remark, out reading1, out reading2, out reading3, out reading4, out heightValue, out detailValue5, out skip, out isExcluded, out timestamp, out firstPoint, out secondPoint, out detailText, out detailValue1, out detailValue2, out detailValue3, out detailValue4, out detailCount);

                                    break;
                                case 303:
                                    isPoint = true;

                                    // Point records fill coordinates and the point-only fields.
                                    // Readings, height, quality and stats stay zero, and the time
                                    // comes from the default set above.
                                    pointDetailsGetter(index, out pointId, out sharedValue1, out sharedValue2, out sharedValue3, out coordX, out coordY, out coordZ, out sharedValue4, out sharedValue5, out sharedValue6, out pointRef1, out pointRef2, out pointText1, out pointText2, out direction, out pointValue1, out pointValue2, out pointValue3, out pointValue4, out skip, out isExcluded);

                                    break;
                                default:
                                    // Any other kind is dropped without writing anything, and it
                                    // does not change lastGroup.
                                    skip = true;
                                    break;
                            }

                            // A record is written only when its delegate cleared both skip and
                            // isExcluded.
                            if (skip == false && isExcluded == false)
                            {
                                if (isGnss == false && group != lastGroup)
                                {
                                    // This runs for point records too, even though they
                                    // write no group line. Point records never set a group, so a
                                    // detail record that follows one gets its group line written
                                    // again, even if it shares the group of an earlier detail
                                    // record.
                                    lastGroup = group;

                                    // Group lines are written only for detail records. groupValue
                                    // is never filled for them, so the value column of a group
                                    // line is always zero.
                                    if (isGnss == false && isPoint == false)
                                    {
                                        line = BuildGroupLine(group, groupValue, code);
                                        writer.WriteLine(line);
                                    }
                                }

                                if (isGnss)
                                {
                                    // GNSS records match the 21-argument overload, which has no
                                    // reading columns, so their lines have four fewer fields than
                                    // detail and point lines.
                                    line = BuildMeasurementLine(pointId, code, coordX, coordY, coordZ, heightValue, quality1, quality2, stat1, stat2, stat3, stat4, stat5, stat6, timestamp.Day, timestamp.Month, timestamp.Year, timestamp.Hour, timestamp.Minute, timestamp.Second, flag);
                                }
                                else
                                {
                                    // Both detail and point records use the 25-argument overload.
                                    // For point records the four reading columns are zero.
                                    line = BuildMeasurementLine(pointId, code, reading1, reading2, reading3, reading4, coordX, coordY, coordZ, heightValue, quality1, quality2, stat1, stat2, stat3, stat4, stat5, stat6, timestamp.Day, timestamp.Month, timestamp.Year, timestamp.Hour, timestamp.Minute, timestamp.Second, flag);
                                }

                                // Measurement lines go straight to the file in visiting order,
                                // with group lines interleaved, while summary lines wait in the
                                // buffers.
                                writer.WriteLine(line);

                                if (isGnss)
                                {
                                    // The coordinates here are the same ones written on the
                                    // measurement line just above, paired with the GNSS-side
                                    // coordinates on one summary line.
                                    AppendGnssLine(ref gnssLines, gnssInfo, gnssX, gnssY, gnssZ, groupValue, pointId, coordX, coordY, coordZ);
                                }
                                else if (isPoint)
                                {
                                    AppendPointLine(ref pointLines, pointId, coordX, coordY, coordZ, pointText1, pointText2, direction, pointValue1, pointValue2, pointValue3, pointValue4);
                                }
                            }
                        }

                        // The GNSS block is always written before the point block. Write is used
                        // rather than WriteLine because each buffered line already ends with a
                        // newline from AppendLine.
                        if (gnssLines.Length > 0)
                        {
                            writer.Write(gnssLines.ToString());
                        }
                        if (pointLines.Length > 0)
                        {
                            writer.Write(pointLines.ToString());
                        }

                        // Closing happens before success is set, so an exception while flushing
                        // still leaves the result false.
                        if (writer != null)
                        {
                            writer.Close();
                            writer.Dispose();
                        }

                        success = true;

                    }

                    catch (Exception ex)
                    {
                        // The user sees only the exception message and the method returns false.
                        // Lines already flushed may remain in the file as partial output.
                        if (writer != null) writer.Dispose();
                        DialogResult result;
                        result = MessageBox.Show(ex.Message);
                    }

                    finally
                    {
                        // Runs on every path out of the try, including after the message box is
                        // dismissed.
                        Cursor.Current = previousCursor;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// The header is one embedded string written as the first line; it does not depend on any
        /// record.
        /// </summary>
        private string BuildHeader()
        {
            StringBuilder builder;
            StringBuilder appended;
            builder = new StringBuilder();
            appended = builder.Append(EmbeddedStrings.GetString(11574));
            return builder.ToString();
        }

        /// <summary>
        /// Builds prefix, group, value, code, each followed by the shared separator, so the line
        /// ends with a trailing separator.
        /// </summary>
        private string BuildGroupLine(string group, double value, string code)
        {
            StringBuilder builder;
            StringBuilder appended;
            builder = new StringBuilder();
            // The value uses the same format string that height and quality use in the measurement
            // lines.
            appended = builder.Append(EmbeddedStrings.GetString(11601) + group + EmbeddedStrings.GetString(11606) + value.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + code + EmbeddedStrings.GetString(11606));
            return builder.ToString();
        }

        /// <summary>
        /// The GNSS overload joins code to the X coordinate with string 11614 rather than the usual
        /// separator. The field order after that is X, Y, Z, height, two quality values, six stats,
        /// day, month, year, hour, minute, second, flag.
        /// </summary>
        private string BuildMeasurementLine(string pointId, string code, double x, double y, double z, double height, double quality1, double quality2, double stat1, double stat2, double stat3, double stat4, double stat5, double stat6, int day, int month, int year, int hour, int minute, int second, int flag)
        {
            StringBuilder builder;
            StringBuilder appended;
            builder = new StringBuilder();
            // Coordinates share one format string, height and quality share another, and the six
            // stats share a third. Date parts and flag use the default integer ToString.
            appended = builder.Append(EmbeddedStrings.GetString(11609) + pointId + EmbeddedStrings.GetString(11606) + code + EmbeddedStrings.GetString(11614) + x.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + y.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + z.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + height.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + quality1.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + quality2.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + stat1.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat2.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat3.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat4.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat5.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat6.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + day.ToString() + EmbeddedStrings.GetString(11606) + month.ToString() + EmbeddedStrings.GetString(11606) + year.ToString() + EmbeddedStrings.GetString(11606) + hour.ToString() + EmbeddedStrings.GetString(11606) + minute.ToString() + EmbeddedStrings.GetString(11606) + second.ToString() + EmbeddedStrings.GetString(11606) + flag.ToString() + EmbeddedStrings.GetString(11606));
            return builder.ToString();
        }

        /// <summary>
        /// Same layout as the GNSS overload, but four readings are placed between code and X, and
        /// every separator is the usual one.
        /// </summary>
        private string BuildMeasurementLine(string pointId, string code, double reading1, double reading2, double reading3, double reading4, double x, double y, double z, double height, double quality1, double quality2, double stat1, double stat2, double stat3, double stat4, double stat5, double stat6, int day, int month, int year, int hour, int minute, int second, int flag)
        {
            StringBuilder builder;
            StringBuilder appended;
            builder = new StringBuilder();
            // Reading1 and reading2 use the coordinate format string, while reading3 and reading4
            // use the height format string.
            appended = builder.Append(EmbeddedStrings.GetString(11609) + pointId + EmbeddedStrings.GetString(11606) + code + EmbeddedStrings.GetString(11606) + reading1.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + reading2.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + reading3.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + reading4.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + x.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + y.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + z.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + height.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + quality1.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + quality2.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + stat1.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat2.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat3.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat4.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat5.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + stat6.ToString(EmbeddedStrings.GetString(2330)) + EmbeddedStrings.GetString(11606) + day.ToString() + EmbeddedStrings.GetString(11606) + month.ToString() + EmbeddedStrings.GetString(11606) + year.ToString() + EmbeddedStrings.GetString(11606) + hour.ToString() + EmbeddedStrings.GetString(11606) + minute.ToString() + EmbeddedStrings.GetString(11606) + second.ToString() + EmbeddedStrings.GetString(11606) + flag.ToString() + EmbeddedStrings.GetString(11606));
            return builder.ToString();
        }

        /// <summary>
        /// Appends one GNSS summary line and its newline to the shared buffer. Fields: info, GNSS
        /// X/Y/Z, value, point id, then record X/Y/Z, each followed by the separator.
        /// </summary>
        private void AppendGnssLine(ref StringBuilder lines, string info, double gnssX, double gnssY, double gnssZ, double value, string pointId, double x, double y, double z)
        {
            StringBuilder appended;
            appended = lines.AppendLine(EmbeddedStrings.GetString(11633) + info + EmbeddedStrings.GetString(11606) + gnssX.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + gnssY.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + gnssZ.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + value.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + pointId + EmbeddedStrings.GetString(11606) + x.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + y.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + z.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606));
        }

        /// <summary>
        /// Appends one point summary line: id, X/Y/Z, both texts, direction text, then four values
        /// in the height format string, each followed by the separator.
        /// </summary>
        private void AppendPointLine(ref StringBuilder lines, string pointId, double x, double y, double z, string text1, string text2, int direction, double value1, double value2, double value3, double value4)
        {
            string directionText;
            // Only a negative direction selects the first text. Zero and every positive value
            // select the second, so for example -1 and 0 produce different texts.
            if (direction < 0)
            {
                directionText = EmbeddedStrings.GetString(3012);
            }
            else
            {
                directionText = EmbeddedStrings.GetString(3958);
            }

            StringBuilder appended;
            appended = lines.AppendLine(EmbeddedStrings.GetString(11638) + pointId + EmbeddedStrings.GetString(11606) + x.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + y.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + z.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(11606) + text1 + EmbeddedStrings.GetString(11606) + text2 + EmbeddedStrings.GetString(11606) + directionText + EmbeddedStrings.GetString(11606) + value1.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + value2.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + value3.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606) + value4.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(11606));
        }
    }

}
