/*
 * Writes a fixed-width text export from data pulled through five caller-supplied delegates: first
 * one line per event point, then group header and measurement lines. ExportReport opens the file,
 * walks the points and measurements from the highest index down to zero, and passes each kept
 * record to a line writer. The measurement writers share a running line counter passed by ref, so
 * the call order sets each line's number. Every numeric field is scaled and zero-padded to 16
 * characters, mostly through FormatMilli. Failures are caught in ExportReport, shown in a message
 * box, and reported as a false return.
 */
using System;
using System.IO;
using System.Text;

namespace Reporting
{
    public sealed class ReportExporter4
    {
        private string extraInfo;
        private string outputPath;

        /// <summary>
        /// The path in a is used by ExportReport for the output file; b is kept in extraInfo.
        /// </summary>
        public ReportExporter4(string a, string b)
        {
            this.outputPath = a;
            this.extraInfo = b;
        }
		
		/// <summary>
		/// Returns true only when both passes finished and the writer was closed; returns false at
		/// once, without touching the cursor or the file, if any delegate is null.
		/// </summary>
		public bool ExportReport(MeasurementCountGetter measurementCountGetter, MeasurementStateGetter measurementStateGetter, MeasurementDetailsGetter measurementDetailsGetter, PointCountGetter pointCountGetter, PointDetailedCallback pointDetailedCallback)
        {
            bool flag = false;
            if (measurementCountGetter != null && 
                measurementStateGetter != null && 
                measurementDetailsGetter != null &&
                pointCountGetter != null && 
                pointDetailedCallback != null)
            {
                #region Step0 initialize stuff
                // The current cursor is saved so the finally block can restore it even when
                // writing throws.
                System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                #endregion

                StreamWriter w = null;

                try
                {
                    // The append argument is false, so an existing file is overwritten;
                    // Encoding.Unicode makes the output UTF-16.
                    w = new StreamWriter(this.outputPath, false, Encoding.Unicode);
                    short eventCode;
                    bool isNull;
                    bool isDetail;

                    #region Step3 write the event list for the log

                    int iCount;
                    uint eventIndex;
                    string sName;
                    string sId;
                    string sEVENT_MESSAGE;
                    double eventValue1;
                    double eventValue2;
                    double eventValue3;
                    double eventValue4;
                    double eventValue5;
                    double eventValue6;
                    double eventValue7;
                    double eventValue8;
                    double eventValue9;
                    DateTime dateTime;
                    pointCountGetter.Invoke(out iCount);
                    // Indices run from iCount - 1 down to 0, so lines come out in reverse index
                    // order; a count of zero or less writes no event lines.
                    for (int k = iCount - 1; k >= 0; --k)
                    {
                        pointDetailedCallback.Invoke(k, out eventIndex, out eventCode, out sName, out sId, out sEVENT_MESSAGE, out eventValue1, out eventValue2, out eventValue3, out eventValue4, out eventValue5, out eventValue6, out eventValue7, out eventValue8, out eventValue9, out dateTime, out isNull, out isDetail);
                        // Points flagged as null or detail are skipped; of the values returned,
                        // only name, id and the first three numbers reach the file.
                        if (!isNull && !isDetail)
                        {
                            this.WriteEventLine(w, sName, sId, eventValue1, eventValue2, eventValue3);
                        }
                    }

                    #endregion

                    double measureValue1;
                    double measureValue2;
                    double measureValue3;
                    double threshold1;
                    double threshold2;
                    double threshold3;
                    double TIME;
                    double MU;
                    double MU0;
                    double mu;
                    Point3D firstPoint;
                    Point3D secondPoint;
                    string sGroup;
                    string sUnit;
                    string sComment;
                    // lineCount numbers only the measurement pass; sTemp holds the group of the
                    // last exported measurement and starts empty.
                    int lineCount = 0;
                    string sTemp = "";
                    int iPointCnt;
                    measurementCountGetter.Invoke(out iCount);
                    for (int k = iCount - 1; k >= 0; --k)
                    {
                        int state;
                        int subState;
                        measurementStateGetter.Invoke(k, out state, out subState);
                        // Only measurements whose state equals 306 are read in detail and
                        // exported.
                        if (state == 306)
                        {
                            uint iMeaPointCount;
                            uint iDesPointCount;
                            measurementDetailsGetter.Invoke(k, true, out iMeaPointCount, out iDesPointCount, out sName, out sId, out sGroup, out sUnit, out measureValue1, out measureValue2, out measureValue3, out threshold1, out threshold2, out threshold3, out isNull, out isDetail, out dateTime, out firstPoint, out secondPoint, out sComment, out TIME, out MU, out MU0, out mu, out iPointCnt);
                            if (!isNull && !isDetail)
                            {
                                // A header is written whenever the group differs from the previous
                                // exported one, so only consecutive runs share a header. For
                                // groups A, A, B, A the headers are A, B, A; an empty first group
                                // writes no header, since it equals the initial sTemp.
                                if (sGroup != sTemp)
                                {
                                    // The header takes its coordinates from firstPoint, while plot
                                    // lines use secondPoint; Z is read through .Value.
                                    this.WriteHighLine(ref lineCount, w, sGroup, threshold1, threshold2, firstPoint.X, firstPoint.Y, firstPoint.Z.Value); //high
                                    sTemp = sGroup;
                                }
                                // With one group of two measurements the lines are numbered 0001
                                // for the header, 0002 and 0003 for the first plot, 0004 and 0005
                                // for the second.
                                this.WritePlotLine(ref lineCount, w, sName, sId, measureValue1, measureValue2, measureValue3, threshold1, threshold2, secondPoint.X, secondPoint.Y, secondPoint.Z.Value); //plot line
                            }
                        }
                    }

                    #region Step6 exit

                    // Setting w to null after closing keeps the finally block from disposing it
                    // again.
                    if (w != null)
                    {
                        w.Close();
                        w.Dispose();
                        w = (StreamWriter)null;
                    }

                    flag = true;

                    #endregion

                }
                catch (Exception ex)
                {
                    // Any exception, such as an I/O error or a null string reaching PadLeft, ends
                    // the export here with flag still false; lines already written stay in the
                    // file.
                    System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (w != null) w.Dispose();
                    // Restores the saved cursor on both success and failure.
                    System.Windows.Forms.Cursor.Current = cursor;
                }
            }

            return flag;
        }

