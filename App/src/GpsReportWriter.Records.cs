/*
 * Turns position records and groups of them into text lines on the shared writer. Each line is
 * built in a StringBuilder from fixed fragments fetched through Strings.Get, alternating with
 * formatted record values. WriteGroup writes a header line, then looks up each listed entry in
 * host.Project and hands it to WriteRecord, then writes a closing line. WriteRecord writes at most
 * one line per record. Both methods write straight to writer, so it must be open before either is
 * called, and lines appear in call order.
 */
namespace App
{
    internal sealed partial class GpsReportWriter
    {
        /// <summary>
        /// Writes a single record to the output file
        /// </summary>
        /// <param name="record"></param>
        private void WriteRecord(PageRecord record)
        {
            // Deleted records produce no output at all, not even an empty line, so a group can
            // have fewer record lines than it has entries.
            if (!record.IsDeleted)
            {
                System.Text.StringBuilder line = new System.Text.StringBuilder();
                line.Append(Strings.Get(20857));
                line.Append(Strings.Get(21778));
                // Date and time both come from the same Timestamp but are formatted separately by
                // FormatDate and FormatTime, each preceded by its own label fragment.
                line.Append(FormatDate(record.Timestamp));
                line.Append(Strings.Get(21785));
                line.Append(FormatTime(record.Timestamp));
                line.Append(Strings.Get(22182));
                line.Append(record.Number.ToString(Strings.Get(5542)));
                line.Append(Strings.Get(22189));
                line.Append(record.Name);
                line.Append(Strings.Get(22196));
                line.Append(record.Description);
                line.Append(Strings.Get(21841));
                // Remark and Note go through FormatText, while Name and Description are appended
                // unchanged.
                line.Append(FormatText(record.Remark));
                line.Append(Strings.Get(22203));
                line.Append(record.Latitude.ToString(Strings.Get(15835)));
                line.Append(Strings.Get(22210));
                line.Append(record.Longitude.ToString(Strings.Get(15835)));
                // When Height is not set, the height value and its label are left out entirely
                // rather than written as an empty or zero value.
                if (record.Height.IsSet)
                {
                    line.Append(Strings.Get(22217));
                    line.Append(record.Height.Value.ToString(Strings.Get(5542)));
                }
                // Precision fields are written only for a nonzero kind other than Unknown, and a
                // kind not matched below adds nothing. The kinds use different numbers of error
                // values: Radius and Distance use one, Triple three and Matrix six, and the unused
                // Error fields are never read.
                if (record.PrecisionKind != 0 && record.PrecisionKind != StateKind.Unknown)
                {
                    if (record.PrecisionKind == StateKind.Radius)
                    {
                        line.Append(Strings.Get(22224));
                        line.Append(record.Error1.ToString(Strings.Get(15835)));
                    }
                    else if (record.PrecisionKind == StateKind.Distance)
                    {
                        line.Append(Strings.Get(22231));
                        line.Append(record.Error1.ToString(Strings.Get(15835)));
                    }
                    else if (record.PrecisionKind == StateKind.Triple)
                    {
                        // Triple formats all three errors with one format string, whereas Matrix
                        // mixes two format strings across its six values.
                        line.Append(Strings.Get(22238));
                        line.Append(record.Error1.ToString(Strings.Get(5542)));
                        line.Append(Strings.Get(22245));
                        line.Append(record.Error2.ToString(Strings.Get(5542)));
                        line.Append(Strings.Get(22252));
                        line.Append(record.Error3.ToString(Strings.Get(5542)));
                    }
                    else if (record.PrecisionKind == StateKind.Matrix)
                    {
                        line.Append(Strings.Get(22259));
                        line.Append(record.Error1.ToString(Strings.Get(15835)));
                        line.Append(Strings.Get(22266));
                        line.Append(record.Error2.ToString(Strings.Get(15835)));
                        line.Append(Strings.Get(22273));
                        line.Append(record.Error3.ToString(Strings.Get(5542)));
                        line.Append(Strings.Get(22280));
                        line.Append(record.Error4.ToString(Strings.Get(15835)));
                        line.Append(Strings.Get(22287));
                        line.Append(record.Error5.ToString(Strings.Get(15835)));
                        line.Append(Strings.Get(22294));
                        line.Append(record.Error6.ToString(Strings.Get(5542)));
                    }
                }
                line.Append(Strings.Get(22301));
                line.Append(record.SatelliteCount.ToString(Strings.Get(5542)));
                line.Append(Strings.Get(22308));
                // Status and Fix use the same four fragments: Autonomous and Autonomous share one,
                // Differential and Float share one, and Kinematic and Fixed share one. Any other
                // value falls through to the last fragment.
                if (record.Status == JobState.Autonomous)
                {
                    line.Append(Strings.Get(57));
                }
                else if (record.Status == JobState.Differential)
                {
                    line.Append(Strings.Get(54));
                }
                else if (record.Status == JobState.Kinematic)
                {
                    line.Append(Strings.Get(2233));
                }
                else
                {
                    line.Append(Strings.Get(1439));
                }
                line.Append(Strings.Get(22315));
                line.Append(record.Pdop.ToString(Strings.Get(5506)));
                line.Append(Strings.Get(22322));
                line.Append(record.CorrectionAge.ToString(Strings.Get(5371)));
                line.Append(Strings.Get(22329));
                if (record.Fix == FixState.Autonomous)
                {
                    line.Append(Strings.Get(57));
                }
                else if (record.Fix == FixState.Float)
                {
                    line.Append(Strings.Get(54));
                }
                else if (record.Fix == FixState.Fixed)
                {
                    line.Append(Strings.Get(2233));
                }
                else
                {
                    line.Append(Strings.Get(1439));
                }
                line.Append(Strings.Get(21806));
                line.Append(FormatText(record.Note));
                writer.WriteLine(line.ToString());
            }
        }

