using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Reporting
{
    /// <summary>
    /// Writes the current data to a text report file.
    /// </summary>
    public sealed class ReportTextExporter
    {
        /// <summary>
        /// Record type of a detail record.
        /// </summary>
        private const int DetailRecordType = 302;

        /// <summary>
        /// Record type of a node record.
        /// </summary>
        private const int NodeRecordType = 306;

        /// <summary>
        /// Record type of a track record.
        /// </summary>
        private const int TrackRecordType = 305;

        /// <summary>
        /// Record type of a boundary record that lists its member records.
        /// </summary>
        private const int BoundaryRecordType = 312;

        /// <summary>
        /// Record flag that marks a record as excluded from the standard output.
        /// </summary>
        private const int ExcludedFlag = 0x40;
        /// <summary>
        /// Filename to save to.
        /// </summary>
        private string fileName = "";

        //Delegates.
        private PointCountGetter pointCountGetter = null;
        private PointDetailedCallback pointDetailedCallback = null;
        private DatumCountGetter datumCountGetter = null;
        private PointRecordCallback pointRecordCallback = null;
        private MeasurementCountGetter measurementCountGetter = null;
        private MeasurementStateGetter measurementStateGetter = null;
        private MeasurementDetailsGetter measurementDetailsGetter = null;
        private GnssMeasurementCallback itemDetailReader = null;
        private FileNameResolver fileNameResolver = null;
        private MeasurementNoteGetter measurementNoteGetter = null;
        private IdValueProvider idValueProvider = null;
        private MeasurementRecordCallback measurementRecordCallback = null;

        /// <summary>
        /// Delegate that is used to look up the line information of a name as we do our work in saving.
        /// </summary>
        private PointLineInfoGetter pointLineInfoGetter = null;

        /// <summary>
        /// Constructor, is used to create an instance of this class.
        /// </summary>
        /// <param name="fileName">Filename to save the report as.</param>
        public ReportTextExporter(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Save the current data into the report file.
        /// </summary>
        /// <param name="sourceName">Name of file that data is from.</param>
        /// <param name="date">Date that this file is being saved.</param>
        /// <returns>True if successfull, false if there is a problem.</returns>
        public bool Export(string sourceName, DateTime date, bool includeHistory, AngleUnit unit, PointCountGetter pointCounts, PointDetailedCallback pointDetails, DatumCountGetter datumCounts, PointRecordCallback pointRecords, MeasurementCountGetter measurementCounts, MeasurementStateGetter measurementStates, MeasurementDetailsGetter measurementDetails, GnssMeasurementCallback itemDetails, FileNameResolver fileNames, MeasurementNoteGetter measurementNotes, IdValueProvider idValues, MeasurementRecordCallback measurementRecords, PointLineInfoGetter pointLineInfo)
        {
            //Make delegates available to the class as a whole.
            pointCountGetter = pointCounts;
            // The delegates are stored in fields so WriteReport can use them without passing them
            // along. Each call to Export replaces the ones from the previous call.
            pointDetailedCallback = pointDetails;
            datumCountGetter = datumCounts;
            pointRecordCallback = pointRecords;
            measurementCountGetter = measurementCounts;
            measurementStateGetter = measurementStates;
            measurementDetailsGetter = measurementDetails;
            itemDetailReader = itemDetails;
            fileNameResolver = fileNames;
            measurementNoteGetter = measurementNotes;
            idValueProvider = idValues;
            measurementRecordCallback = measurementRecords;
            pointLineInfoGetter = pointLineInfo;

            //Set the cursor.
            Cursor oldCursor = Cursor.Current;
            // The previous cursor is saved so the finally block can restore it after both success
            // and failure.
            Cursor.Current = Cursors.WaitCursor;

            //Return variable.
            bool success = true;

            //Create the output file.
            StreamWriter writer = null;
            // Export catches any exception thrown while writing, shows its message in a box, and
            // reports false instead of letting the exception propagate.
            try
            {
                writer = new StreamWriter(fileName);
                //This is the actual saving of the file.
                success = WriteReport(writer, sourceName, date, includeHistory, unit);
            }
            catch (Exception ex)
            {
                DialogResult answer = MessageBox.Show(ex.Message);
                success = false;
            }
            finally
            {
                Cursor.Current = oldCursor;
                // Closing in the finally flushes and releases the file on both paths. After a
                // failure, whatever had been written so far stays in the file.
                if (writer != null)
                    writer.Close();
            }

            return success;

        }//End of Export();

        /// <summary>
        /// Internal method that will actually do the work of saving the report file.
        /// </summary>
        /// <param name="writer">Local instance of the output file.</param>
        /// <param name="sourceName">File that data is from.</param>
        /// <param name="date">Date that this file is being saved.</param>
        /// <returns>True if successful, false if not.</returns>
        private bool WriteReport(StreamWriter writer, string sourceName, DateTime date, bool includeHistory, AngleUnit unit)
        {
            int count, recordCount, recordType, recordFlags, member, boundaryId, detailInt1, detailInt2, nameIndex, extraId;
            double pointX, pointY, pointZ, aux1, aux2, aux3, aux4, aux5, aux6;
            double angleA, angleB, valueA, valueB, measure, measureExtra, level, lastLevel;
            double detail1, detail2, detail3, detail4, detail5, detail6, detail7, detail8, detail9, detail10;
            double detail11, detail12, detail13, detail14, detail15, detail16, detail17, detail18, detail19, detail20;
            double moveX, moveY, moveZ;
            short pointFlags, trackKind;
            string code, name, description, label, title, altTitle, key, detailName, linkedFile, flagText, trackName, trackText, boundaryText;
            DateTime timestamp;
            uint itemId, parentId;
            Point3D boundaryPoint, memberPoint;
            string group, currentGroup;
            bool nameFlag1, appendMarker, nameFlag2, nameFlag3;

            //Boolean to tell us if a record has been closed or not.
            bool closed;

            //Boolean to tell us if a record is hidden.
            bool hidden = false;

            //Lists.
            List<uint> memberIds;

            //Return variable.
            bool result = false;

            //Make sure we have our delegates setup.
            if (pointCountGetter != null)
            {
                // If any of these delegates is null, nothing is written and WriteReport returns
                // false. The file has already been created by then, so it is left empty.
                if (pointDetailedCallback != null && datumCountGetter != null && pointRecordCallback != null && measurementCountGetter != null && measurementStateGetter != null && measurementDetailsGetter != null && itemDetailReader != null && measurementNoteGetter != null && idValueProvider != null)
                {
                    //Begin the file save.
                    writer.WriteLine(EmbeddedStrings.GetString(1690) + sourceName);
                    writer.WriteLine(EmbeddedStrings.GetString(1767) + date.ToString(EmbeddedStrings.GetString(1792)));
                    writer.WriteLine(EmbeddedStrings.GetString(1829) + Path.GetFileNameWithoutExtension(fileName));
                    string formatLabel = GetFormatLabel(unit);
                    writer.WriteLine(EmbeddedStrings.GetString(1864) + formatLabel + EmbeddedStrings.GetString(1871));

                    //Represent our information.
                    datumCountGetter(out count);
                    // Datum records are visited from the last index down to zero, so the report
                    // lists them in reverse index order.
                    for (int pointIndex = count - 1; pointIndex >= 0; pointIndex--)
                    {
                        pointRecordCallback(pointIndex, out itemId, out pointFlags, out code, out name, out description, out pointX, out pointY, out pointZ, out aux1, out aux2, out aux3, out aux4, out aux5, out aux6, out timestamp, out hidden, out closed);
                        if (!hidden)
                        {
                            //Write out the point.
                            writer.WriteLine(EmbeddedStrings.GetString(1900) + code + EmbeddedStrings.GetString(1909) + pointX.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointY.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointZ.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + name);
                        }
                    }//End of for.

                    //Write out history trails.
                    if (includeHistory)
                    {
                        //Represent values.
                        currentGroup = "";
                        // The group starts empty and the level starts at -1, so the first group
                        // and level headers are always written, unless the first group is empty or
                        // the first level is exactly -1. Both values carry over across records and
                        // boundaries, so a header is written only when the value changes.
                        lastLevel = -1;

                        measurementCountGetter(out recordCount);
                        // History records are also walked backwards, from the last record to the
                        // first.
                        for (int index = recordCount - 1; index >= 0; index--)
                        {
                            measurementStateGetter(index, out recordType, out recordFlags);
                            if (recordType == BoundaryRecordType)
                            {
                                //This is a boundary record with its members.
                                measurementRecordCallback(index, out boundaryId, out parentId, out key, out boundaryText, out boundaryPoint, out measure, out timestamp, out memberIds, out closed);
                                // A closed boundary is skipped entirely, together with all of its
                                // members.
                                if (!closed)
                                {
                                    // The height is read through Z.Value. If it is not set this throws,
                                    // and the exception ends the report through the catch in
                                    // Export.
                                    writer.Write(EmbeddedStrings.GetString(1914) + key + EmbeddedStrings.GetString(1909) + boundaryPoint.X.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + boundaryPoint.Y.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + boundaryPoint.Z.Value.ToString(EmbeddedStrings.GetString(4)) + LineBreaks.NewLine);

                                    string boundaryKey = key;
                                    double boundaryMeasure = measure;

                                    // A null member list still writes the boundary line and the
                                    // summary line, just with no member lines.
                                    if (memberIds != null)
                                    {
                                        //Write out locations.
                                        for (int memberIndex = 0; memberIndex < memberIds.Count; memberIndex++)
                                        {
                                            member = idValueProvider(memberIds[memberIndex]);
                                            // This read overwrites key, measure, closed and
                                            // boundaryPoint with the member's values. The summary
                                            // line below therefore uses the boundary's own key and
                                            // measure saved before this loop.
                                            measurementDetailsGetter(member, true, out itemId, out parentId, out label, out title, out key, out description, out angleA, out angleB, out valueA, out valueB, out measure, out measureExtra, out closed, out hidden, out timestamp, out boundaryPoint, out memberPoint, out group, out level, out moveX, out moveY, out moveZ, out extraId);

                                            writer.Write(EmbeddedStrings.GetString(1914) + label + EmbeddedStrings.GetString(1909) + memberPoint.X.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1921) + memberPoint.Y.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + memberPoint.Z.Value.ToString(EmbeddedStrings.GetString(4)) + LineBreaks.NewLine);
                                        }//End of for.
                                    }

                                    // The boundary's own key and measure were saved before the
                                    // member loop above.
                                    writer.Write(EmbeddedStrings.GetString(1928) + boundaryKey + EmbeddedStrings.GetString(1935) + boundaryMeasure.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + LineBreaks.NewLine);
                                    if (memberIds != null)
                                    {
                                        //Write out locations.
                                        for (int memberIndex = 0; memberIndex < memberIds.Count; memberIndex++)
                                        {
                                            member = idValueProvider(memberIds[memberIndex]);
                                            // recordType and recordFlags now describe the member
                                            // rather than the boundary. The branch chain for this
                                            // record has already been chosen, and the next
                                            // iteration re-reads the state, so this does not
                                            // change which branch runs.
                                            measurementStateGetter(member, out recordType, out recordFlags);

                                            measurementDetailsGetter(member, true, out itemId, out parentId, out label, out title, out key, out description, out angleA, out angleB, out valueA, out valueB, out measure, out measureExtra, out closed, out hidden, out timestamp, out boundaryPoint, out memberPoint, out group, out level, out moveX, out moveY, out moveZ, out extraId);

                                            //When we switch groups.
                                            if (group != currentGroup)
                                            {
                                                writer.Write(EmbeddedStrings.GetString(1948) + group + LineBreaks.NewLine);
                                                currentGroup = group;
                                            }

                                            if (level != lastLevel)
                                            {
                                                writer.Write(EmbeddedStrings.GetString(1955) + level.ToString(EmbeddedStrings.GetString(1972)) + LineBreaks.NewLine);
                                                lastLevel = level;
                                            }

                                            //Mark excluded records.
                                            flagText = (recordFlags & ExcludedFlag) == ExcludedFlag ? EmbeddedStrings.GetString(1977) : "";
                                            // The marker is appended only when the flag is set and
                                            // the title does not already contain it, so a title
                                            // that carries the marker never gets it twice.
                                            if (title.IndexOf(EmbeddedStrings.GetString(1977)) >= 0)
                                                flagText = "";

                                            writer.WriteLine(EmbeddedStrings.GetString(1984) + label + EmbeddedStrings.GetString(1) + FormatAngle(angleA, unit) + EmbeddedStrings.GetString(1909) + FormatAngle(angleB, unit) + EmbeddedStrings.GetString(1909) + valueA.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + valueB.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + title + flagText);
                                        }//End of for.
                                    }

                                }//End of if record not closed.
                            }//End of if boundary record.
                            else if (recordType == NodeRecordType)
                            {
                                //Node record.
                                measurementDetailsGetter(index, false, out itemId, out parentId, out label, out title, out key, out description, out angleA, out angleB, out valueA, out valueB, out measure, out measureExtra, out closed, out hidden, out timestamp, out boundaryPoint, out memberPoint, out group, out level, out moveX, out moveY, out moveZ, out extraId);

                                // Any nonzero axis counts as movement. Values are compared
                                // exactly, so a tiny rounding residue also counts.
                                bool hasMovement = moveX != 0d || moveY != 0d || moveZ != 0d;
                                bool singleAxis = false;
                                if (hasMovement)
                                {
                                    // Single-axis means only X is nonzero, or only Z is nonzero. Y
                                    // alone, or any two axes together, count as multi-axis. For
                                    // example, (0.5, 0, 0) is single-axis, while (0, 0.2, 0) is
                                    // multi-axis even though Y never appears in the movement text.
                                    if (moveX != 0.00 && moveY == 0.00 && moveZ == 0.00)
                                        singleAxis = true;
                                    else if (moveX == 0.00 && moveY == 0.00 && moveZ != 0.00)
                                        singleAxis = true;
                                }

                                // Excluded or hidden nodes produce no output at all, not even a
                                // group header.
                                bool excluded = (recordFlags & ExcludedFlag) == ExcludedFlag;
                                if (!hidden && !excluded)
                                {
                                    //Write out the group when it changes.
                                    if (group != currentGroup)
                                    {
                                        writer.Write(EmbeddedStrings.GetString(1948) + group + LineBreaks.NewLine);
                                        currentGroup = group;
                                    }

                                    if (description == title)
                                        description = "";

                                    //Format name.
                                    pointLineInfoGetter(title, itemId, out nameIndex, out nameFlag1, out appendMarker, out nameFlag2, out nameFlag3);
                                    // A positive name index takes precedence over the marker, and
                                    // the two are never both appended.
                                    if (nameIndex > 0)
                                        title += nameIndex.ToString();
                                    else if (appendMarker)
                                        title += EmbeddedStrings.GetString(1623);

                                    //Factor in movement if it exists.
                                    string movementText = "";
                                    if (hasMovement)
                                    {
                                        // Z is checked before X, so the movement text always lists
                                        // the Z part first. A zero axis adds nothing.
                                        if (moveZ > 0)
                                            movementText += EmbeddedStrings.GetString(1991) + (Math.Abs(moveZ)).ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1);
                                        if (moveZ < 0)
                                            movementText += EmbeddedStrings.GetString(1998) + (Math.Abs(moveZ)).ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1);
                                        if (moveX < 0)
                                            movementText += EmbeddedStrings.GetString(2005) + (Math.Abs(moveX)).ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1);
                                        if (moveX > 0)
                                            movementText += EmbeddedStrings.GetString(2012) + (Math.Abs(moveX)).ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1);
                                    }

                                    // Multi-axis movement gets an extra header line plus a line
                                    // with the first read's values and the movement text. The text
                                    // is then cleared so the line below does not repeat it.
                                    if (hasMovement && !singleAxis)
                                    {
                                        writer.Write(EmbeddedStrings.GetString(2019) + LineBreaks.NewLine);
                                        writer.Write(EmbeddedStrings.GetString(2058) + label + EmbeddedStrings.GetString(1909) + FormatAngle(angleA, unit) + EmbeddedStrings.GetString(1909) + FormatAngle(angleB, unit) + EmbeddedStrings.GetString(1909) + valueA.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + valueB.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + movementText + title + LineBreaks.NewLine);
                                        movementText = "";
                                    }

                                    // For multi-axis or no movement, the record is re-read with
                                    // true. This replaces label, angles and values, while the
                                    // title from the first read is kept because the second read
                                    // goes into altTitle. A single-axis node keeps its first-read
                                    // values and its movement text on the single line below.
                                    if (!singleAxis)
                                        measurementDetailsGetter(index, true, out itemId, out parentId, out label, out altTitle, out key, out description, out angleA, out angleB, out valueA, out valueB, out measure, out measureExtra, out closed, out hidden, out timestamp, out boundaryPoint, out memberPoint, out group, out level, out moveX, out moveY, out moveZ, out extraId);

                                    writer.WriteLine(EmbeddedStrings.GetString(1984) + label + EmbeddedStrings.GetString(1909) + FormatAngle(angleA, unit) + EmbeddedStrings.GetString(1909) + FormatAngle(angleB, unit) + EmbeddedStrings.GetString(1909) + valueA.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + valueB.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + movementText + title);
                                    // The linked file line is written only when the resolver
                                    // reports a file, and only its file name is shown.
                                    if (fileNameResolver(itemId, out linkedFile))
                                        writer.WriteLine(EmbeddedStrings.GetString(2071) + Path.GetFileName(linkedFile));
                                }//End of if record was fine to write out in standard format.
                            }//End of if node record.
                            else if (recordType == DetailRecordType)
                            {
                                //Detail record.
                                itemDetailReader.Invoke(index, true, out itemId, out code, out detailName, out name, out description, out key, out detail1, out detail2, out detail3, out pointX, out pointY, out pointZ, out aux1, out aux2, out aux3, out aux4, out aux5, out aux6, out detail4, out detail5, out detail6, out detail7, out detail8, out detail9, out measure, out detail10, out detail11, out detail12, out detail13, out detail14, out detail15, out detail16, out detail17, out detail18, out detail19, out detail20, out detailInt1, out detailInt2, out closed, out hidden, out timestamp);
                                // A description equal to the name is blanked, though it is not
                                // written in this line.
                                if (description == name)
                                    description = "";

                                // The name gets the same index-or-marker suffix rule as nodes and
                                // footer points.
                                pointLineInfoGetter(name, itemId, out nameIndex, out nameFlag1, out appendMarker, out nameFlag2, out nameFlag3);
                                if (nameIndex > 0)
                                    name += nameIndex.ToString();
                                else if (appendMarker)
                                    name += EmbeddedStrings.GetString(1623);

                                writer.WriteLine(EmbeddedStrings.GetString(2092) + code + EmbeddedStrings.GetString(1909) + pointX.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointY.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointZ.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + name);
                                if (fileNameResolver(itemId, out linkedFile))
                                    writer.WriteLine(EmbeddedStrings.GetString(2071) + Path.GetFileName(linkedFile));
                            }//End of if detail record.
                            else if (recordType == TrackRecordType)
                            {
                                //Find track information.
                                measurementNoteGetter(index, out trackName, out trackText, out timestamp, out trackKind);
                                // Track kind 5 is written as a single prefixed line, and kind 4 is
                                // preceded by a blank line. Every other kind is written with the
                                // group prefix. In every case the same separator replacement is
                                // applied to the text.
                                if (trackKind == 5)
                                    writer.WriteLine(EmbeddedStrings.GetString(2101) + trackText.Replace(EmbeddedStrings.GetString(2108), EmbeddedStrings.GetString(1909)));
                                else
                                {
                                    if (trackKind == 4)
                                        writer.Write(LineBreaks.NewLine);

                                    writer.WriteLine(EmbeddedStrings.GetString(1948) + trackText.Replace(EmbeddedStrings.GetString(2108), EmbeddedStrings.GetString(1909)));
                                }

                            }//End of if tracks.
                        }//End of for.
                    }//End of if we should write history.

                    //Write the footer.
                    pointCountGetter(out count);
                    // The footer walks the points from the last index down to zero, like the
                    // header.
                    for (int pointIndex = count - 1; pointIndex >= 0; pointIndex--)
                    {
                        pointDetailedCallback(pointIndex, out itemId, out pointFlags, out code, out name, out description, out pointX, out pointY, out pointZ, out aux1, out aux2, out aux3, out aux4, out aux5, out aux6, out timestamp, out hidden, out closed);
                        // Hidden points never appear in the footer.
                        if (!hidden)
                        {
                            //Only points without these flags, or all points when no history is written.
                            if (((pointFlags & 0x01) != 0x01 && (pointFlags & 0x10) != 0x10 && (pointFlags & 0x20) != 0x20) || !includeHistory)
                            {
                                // This point is reached either when none of the bits 0x01, 0x10
                                // and 0x20 is set in the point flags, or when history is off, in
                                // which case every visible point is written.
                                pointLineInfoGetter(name, itemId, out nameIndex, out nameFlag1, out appendMarker, out nameFlag2, out nameFlag3);
                                if (description == name)
                                    description = "";

                                if (nameIndex > 0)
                                    name += nameIndex.ToString();
                                else if (appendMarker)
                                    name += EmbeddedStrings.GetString(1623);

                                writer.WriteLine(EmbeddedStrings.GetString(2092) + code + EmbeddedStrings.GetString(1909) + pointX.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointY.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + pointZ.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1909) + name);
                                if (fileNameResolver(itemId, out linkedFile))
                                    writer.WriteLine(EmbeddedStrings.GetString(2071) + Path.GetFileName(linkedFile));
                            }
                        }
                    }//End of for for last of points.

                    //Conclude the file.
                    writer.Write(EmbeddedStrings.GetString(2113) + LineBreaks.NewLine);
                    // True is set only after the closing text, so an exception partway through
                    // leaves it false.
                    result = true;
                }//End of if we have our delegates.
            }//End of if we have our main delegate.

            // This returns false without writing anything when pointCountGetter or any required
            // delegate is null.
            return result;

        }//End of WriteReport();

        /// <summary>
        /// Format an angle in the requested unit.
        /// </summary>
        /// <param name="value">Item to convert.</param>
        /// <param name="unit">Unit to format the value in.</param>
        /// <returns>Value converted.</returns>
        private string FormatAngle(double value, AngleUnit unit)
        {
            string result = "";

            // The angle is normalized before splitting or converting, so both formats start from
            // the same normalized value.
            value = AngleFormatter.Normalize(value);
            if (unit == AngleUnit.DegreesMinutesSeconds)
            {
                double degrees, minutes, seconds;

                AngleFormatter.SplitAngle(value, 0, out degrees, out minutes, out seconds);
                // Each part is zero-padded, so degrees 5 and minutes 7 become "005" and "07".
                // Padding only adds digits and never truncates, so a longer value stays as it is.
                result = degrees.ToString().PadLeft(3, '0') + EmbeddedStrings.GetString(1623) + minutes.ToString().PadLeft(2, '0') + EmbeddedStrings.GetString(1623) + seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                //Convert to the requested unit.
                value = AngleFormatter.ToUnit(value, unit);

                // For every unit other than degrees-minutes-seconds, the value is converted and
                // then printed with a fixed format string.
                result = value.ToString(EmbeddedStrings.GetString(18));
            }

            return result;

        }//End of FormatAngle();

        /// <summary>
        /// Get the label of the coordinate format for the report header.
        /// </summary>
        /// <param name="unit">Format that we are representing.</param>
        /// <returns>Format label.</returns>
        private string GetFormatLabel(AngleUnit unit)
        {
            string result = "";
            if (unit == AngleUnit.DegreesMinutes)
                result = EmbeddedStrings.GetString(2116);
            else if (unit == AngleUnit.DegreesMinutesSeconds)
                result = EmbeddedStrings.GetString(2129);
            else if (unit == AngleUnit.Decimal)
                result = EmbeddedStrings.GetString(2136);
            else if (unit == AngleUnit.DecimalDegrees)
                result = EmbeddedStrings.GetString(2155);
            else if (unit == AngleUnit.Unknown)
                result = EmbeddedStrings.GetString(2166);
            // A unit that matches none of the cases yields an empty label in the header.
            return result;
        }
    }//End of class.
}//End of namespace.