        /// <summary>
        /// Writes one header line: number, group name, the three coordinates f, g, h, then the two
        /// thresholds d and e, each behind its own embedded prefix.
        /// </summary>
        private void WriteHighLine(ref int a, StreamWriter b, string c, double d, double e, double f, double g, double h)
        {
            #region High

            // The counter is raised before use, so a first call with a at 0 writes 0001; above
            // 9999, PadLeft does not truncate and the number grows to five digits.
            a++;

            StringBuilder stringBuilder = new StringBuilder();

            StringBuilder append1 = stringBuilder.Append(EmbeddedStrings.GetString(12843));
            StringBuilder append2 = stringBuilder.Append(a.ToString().PadLeft(4, '0'));
            StringBuilder append3 = stringBuilder.Append(EmbeddedStrings.GetString(12850));
            // PadLeft only pads; a group name longer than 16 characters is written in full, which
            // shifts the later columns.
            StringBuilder append4 = stringBuilder.Append(c.PadLeft(16, '0'));
            StringBuilder append5 = stringBuilder.Append(EmbeddedStrings.GetString(12853));
            StringBuilder append6 = stringBuilder.Append(this.FormatMilli(f));
            StringBuilder append7 = stringBuilder.Append(EmbeddedStrings.GetString(12868));
            StringBuilder append8 = stringBuilder.Append(this.FormatMilli(g));
            StringBuilder append9 = stringBuilder.Append(EmbeddedStrings.GetString(12883));
            StringBuilder append10 = stringBuilder.Append(this.FormatMilli(h));
            StringBuilder append11 = stringBuilder.Append(EmbeddedStrings.GetString(12898));
            StringBuilder append12 = stringBuilder.Append(this.FormatMilli(d));
            StringBuilder append13 = stringBuilder.Append(EmbeddedStrings.GetString(12913));
            StringBuilder append14 = stringBuilder.Append(this.FormatMilli(e));

            b.WriteLine(stringBuilder.ToString());

            #endregion
        }

