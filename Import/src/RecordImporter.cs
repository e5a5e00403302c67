/*
 * Reads a fixed-column text file of road alignment records and returns their geometry and
 * attributes to the application through three callbacks passed to Import. Import stores the
 * callbacks in fields and shows a wait cursor while LoadFile scans the file line by line. LoadFile
 * tells record kinds apart by comparing the first six characters of each line against entries from
 * StringTable. Each new header line completes the previous record through the deviation callback,
 * and attribute lines are collected into a list that goes to the vertex-list callback after the
 * last line.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Windows.Forms;

namespace Import
{
	public sealed class RecordImporter
	{
    /// <summary>
    /// Path read by both Import and LoadFile; it is set only in the constructor.
    /// </summary>
    private string filePath;

    private GetAlignmentId
      alignmentIdHandler;
    private DeviationCalculator
      deviationHandler;
    private VertexListHandler
      vertexListHandler;

    /// <summary>
    /// Constructor: set initial state
    /// </summary>
    public RecordImporter(string path)
		{
      filePath = path;
      alignmentIdHandler = null;
			deviationHandler = null;
			vertexListHandler = null;
		}

		// Delegates calling back to the application
    public void Import(
      GetAlignmentId alignmentId,
      DeviationCalculator deviation,
      VertexListHandler vertices)
    {
      // Check if the file exists
      if (File.Exists(filePath))
      {
        // Browsing a LRS file is very quick, so no need for Background worker
        Cursor previousCursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;

        // LoadFile calls the handlers through these fields rather than through parameters, so they
        // must be stored before it runs.
        alignmentIdHandler = alignmentId;
        deviationHandler = deviation;
        vertexListHandler = vertices;

        uint nrec;
        // The result and the record id are not passed on; read errors are reported inside LoadFile
        // through Notifier.
        bool r = LoadFile(out nrec);

        Cursor.Current = previousCursor;  // Show the normal cursor again
      }
    }

    /// <summary>
    /// Load an LSE formatted file
    /// </summary>
    private bool LoadFile(out uint nrec)
    {
      // Stays false when the file is missing or any exception occurs, and nrec stays 0 until an
      // alignment id is fetched.
      bool success = false;
      nrec = 0;

      // Check if the file actually exists
      if (File.Exists(filePath))
      {
        bool subRoad;
        string ch, seg, s1, x1, y1;
        double seg_from, seg_to, x1_, y1_, x2, y2, dx, dy, x3, y3, len, to_, q_, cum_;
        int c_nrec;

        List<TrackEntry> lse_list;
        TrackEntry iRecRoad = default(TrackEntry);
        subRoad = false;
        c_nrec = 0;
        lse_list = new List<TrackEntry>();

        // Queue chainage storage variables
        q_ = 0;
        // For sub-road records cum_ grows by each returned to_, and for straight records it is
        // replaced by the segment length.
        cum_ = 0;
        seg_from = seg_to = 0;
        x1_ = y1_ = 0;
        x2 = y2 = 0;

        // File read buffers
        StreamReader sr_LSE_file = null;

        try
        {
          string f0 = Path.GetFileNameWithoutExtension(filePath);
          sr_LSE_file = new StreamReader(filePath);

          {
            string line = sr_LSE_file.ReadLine();
            while (line != null)
            {
              // A line shorter than six characters makes Substring throw, which ends the whole
              // import through the catch block below.
              string id = line.Substring(0, 6).Trim();
              if (id == StringTable.GetString(1))
              {
                // New record, complete the previous one
                if (c_nrec > 0)
                {
                  // The alignment id is requested only while nrec is still 0, using the file name
                  // without extension and the start chainage of the record being completed.
                  if (nrec == 0)
                  {
                    nrec = alignmentIdHandler(f0, seg_from);
                  }

                  // Sub-road records pass q_ from their header twice and add the returned to_ to
                  // cum_, so the next sub-road record starts from that total.
                  if (subRoad)
                  {
                    deviationHandler(nrec, 
                      new ReadOptions(seg_from,true), 
                      x1_, y1_,
                        cum_, seg_to - seg_from, q_, q_, 0, out to_);
                    cum_ = cum_ + to_;
                  }
                  else
                  {
                    // Straight records use the start point (x1_, y1_) and end point (x2, y2); cum_
                    // becomes the magnitude of the dx, dy offsets.
                    MathUtil.ComputeOffsets(x1_, y1_, x2, y2, 
                      out dx, out dy, 
                      out x3, out y3, out len);

                    cum_ = MathUtil.Magnitude(dx, dy);

                    deviationHandler(nrec,
                       new ReadOptions(seg_from, true),
                       x1_, y1_,
                       cum_, seg_to - seg_from, 0, 0, 0, out to_);
                  }
                }

                c_nrec++;
                // Columns 24 to 33 of the header give q_, and subRoad is reset so each record
                // counts as straight unless a sub-carriageway line follows it.
                seg = line.Substring(24, 10);
                q_ = Shared.ParseDouble(seg);
                subRoad = false;
              }
              else if (id == StringTable.GetString(10) || 
                id == StringTable.GetString(23))
              {
                // Both point kinds share a layout: chainage at column 15, then two 14-character
                // values, where the one at column 24 becomes y and the one at column 38 becomes x.
                ch = line.Substring(15, 10);
                s1 = line.Substring(24, 14);
                x1 = line.Substring(38, 14);
                if (id == StringTable.GetString(10))
                {
                  seg_from = Shared.ParseDouble(ch);
                  x1_ = Shared.ParseDouble(x1);
                  y1_ = Shared.ParseDouble(s1);
                }
                else
                {
                  seg_to = Shared.ParseDouble(ch);
                  x2 = Shared.ParseDouble(x1);
                  y2 = Shared.ParseDouble(s1);
                }
              }
              else if (id == StringTable.GetString(36))
              {
                // Sub-carriage way
                s1 = line.Substring(24, 14);
                x1 = line.Substring(38, 14);
                // Marks the current record so that completing it takes the sub-road branch.
                subRoad = true;
                double x = Shared.ParseDouble(x1);
                double y = Shared.ParseDouble(s1);
              }
              else if (id == StringTable.GetString(49))
              {
                // Attributes of the section
                s1 = line.Substring(12, 12);
                x1 = line.Substring(24, 12);
                y1 = line.Substring(36, 12);

                // Attribute lines hold three 12-character numbers at columns 12, 24 and 36: from,
                // to and value.
                iRecRoad.From = Shared.ParseDouble(s1);
                iRecRoad.To = Shared.ParseDouble(x1);
                iRecRoad.Attribute.Value = Shared.ParseDouble(y1);
                iRecRoad.Attribute.IsNull = false;

                lse_list.Add(iRecRoad);
              }

              line = sr_LSE_file.ReadLine();
            }
          }

          // Complete the last record
          if (c_nrec > 0)
          {
            if (nrec == 0)
            {
              nrec = alignmentIdHandler(f0, seg_from);
            }

            if (subRoad)
            {
              deviationHandler(nrec,
                new ReadOptions(seg_from, true),
                x1_, y1_,
                  cum_, seg_to - seg_from, q_, q_, 0, out to_);
              cum_ = cum_ + to_;
            }
            else
            {
              MathUtil.ComputeOffsets(x1_, y1_, x2, y2,
                out dx, out dy,
                out x3, out y3, out len);

              cum_ = MathUtil.Magnitude(dx, dy);

              deviationHandler(nrec,
                 new ReadOptions(seg_from, true),
                 x1_, y1_,
                 cum_, seg_to - seg_from, 0, 0, 0, out to_);
            }
          }

          // Second if we have records to add
          if (lse_list.Count > 0)
          {
            // Attribute entries from the whole file go to the single alignment id nrec in one
            // call.
            vertexListHandler(nrec, lse_list, true);
          }

          success = true;
        }
        catch (Exception ep)
        {
          // Hide progress as the cursor gets hidden in error messages
          System.Windows.Forms.Cursor.Current = Cursors.Default;
          Notifier.Warning(StringTable.GetString(60) + Shared.NewLine + ep.Message);
        }
        finally
        {
          // Check if we had opened the file
          if (sr_LSE_file != null)
          {
            // Runs whether parsing succeeded or not, so the reader is released on both paths.
            sr_LSE_file.Close();
            sr_LSE_file.Dispose();
          }
        }
      }

      return (success);
    }

  }
}

namespace Import
{
  /// <summary>
  /// Attribute that takes a string and keeps nothing from it.
  /// </summary>
  class AssemblyInfoAttribute : System.Attribute
  {
    public AssemblyInfoAttribute(string str)
    {
    }
  }
}
