/*
 * Writes a plain-text report file from data it pulls through delegates the caller passes in. There
 * are two entry points. WriteReport writes a header, each base position once, and then the
 * measurements. WriteItemReport writes the records and then the entries, grouped by name. Each
 * entry point stores its delegates in fields before calling the private writers, which read only
 * those fields, so the writers work only after that assignment. Every pass walks item indices from
 * the highest down to zero and skips items whose excluded flag is set; the measurement and entry
 * passes also keep only one item type code each.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Reporting
{
  /// <summary>
  /// Writes the data supplied through callbacks to a text report file.
  /// </summary>
  public sealed class ReportWriter2
  {
    // Path and name of file to write.
    private string filePath;
    // Method that gets the number of items to write.
    private MeasurementCountGetter countGetter;
    // Method that gets type and index of an item.
    private MeasurementStateGetter stateGetter;
    // Method that gets the details of an entry.
    private MeasurementDetailsGetter detailsGetter;
    // Method that gets the details of a measurement.
    private GnssMeasurementCallback measurementCallback;
    // Method that gets the number of records.
    private DatumCountGetter datumCountGetter;
    // Method that gets the details of a record.
    private PointRecordCallback recordCallback;
    // Unit of the angles.
    private AngleUnit angleUnit;

    /// <summary>
    /// Keeps the target path and angle unit; the callback fields it clears stay null until
    /// WriteReport or WriteItemReport assigns them.
    /// </summary>
    public ReportWriter2
    (
      string fileName,
      AngleUnit unit
    )
    {
      filePath = fileName;
      angleUnit = unit;
      countGetter = null;
      stateGetter = null;
      detailsGetter = null;
      datumCountGetter = null;
      recordCallback = null;
    }

    /// <summary>
    /// Returns true only after all three sections are written and the file is closed. It returns
    /// false without creating a file if any of the three delegates is null, and it returns false
    /// after showing the message if anything throws.
    /// </summary>
    public bool WriteReport(MeasurementCountGetter getCount, MeasurementStateGetter getState, GnssMeasurementCallback getMeasurement)
    {
      bool success = false;

      countGetter = getCount;
      stateGetter = getState;
      measurementCallback = getMeasurement;
      if (countGetter != null)
      {
        if (stateGetter != null &&
            measurementCallback != null)
        {
          // The previous cursor is saved so the finally block can restore it whether the write
          // succeeds or throws.
          Cursor cursor = Cursor.Current;
          Cursor.Current = Cursors.WaitCursor;

          StringBuilder ret = new StringBuilder();

          StreamWriter fs = null;
          try
          {
            // StreamWriter opened on a path creates the file or overwrites an existing one; the
            // sections are then written in header, bases, measurements order.
            fs = new StreamWriter(filePath);
            // Write out the properties of the data.
            WriteHeader(fs);

            // Write out each base position once.
            WriteBasePositions(fs);

            // Write out all the measurements.
            WriteMeasurements(fs);

            // Close flushes the buffered text; success is set only afterwards, so a failure while
            // flushing still returns false.
            if (fs != null)
            {
              fs.Close();
              fs.Dispose();
            }
            success = true;
          }
          catch (Exception exc)
          {
            // Any failure from the callbacks or the file is reported to the user here instead of
            // propagating, and the method then returns false.
            DialogResult dr = MessageBox.Show(exc.Message);
          }
          finally { Cursor.Current = cursor; if (fs != null) fs.Dispose(); }

        }
      }
      return success;
    }

    // Write out the properties of the data.
    private void WriteHeader(StreamWriter writer)
    {
      // One line is written, made of a label, the report file name without its extension, a
      // separator and the current local time. A blank line follows it.
      StringBuilder ret = new StringBuilder();
      ret.Append(EmbeddedStrings.GetString(19154))
      .Append(Path.GetFileNameWithoutExtension(filePath))
      .Append(EmbeddedStrings.GetString(15))
      .Append(DateTime.Now.ToString(EmbeddedStrings.GetString(19159)));
      writer.WriteLine(ret.ToString());
      writer.WriteLine();
    }

    // Write out each base position once, with its coordinates.
    private void WriteBasePositions(StreamWriter writer)
    {
      // Works in two passes: it first collects distinct base names with a position for each, then
      // writes one formatted line per base.
      StringBuilder ret = new StringBuilder();
      bool option, excluded;
      int count;
      countGetter.Invoke(out count);
      {
        int itemType, itemIndex, intValue1, intValue2;
        uint measurementId;
        DateTime measuredAt;
        string pointId, pointName, baseName, measurementName, remark;
        double pointValue1, pointValue2, pointValue3, pointValue4, pointValue5,
          pointValue6, pointValue7, pointValue8, pointValue9, pointX, pointY, pointZ,
          baseLatitude, baseLongitude, baseHeight, baseX, baseY, baseZ, baseValue,
          qualityValue1, qualityValue2, qualityValue3, qualityValue4, qualityValue5,
          qualityValue6, qualityValue7, qualityValue8, qualityValue9, qualityValue10,
          qualityValue11;
        // These two lists are kept parallel, so the name at index i belongs to the position at
        // index i.
        List<string> baseNames = new List<string>();
        List<GpsPosition> basePositions = new List<GpsPosition>();
        int index;
        // Indices run from count - 1 down to 0, so a count of zero or less skips the loop and only
        // the trailing blank line is written.
        for (index = count - 1; index >= 0; index--)
        {
          stateGetter.Invoke(index, out itemType, out itemIndex);
          // Only items whose type from stateGetter is 302 are read; the itemIndex output is not
          // used.
          if (itemType == 302)
          {
            measurementCallback.Invoke(index, true, out measurementId,
              out pointId, out pointName, out measurementName, out remark, out baseName,
              out pointValue1, out pointValue2, out pointValue3, out pointValue4,
              out pointValue5, out pointValue6, out pointValue7, out pointValue8,
              out pointValue9, out pointX, out pointY, out pointZ,
              out baseLatitude, out baseLongitude, out baseHeight,
              out baseX, out baseY, out baseZ, out baseValue,
              out qualityValue1, out qualityValue2, out qualityValue3, out qualityValue4,
              out qualityValue5, out qualityValue6, out qualityValue7, out qualityValue8,
              out qualityValue9, out qualityValue10, out qualityValue11,
              out intValue1, out intValue2, out option, out excluded, out measuredAt);
            if (!excluded)
            {
              // A name is stored the first time it is met, and because the walk runs backwards,
              // the item with the highest index sets that base's position. For example, if base
              // "A" appears at indices 0 and 2, the coordinates from index 2 are kept.
              if (!baseNames.Contains(baseName))
              {
                baseNames.Add(baseName);
                basePositions.Add(new GpsPosition(baseLatitude, baseLongitude, baseHeight));
              }
            }
          }
        }
        for (int i = 0; i < baseNames.Count; i++)
        {
          ret.Length = 0;
          ret.Append(EmbeddedStrings.GetString(19176))
          .Append(EmbeddedStrings.GetString(15))
          .Append(baseNames[i])
          .Append(EmbeddedStrings.GetString(15));
          GpsPosition position = basePositions[i];
          double degrees, minutes, seconds;
          // AngleFormatter.SplitAngle splits the latitude into three parts, which are written as
          // degree, minute and second fields.
          AngleFormatter.SplitAngle(position.Latitude, 5, out degrees,
            out minutes, out seconds);
          // The degrees text is left-padded with spaces to width 3 and the minutes text with zeros
          // to width 2. PadLeft only adds characters when the text is shorter, so "7" becomes "
          // 7" and "5" becomes "05".
          ret.Append(degrees.ToString(EmbeddedStrings.GetString(4783)).PadLeft(3, ' '))
          .Append(EmbeddedStrings.GetString(6103))
          .Append(minutes.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'))
          .Append(EmbeddedStrings.GetString(6103));
          string secondsText = seconds.ToString(EmbeddedStrings.GetString(4753));
          // A single digit before the '.' gets a leading zero, so "7.12345" becomes "07.12345" and
          // the seconds field keeps two integer digits. If the formatted text has no '.', nothing
          // is added.
          if (secondsText.IndexOf('.') == 1)
            secondsText = '0' + secondsText;
          ret.Append(secondsText)
          .Append(EmbeddedStrings.GetString(15));
          GpsPosition nextPosition = basePositions[i];
          // The longitude is split and formatted exactly like the latitude above.
          AngleFormatter.SplitAngle(nextPosition.Longitude, 5, out degrees,
            out minutes, out seconds);
          ret.Append(degrees.ToString(EmbeddedStrings.GetString(4783)).PadLeft(3, ' '))
          .Append(EmbeddedStrings.GetString(6103))
          .Append(minutes.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'))
          .Append(EmbeddedStrings.GetString(6103));
          secondsText = seconds.ToString(EmbeddedStrings.GetString(4753));
          if (secondsText.IndexOf('.') == 1)
            secondsText = '0' + secondsText;
          // The height uses its own format string, and a fixed closing text ends the line.
          ret.Append(secondsText)
          .Append(EmbeddedStrings.GetString(15))
          .Append(basePositions[i].Height.ToString(EmbeddedStrings.GetString(4)))
          .Append(EmbeddedStrings.GetString(15))
          .Append(EmbeddedStrings.GetString(19181));
          writer.WriteLine(ret.ToString());
        }
      }
      // The blank line separating this section is written even when no base was found.
      writer.WriteLine();
    }

    // Write out every measurement with its coordinate differences and
    // quality values.
    private void WriteMeasurements(StreamWriter writer)
    {
      // Writes a title and a blank line. Then, for each non-excluded item of type 302, it writes
      // four lines and a blank line, in descending index order to match the base pass.
      StringBuilder ret = new StringBuilder();
      writer.WriteLine(EmbeddedStrings.GetString(19196));
      writer.WriteLine();
      bool option, excluded;
      int count;
      countGetter.Invoke(out count);
      {
        int itemType, itemIndex, intValue1, intValue2;
        uint measurementId;
        DateTime measuredAt;
        string pointId, pointName, baseName, measurementName, remark;
        double pointValue1, pointValue2, pointValue3, pointValue4, pointValue5,
          pointValue6, pointValue7, pointValue8, pointValue9, pointX, pointY, pointZ,
          baseLatitude, baseLongitude, baseHeight, baseX, baseY, baseZ, baseValue,
          qualityValue1, qualityValue2, qualityValue3, qualityValue4, qualityValue5,
          qualityValue6, qualityValue7, qualityValue8, qualityValue9, qualityValue10,
          qualityValue11;
        int index = count - 1;
        for (; index >= 0; index--)
        {
          stateGetter.Invoke(index, out itemType, out itemIndex);
          if (itemType == 302)
          {
            measurementCallback.Invoke(index, true, out measurementId,
              out pointId, out pointName, out measurementName, out remark, out baseName,
              out pointValue1, out pointValue2, out pointValue3, out pointValue4,
              out pointValue5, out pointValue6, out pointValue7, out pointValue8,
              out pointValue9, out pointX, out pointY, out pointZ,
              out baseLatitude, out baseLongitude, out baseHeight,
              out baseX, out baseY, out baseZ, out baseValue,
              out qualityValue1, out qualityValue2, out qualityValue3, out qualityValue4,
              out qualityValue5, out qualityValue6, out qualityValue7, out qualityValue8,
              out qualityValue9, out qualityValue10, out qualityValue11,
              out intValue1, out intValue2, out option, out excluded, out measuredAt);
            if (!excluded)
            {
              ret.Length = 0;
              // First line: the measurement name and its time, with the time formatted by an
              // embedded format string.
              ret.Append(EmbeddedStrings.GetString(19241))
              .Append(measurementName)
              .Append(EmbeddedStrings.GetString(15))
              .Append(measuredAt.ToString(EmbeddedStrings.GetString(19250)));
              writer.WriteLine(ret.ToString());

              ret.Length = 0;
              // Second line: point name and id, then the point coordinates minus the base
              // coordinates on each axis. For example, pointX 1005.25 and baseX 1000.00 give 5.25
              // before formatting.
              ret.Append(EmbeddedStrings.GetString(19261))
              .Append(pointName)
              .Append(EmbeddedStrings.GetString(6103))
              .Append(pointId)
              .Append(EmbeddedStrings.GetString(15))
              .Append((pointX - baseX).ToString(EmbeddedStrings.GetString(2330)))
              .Append(EmbeddedStrings.GetString(15))
              .Append((pointY - baseY).ToString(EmbeddedStrings.GetString(2330)))
              .Append(EmbeddedStrings.GetString(15))
              .Append((pointZ - baseZ).ToString(EmbeddedStrings.GetString(2330)));
              writer.WriteLine(ret.ToString());

              ret.Length = 0;
              // Third line: quality values 6, 9 and 11 in that order, written with the default
              // ToString, so the current culture decides the decimal separator.
              ret.Append(EmbeddedStrings.GetString(19268))
              .Append(qualityValue6.ToString())
              .Append(EmbeddedStrings.GetString(15))
              .Append(qualityValue9.ToString())
              .Append(EmbeddedStrings.GetString(15))
              .Append(qualityValue11.ToString());
              writer.WriteLine(ret.ToString());

              ret.Length = 0;
              // Fourth line: quality values 7, 8 and 10, formatted the same way as the line above.
              ret.Append(EmbeddedStrings.GetString(19275))
              .Append(qualityValue7.ToString())
              .Append(EmbeddedStrings.GetString(15))
              .Append(qualityValue8.ToString())
              .Append(EmbeddedStrings.GetString(15))
              .Append(qualityValue10.ToString());
              writer.WriteLine(ret.ToString());

              writer.WriteLine();
            }
          }
        }
      }
    }

    /// <summary>
    /// Checks only the count, state and details delegates. WriteRecords invokes the record count
    /// and record delegates directly, so if either is null the exception ends up in the message box
    /// and the method returns false.
    /// </summary>
    public bool WriteItemReport(MeasurementCountGetter getCount, MeasurementStateGetter getState, MeasurementDetailsGetter getDetails, DatumCountGetter getRecordCount, PointRecordCallback getRecord)
    {
      bool success = false;

      countGetter = getCount;
      stateGetter = getState;
      detailsGetter = getDetails;
      datumCountGetter = getRecordCount;
      recordCallback = getRecord;
      if (countGetter != null)
      {
        if (stateGetter != null &&
            detailsGetter != null)
        {
          Cursor cursor = Cursor.Current;
          Cursor.Current = Cursors.WaitCursor;

          StringBuilder ret = new StringBuilder();

          StreamWriter fs = null;
          try
          {
            // The records section is written before the grouped entries, and the file is truncated
            // first if it already exists.
            fs = new StreamWriter(filePath);
            // Write out the records.
            WriteRecords(fs);

            // Write out the entries, grouped.
            WriteEntries(fs);

            if (fs != null)
            {
              fs.Close();
              fs.Dispose();
            }
            success = true;
          }
          catch (Exception exc)
          {
            DialogResult dr = MessageBox.Show(exc.Message);
          }
          finally { Cursor.Current = cursor; if (fs != null) fs.Dispose(); }

        }
      }
      return success;
    }

    // Write out the records.
    private void WriteRecords(StreamWriter writer)
    {
      // Writes one line for each non-excluded record: its name, the first three values with one
      // format, three fixed filler fields and the remark. The other record outputs are read but
      // not written.
      bool flag;
      int count;
      string recordName, recordRemark, recordCode;
      double recordValue1, recordValue2, recordValue3, recordValue4, recordValue5,
        recordValue6, recordValue7, recordValue8, recordValue9;
      short recordType;
      DateTime recordTime;
      uint recordId;
      bool excluded = false;

      StringBuilder ret = new StringBuilder();
      datumCountGetter.Invoke(out count);
      // For a count of 3 the records are visited at indices 2, 1, 0, so the file lists them in
      // reverse index order.
      for (int index = count - 1; index >= 0; index--)
      {
        recordCallback.Invoke(index, out recordId, out recordType, out recordName, out recordRemark,
          out recordCode, out recordValue1, out recordValue2, out recordValue3, out recordValue4,
          out recordValue5, out recordValue6, out recordValue7, out recordValue8, out recordValue9,
          out recordTime, out excluded, out flag);
        if (!excluded)
        {
          ret.Length = 0;
          ret.Append(EmbeddedStrings.GetString(19282))
          .Append(recordName)
          .Append(EmbeddedStrings.GetString(15))
          .Append(recordValue1.ToString(EmbeddedStrings.GetString(4)))
          .Append(EmbeddedStrings.GetString(15))
          .Append(recordValue2.ToString(EmbeddedStrings.GetString(4)))
          .Append(EmbeddedStrings.GetString(15))
          .Append(recordValue3.ToString(EmbeddedStrings.GetString(4)))
          .Append(EmbeddedStrings.GetString(15))
          .Append(EmbeddedStrings.GetString(19287))
          .Append(EmbeddedStrings.GetString(15))
          .Append(EmbeddedStrings.GetString(19287))
          .Append(EmbeddedStrings.GetString(15))
          .Append(EmbeddedStrings.GetString(19287))
          .Append(EmbeddedStrings.GetString(15))
          .Append(EmbeddedStrings.GetString(19290))
          .Append(recordRemark);
          writer.WriteLine(ret.ToString());
        }
      }
      writer.WriteLine();
    }

    // Write out the entries, grouped by their group name.
    private void WriteEntries(StreamWriter writer)
    {
      // Groups are runs of consecutive entries with the same group name, not sorted sets. An order
      // of A, B, A gives two separate A groups. Each group gets a header line, and a closing line
      // plus a blank line when the next group starts or the list ends.
      bool flag, excluded;
      int count;
      countGetter.Invoke(out count);
      {
        int itemType, itemIndex, extraCount;
        string entryName, entryRemark, groupName, entryCode;
        double detailValue1, detailValue2, detailValue3, detailValue4, detailValue5,
          detailValue6, extraValue1, extraValue2, extraValue3, extraValue4;
        DateTime timestamp;
        // Starting from the empty string means entries with an empty group name never trigger a
        // header.
        string currentGroup = "";
        string extraText;
        Point3D startPoint, endPoint;
        uint entryId, parentId;
        StringBuilder ret = new StringBuilder();
        for (int index = count - 1; index >= 0; index--)
        {
          stateGetter.Invoke(index, out itemType, out itemIndex);
          // Only items whose type from stateGetter is 306 are read through detailsGetter.
          if (itemType == 306)
          {
            detailsGetter.Invoke(index, true, out entryId, out parentId,
              out entryName, out entryRemark, out groupName, out entryCode,
              out detailValue1, out detailValue2, out detailValue3, out detailValue4,
              out detailValue5, out detailValue6, out flag, out excluded, out timestamp,
              out startPoint, out endPoint, out extraText, out extraValue1, out extraValue2,
              out extraValue3, out extraValue4, out extraCount);
            if (!excluded)
            {
              // When the name changes, any group that is open is closed first, and then the new
              // header is written. For example, the groups A, A, B give: header A, two rows,
              // close, blank, header B, one row, and the final close after the loop.
              if (groupName != currentGroup)
              {
                if (currentGroup.Length > 0)
                {
                  currentGroup = groupName;
                  ret.Length = 0;
                  ret.Append(EmbeddedStrings.GetString(19293));
                  writer.WriteLine(ret.ToString());
                  writer.WriteLine();
                }
                currentGroup = groupName;
                ret.Length = 0;
                ret.Append(EmbeddedStrings.GetString(19298))
                .Append(groupName.PadLeft(11, ' '))
                .Append(EmbeddedStrings.GetString(15))
                .Append(EmbeddedStrings.GetString(19290));
                writer.WriteLine(ret.ToString());
              }
              ret.Length = 0;
              // The columns are right-aligned to the widths 12, 12, 11, 12 and 13. Note that
              // detail value 3 is written before value 2. The last column joins values 5 and 4
              // with a separator. PadLeft never truncates, so longer text widens its column.
              ret.Append(EmbeddedStrings.GetString(19303))
              .Append(entryName.PadLeft(12, ' '))
              .Append(detailValue1.ToString(EmbeddedStrings.GetString(18)).PadLeft(12, ' '))
              .Append(detailValue3.ToString(EmbeddedStrings.GetString(18)).PadLeft(11, ' '))
              .Append(detailValue2.ToString(EmbeddedStrings.GetString(18)).PadLeft(12, ' '))
              .Append(EmbeddedStrings.GetString(12151))
              .Append((detailValue5.ToString(EmbeddedStrings.GetString(4)) +
                EmbeddedStrings.GetString(2178) + detailValue4.ToString(EmbeddedStrings.GetString(4))).PadLeft(13, ' '))
              .Append(EmbeddedStrings.GetString(15))
              .Append(EmbeddedStrings.GetString(19290))
              .Append(entryRemark);
              writer.WriteLine(ret.ToString());
            }
          }
        }
        // The final closing line is written only if some group header was written, which matches
        // the check made at each group change.
        if (currentGroup.Length > 0)
        {
          ret.Length = 0;
          ret.Append(EmbeddedStrings.GetString(19293));
          writer.WriteLine(ret.ToString());
          writer.WriteLine();
        }
      }
    }
  }
}
