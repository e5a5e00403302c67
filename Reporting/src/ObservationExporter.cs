/*
 * Writes a text report of observations read through three caller-supplied delegates: a count
 * getter, a per-index state getter and a per-index details getter. ExportObservations stores the
 * delegates in fields, opens the target file and hands the writer to WriteObservations.
 * WriteObservations walks the measurements from the last index down to the first and writes one
 * line for each selected, non-deleted record, with a header line whenever the survey name changes.
 * A fixed trailer closes the report. WriteObservations depends on fields that only
 * ExportObservations sets.
 */
namespace Reporting
{
  
  public sealed class 
    ObservationExporter
  {
    string 
      myFileName;
    MeasurementCountGetter 
      myCountGetter;
    MeasurementStateGetter 
      myStateGetter;
    MeasurementDetailsGetter 
      myDetailsGetter;

    /// <summary>
    /// Only records the path; no file is opened until ExportObservations, so a bad path shows up
    /// there as a message box and a false result.
    /// </summary>
    public ObservationExporter(
      string aFileName)
    {
      myFileName = aFileName;
      myCountGetter = null;
      myStateGetter = null;
      myDetailsGetter = null;
    }
    /// <summary>
    /// Returns true only when all three delegates are non-null and the whole report was written and
    /// closed without an exception. With any null delegate it returns false without creating the
    /// file or changing the cursor. Exceptions are shown to the user rather than rethrown, and the
    /// file may then hold a partial report.
    /// </summary>
    public bool 
      ExportObservations(
      MeasurementCountGetter aCountGetter, MeasurementStateGetter aStateGetter, MeasurementDetailsGetter aDetailsGetter, 
      AngleUnit aAngleUnit)
    {
      bool bRes = 
        false;
      myCountGetter = 
        aCountGetter;
      myStateGetter = 
        aStateGetter;
      myDetailsGetter = 
        aDetailsGetter;
      if (myCountGetter != null)
      {
        if (myStateGetter != null && myDetailsGetter != null)
        {
          System.Windows.Forms.Cursor OldCursor = 
            System.Windows.Forms.Cursor.Current;
          System.Windows.Forms.Cursor.Current = 
            System.Windows.Forms.Cursors.WaitCursor;
          System.IO.StreamWriter Writer = 
            null;
          try
          {
            try
            {
              Writer = 
                new System.IO.StreamWriter(myFileName);
              WriteObservations(Writer, aAngleUnit);
              if (Writer != null)
              {
                // Close flushes buffered text to disk, and bRes is set only after it succeeds, so
                // a failure while flushing still gives false.
                Writer.Close();
                Writer.Dispose();
              }
              bRes = 
                true;
            }
            catch (System.Exception ee)
            {
              // Writer is still null here if the StreamWriter constructor itself threw.
              if (Writer != null)
              {
                Writer.Dispose();
              }
              System.Windows.Forms.MessageBox.Show(ee.Message);
            }
          }
          finally
          {
            System.Windows.Forms.Cursor.Current = 
              OldCursor;
          }
        }
      }
      return 
        bRes;
    }
    /// <summary>
    /// Writes the trailer even when the count is zero or no record qualifies.
    /// </summary>
    void 
      WriteObservations(
      System.IO.StreamWriter aWriter, AngleUnit aAngleUnit)
    {
      bool IsError;
      bool IsDeleted;
      int NMeasurs;
      myCountGetter(
        out NMeasurs);
      int MeasType;
      int MeasState;
      int MeasExtra;
      int MeasIdx;
      string StationName;
      string RangeName;
      string SurveyName;
      string CodeName;
      string OwnerName;
      double HorizAngle;
      double VertAngle;
      double SlopeDist;
      double HorizDist;
      double dPre;
      double dPost;
      double dValue1;
      double dValue2;
      double dValue3;
      double dValue4;
      double dValue5;
      double DecDegrees;
      double DecMinutes;
      double DecSeconds;
      System.DateTime DateAndTime;
      // Holds the survey of the last written record and changes only for exported records, so
      // skipped or deleted entries never trigger a header.
      string LastSurveyName = 
        "";
      System.Text.StringBuilder StrBld = 
        new System.Text.StringBuilder();
      Point3D posTarget;
      Point3D posStake;
      uint iIDStation;
      uint iIDRange;
      // Measurements are visited in reverse order, so a count of 3 reads indexes 2, 1, 0.
      for (MeasIdx = NMeasurs - 1; MeasIdx >= 0; MeasIdx = MeasIdx - 1)
      {
        myStateGetter(MeasIdx, out MeasType, out MeasState);
        // Only records whose type code equals 306 are exported; all others are skipped after
        // reading their state.
        if (MeasType == 306)
        {
          // C# requires the callee to assign every out argument, so all of these values are
          // defined even though only some are written.
          myDetailsGetter(MeasIdx, true, out iIDStation, out iIDRange, out StationName, out RangeName, out SurveyName, out CodeName, 
            out HorizAngle, out VertAngle, out SlopeDist, out dPre, out dPost, out dValue1, out IsError, out IsDeleted, out DateAndTime, 
            out posTarget, out posStake, out OwnerName, out dValue2, out dValue3, out dValue4, out dValue5, out MeasExtra);
          if (!IsDeleted)
          {
            // cos(π/2 − v) equals sin(v), so this is the slope distance times the sine of the
            // vertical angle in radians; a radian value of π/2 gives HorizDist equal to SlopeDist.
            HorizDist = 
              SlopeDist * System.Math.Cos(System.Math.PI / 2 - AngleFormatter.ToRadians(VertAngle));
            if (SurveyName != LastSurveyName)
            {
              LastSurveyName = 
                SurveyName;
              StrBld.Length = 0;
              StrBld.Append(EmbeddedStrings.GetString(19308));
              StrBld.Append(SurveyName);
              StrBld.Append(EmbeddedStrings.GetString(19313));
              StrBld.Append(dPost.ToString(EmbeddedStrings.GetString(4)));
              StrBld.Append(EmbeddedStrings.GetString(7846));
              aWriter.WriteLine(StrBld.ToString());
            }
            StrBld.Length = 0;
            StrBld.Append(EmbeddedStrings.GetString(12850));
            StrBld.Append(StationName);
            StrBld.Append(EmbeddedStrings.GetString(19322));
            // Distances are scaled by 1000 and zero-padded to eight characters; if the format
            // renders 12345, the field becomes 00012345. PadLeft never truncates, so longer values
            // widen the line.
            double dist = SlopeDist * 1000;
            StrBld.Append(dist.ToString(EmbeddedStrings.GetString(4783)).PadLeft(8, '0'));
            StrBld.Append(EmbeddedStrings.GetString(19331));
            // Both degree-minute-second units share one layout: three digits of degrees and two
            // each of minutes and seconds, vertical angle first, then horizontal.
            if (aAngleUnit == AngleUnit.DegreesMinutesSeconds || aAngleUnit == AngleUnit.DegMinSecSymbols)
            {
              AngleFormatter.SplitAngle(AngleFormatter.ToRadians(VertAngle), 4, out DecDegrees, out DecMinutes, out DecSeconds);
              double rest = System.Math.Abs(DecDegrees);
              StrBld.Append(rest.ToString(EmbeddedStrings.GetString(4783)).PadLeft(3, '0'));
              StrBld.Append(DecMinutes.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'));
              StrBld.Append(DecSeconds.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'));
              StrBld.Append(EmbeddedStrings.GetString(12850));
              AngleFormatter.SplitAngle(AngleFormatter.ToRadians(HorizAngle), 4, out DecDegrees, out DecMinutes, out DecSeconds);
              rest = System.Math.Abs(DecDegrees);
              StrBld.Append(rest.ToString(EmbeddedStrings.GetString(4783)).PadLeft(3, '0'));
              StrBld.Append(DecMinutes.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'));
              StrBld.Append(DecSeconds.ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0'));
            }
            else
            {
              // Other units write each angle times 10000 padded to seven characters; if the format
              // renders 123456, the field becomes 0123456.
              double rest = VertAngle * 10000;
              StrBld.Append(rest.ToString(EmbeddedStrings.GetString(4783)).PadLeft(7, '0'));
              StrBld.Append(EmbeddedStrings.GetString(12850));
              rest = HorizAngle * 10000;
              StrBld.Append(rest.ToString(EmbeddedStrings.GetString(4783)).PadLeft(7, '0'));
              StrBld.Append(EmbeddedStrings.GetString(19334));
            }
            StrBld.Append(EmbeddedStrings.GetString(12850));
            double rest0 = HorizDist * 1000;
            StrBld.Append(rest0.ToString(EmbeddedStrings.GetString(4783)).PadLeft(8, '0'));
            StrBld.Append(EmbeddedStrings.GetString(19337));
            StrBld.Append(RangeName);
            StrBld.Append(EmbeddedStrings.GetString(19366));
            StrBld.Append(dPost.ToString(EmbeddedStrings.GetString(4)));
            StrBld.Append(EmbeddedStrings.GetString(7846));
            aWriter.WriteLine(StrBld.ToString());
          }
        }
      }
      aWriter.WriteLine("");
      aWriter.WriteLine(EmbeddedStrings.GetString(15));
      aWriter.WriteLine("");
    }
  }
}
