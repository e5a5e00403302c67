/*
 * Writes a block-structured point report: a fixed header, then one numbered block per point with
 * geodetic coordinates, grid coordinates, two numeric values, two on/off states and the name, then
 * a fixed trailer. ExportPointList takes a count delegate and a per-index record delegate and
 * stores both in fields. The count is the return value of the scale delegate, and each index from
 * 0 to count − 1 is passed to the record delegate. A finally block restores the cursor and closes
 * the writer on both success and failure.
 */
namespace Reporting
{
  
  public sealed class 
    PointListExporter
  {
    string 
      myFileName;
    ScaleGetter 
      myScaleGetter;
    PointRecordProvider 
      myPointRecordProvider;

    /// <summary>
    /// Only stores the path; the delegate fields stay null until ExportPointList assigns them.
    /// </summary>
    public PointListExporter(
      string aFileName)
    {
      myFileName = aFileName;
    }
    /// <summary>
    /// Returns false without touching the file or cursor when either delegate is null. An exception
    /// anywhere in the header, loop or trailer is shown in a message box and gives false, and the
    /// lines already written stay in the file once the finally block closes it.
    /// </summary>
    public bool 
      ExportPointList(
      ScaleGetter aScaleGetter, PointRecordProvider aPointRecordProvider)
    {
      bool bRes = 
        false;
      myScaleGetter = 
        aScaleGetter;
      myPointRecordProvider = 
        aPointRecordProvider;
      if (myScaleGetter != null)
      {
        if (myPointRecordProvider != null)
        {
          System.Windows.Forms.Cursor OldCursor = 
            System.Windows.Forms.Cursor.Current;
          System.Windows.Forms.Cursor.Current = 
            System.Windows.Forms.Cursors.WaitCursor;
          // Creating the writer happens inside the try, so a bad path is shown in the message box.
          System.IO.StreamWriter myStreamWriter = 
            null;
          try
          {
            try
            {
              myStreamWriter = 
                new System.IO.StreamWriter(myFileName);
              string pointName;
              string pointCode;
              string str = 
                "";
              string latitudeText;
              string longitudeText;
              string heightText;
              string xText;
              string yText;
              string zText;
              string firstValueText;
              string secondValueText;
              string firstStateText;
              string secondStateText;
              PointXYZ solution;
              GpsPosition geoPos;
              Point3D gridPos;
              double firstValue;
              double secondValue;
              double dScale;
              bool firstState;
              bool secondState;
              // The return value sets how many point blocks are written; zero or a negative count
              // skips the loop, so only the header and trailer are written.
              int num = 
                myScaleGetter(out dScale);
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(19371));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(19456));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(19511));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(19526));
              for (int Idx = 0; Idx < num; Idx = Idx + 1)
              {
                // Block numbers are one-based, so index 0 is labelled 1.
                str = 
                  string.Format(EmbeddedStrings.GetString(19595), (Idx + 1).ToString());
                myStreamWriter.WriteLine(str);
                // The record for each index is fetched only after its numbered line is written, so
                // an exception from the provider leaves that label as the last line in the file.
                myPointRecordProvider(Idx, out pointName, out solution, out geoPos, out pointCode, out gridPos, out firstValue, out secondValue, 
                  out firstState, out secondState);
                // Latitude and longitude use the same degree-minute-second formatting and differ
                // only in the fourth argument, true for latitude and false for longitude.
                latitudeText = 
                  AngleFormatter.Format(geoPos.Latitude, AngleUnit.DegreesMinutesSeconds, 13, true, false);
                longitudeText = 
                  AngleFormatter.Format(geoPos.Longitude, AngleUnit.DegreesMinutesSeconds, 13, false, false);
                heightText = 
                  AngleFormatter.FormatNumber(geoPos.Height, ExportFormat.Default, 4, false);
                str = 
                  string.Format(EmbeddedStrings.GetString(19644), latitudeText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(19721), longitudeText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(19798), heightText);
                myStreamWriter.WriteLine(str);
                myStreamWriter.WriteLine(EmbeddedStrings.GetString(19895));
                // Grid, height and value fields all pass the same FormatNumber arguments; changing
                // one call changes the layout of only that line.
                xText = 
                  AngleFormatter.FormatNumber(gridPos.X, ExportFormat.Default, 4, false);
                yText = 
                  AngleFormatter.FormatNumber(gridPos.Y, ExportFormat.Default, 4, false);
                zText = 
                  AngleFormatter.FormatNumber(gridPos.Z.Value, ExportFormat.Default, 4, false);
                str = 
                  string.Format(EmbeddedStrings.GetString(19998), xText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(20083), yText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(20168), zText);
                myStreamWriter.WriteLine(str);
                firstValueText = 
                  AngleFormatter.FormatNumber(firstValue, ExportFormat.Default, 4, false);
                secondValueText = 
                  AngleFormatter.FormatNumber(secondValue, ExportFormat.Default, 4, false);
                str = 
                  string.Format(EmbeddedStrings.GetString(20253), firstValueText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(20332), secondValueText);
                myStreamWriter.WriteLine(str);
                // Both states map to the same pair of embedded strings, chosen by the boolean.
                if (firstState)
                {
                  firstStateText = 
                    EmbeddedStrings.GetString(20411);
                }
                else
                {
                  firstStateText = 
                    EmbeddedStrings.GetString(20418);
                }
                if (secondState)
                {
                  secondStateText = 
                    EmbeddedStrings.GetString(20411);
                }
                else
                {
                  secondStateText = 
                    EmbeddedStrings.GetString(20418);
                }
                str = 
                  string.Format(EmbeddedStrings.GetString(20423), firstStateText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(20522), secondStateText);
                myStreamWriter.WriteLine(str);
                str = 
                  string.Format(EmbeddedStrings.GetString(20617), pointName);
                myStreamWriter.WriteLine(str);
                // Each block ends with a separator that the trailer writes again after its first
                // line.
                myStreamWriter.WriteLine(EmbeddedStrings.GetString(20710));
              }
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(20729));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(20710));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(20865));
              myStreamWriter.WriteLine(EmbeddedStrings.GetString(20882));
              bRes = 
                true;
            }
            catch (System.Exception ee)
            {
              System.Windows.Forms.MessageBox.Show(ee.Message);
            }
          }
          finally
          {
            System.Windows.Forms.Cursor.Current = 
              OldCursor;
            // Closing here flushes buffered lines and releases the file even after an exception;
            // the writer is null only if its constructor threw.
            if (myStreamWriter != null)
            {
              myStreamWriter.Close();
            }
            myStreamWriter = 
              null;
          }
        }
      }
      return 
        bRes;
    }
  }
}