        /// <summary>
        /// Writes two lines and raises the counter by two: a short line with the id d, then a full
        /// line with the name c, the three measured values, the coordinates j, k, l and the
        /// thresholds h and i.
        /// </summary>
        private void WritePlotLine(ref int a, StreamWriter b, string c, string d, double e, double f, double g, double h, double i, double j, double k, double l)
        {
            #region plot line

            a++;

            StringBuilder stringBuilder = new StringBuilder();

            StringBuilder append01 = stringBuilder.Append(EmbeddedStrings.GetString(12928));
            StringBuilder append02 = stringBuilder.Append(a.ToString().PadLeft(4, '0'));
            StringBuilder append03 = stringBuilder.Append(EmbeddedStrings.GetString(12850));
            StringBuilder append04 = stringBuilder.Append(d.PadLeft(16, '0'));
            StringBuilder append05 = stringBuilder.Append(EmbeddedStrings.GetString(12935));

            b.WriteLine(stringBuilder.ToString());

            a++;
            // Setting Length to 0 clears the builder so the second line is built in the same
            // instance.
            stringBuilder.Length = 0;

            StringBuilder append21 = stringBuilder.Append(EmbeddedStrings.GetString(12843));
            StringBuilder append22 = stringBuilder.Append(a.ToString().PadLeft(4, '0'));
            StringBuilder append23 = stringBuilder.Append(EmbeddedStrings.GetString(12850));
            StringBuilder append24 = stringBuilder.Append(c.PadLeft(16, '0'));
            StringBuilder append25 = stringBuilder.Append(EmbeddedStrings.GetString(13081));
            // e and f are scaled by 10000 and g by 1000 and formatted directly, with no sign
            // prefix as FormatMilli would add.
            StringBuilder append26 = stringBuilder.Append(((e * (double)10000.0f)).ToString(EmbeddedStrings.GetString(4783)).PadLeft(16, '0'));
            StringBuilder append27 = stringBuilder.Append(EmbeddedStrings.GetString(13098));
            StringBuilder append28 = stringBuilder.Append(((f * (double)10000.0f)).ToString(EmbeddedStrings.GetString(4783)).PadLeft(16, '0'));
            StringBuilder append29 = stringBuilder.Append(EmbeddedStrings.GetString(13115));
            StringBuilder append30 = stringBuilder.Append((g * (double)1000).ToString(EmbeddedStrings.GetString(4783)).PadLeft(16, '0'));
            StringBuilder append31 = stringBuilder.Append(EmbeddedStrings.GetString(13132));
            StringBuilder append32 = stringBuilder.Append(this.FormatMilli(j));
            StringBuilder append33 = stringBuilder.Append(EmbeddedStrings.GetString(13147));
            StringBuilder append34 = stringBuilder.Append(this.FormatMilli(k));
            StringBuilder append35 = stringBuilder.Append(EmbeddedStrings.GetString(13162));
            StringBuilder append36 = stringBuilder.Append(this.FormatMilli(l));
            // The thresholds reuse the same prefixes as in WriteHighLine, so header and plot lines
            // end with the same two fields.
            StringBuilder append37 = stringBuilder.Append(EmbeddedStrings.GetString(12898));
            StringBuilder append38 = stringBuilder.Append(this.FormatMilli(h));
            StringBuilder append39 = stringBuilder.Append(EmbeddedStrings.GetString(12913));
            StringBuilder append40 = stringBuilder.Append(this.FormatMilli(i));

            b.WriteLine(stringBuilder.ToString());

            #endregion
        }

        /// <summary>
        /// Writes the id c first, then the name b padded to 16 characters, then the three values
        /// with the same prefixes that WritePlotLine uses for coordinates; it takes no line number.
        /// </summary>
        private void WriteEventLine(StreamWriter a, string b, string c, double d, double e, double f)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder append1 = stringBuilder.Append(c);
            StringBuilder append2 = stringBuilder.Append(EmbeddedStrings.GetString(13177));
            StringBuilder append3 = stringBuilder.Append(b.PadLeft(16, '0'));
            StringBuilder append4 = stringBuilder.Append(EmbeddedStrings.GetString(13132));
            StringBuilder append5 = stringBuilder.Append(this.FormatMilli(d));
            StringBuilder append6 = stringBuilder.Append(EmbeddedStrings.GetString(13147));
            StringBuilder append7 = stringBuilder.Append(this.FormatMilli(e));
            StringBuilder append8 = stringBuilder.Append(EmbeddedStrings.GetString(13162));
            StringBuilder append9 = stringBuilder.Append(this.FormatMilli(f));

            a.WriteLine(stringBuilder.ToString());
        }

        /// <summary>
        /// Chooses one of two embedded prefixes by the sign of a, then formats the magnitude times
        /// 1000 and left-pads it with zeros to 16 characters. For -0.0125 the negative prefix is
        /// used and 12.5 is formatted; zero takes the non-negative prefix.
        /// </summary>
        public string FormatMilli(double a)
        {
            return ((a < 0.0 ? EmbeddedStrings.GetString(6103) : EmbeddedStrings.GetString(12850)) + (Math.Abs(a * 1000.0f)).ToString(EmbeddedStrings.GetString(4783)).PadLeft(16, '0'));
        }
    }
}