        /// <summary>
        /// Writes a group header, the records of the group and a closing line to the output file
        /// </summary>
        /// <param name="group"></param>
        private void WriteGroup(PassRecord group)
        {
            // The header carries the timestamp, unit name, group name, index and length, in that
            // order.
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            line.Append(Strings.Get(22336));
            line.Append(Strings.Get(21778));
            line.Append(FormatDate(group.Timestamp));
            line.Append(Strings.Get(21785));
            line.Append(FormatTime(group.Timestamp));
            line.Append(Strings.Get(22135));
            // unitName is kept in a variable because the closing line repeats it. Any unit other
            // than the four listed falls back to the final fragment.
            string unitName = "";
            if (group.Unit == RangeUnit.Meter)
            {
                unitName = Strings.Get(22343);
            }
            else if (group.Unit == RangeUnit.Foot)
            {
                unitName = Strings.Get(22368);
            }
            else if (group.Unit == RangeUnit.SurveyFoot)
            {
                unitName = Strings.Get(22391);
            }
            else if (group.Unit == RangeUnit.Yard)
            {
                unitName = Strings.Get(22418);
            }
            else
            {
                unitName = Strings.Get(22449);
            }
            line.Append(unitName);
            line.Append(Strings.Get(22189));
            line.Append(group.Name);
            line.Append(Strings.Get(22182));
            line.Append(group.Index.ToString(Strings.Get(5542)));
            line.Append(Strings.Get(22476));
            line.Append(group.Length.ToString(Strings.Get(15835)));
            writer.WriteLine(line.ToString());
            // Clearing Length lets the same builder be reused for the closing line after the
            // header has been written.
            line.Length = 0;
            EntryHandle entry;
            int index = 0;
            // Entries whose lookup fails are skipped without output, so the header and closing
            // line are still written even if no entry resolves. For example, with three entries
            // where the second is missing, only two record lines appear between them.
            while (index < group.Entries.Count)
            {
                if (host.Project.TryGetEntry(group.Entries[index], out entry))
                {
                    WriteRecord(entry);
                }
                index++;
            }
            line.Length = 0;
            // The closing line repeats unitName and group.Name from the header but not the
            // timestamp, index or length.
            line.Append(Strings.Get(22483));
            line.Append(Strings.Get(22135));
            line.Append(unitName);
            line.Append(Strings.Get(22189));
            line.Append(group.Name);
            writer.WriteLine(line.ToString());
        }
    }
}
