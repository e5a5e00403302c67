/*
 * Builds a table report from the project's visible records of kind 302, grouped by name, in one of
 * two modes. WriteReport scans the records from last to first and turns each visible node into a
 * Measurement. GroupCollection gathers these into ItemRecords, one per distinct name, ordered by
 * when each name is first met. Each group then writes one row per measurement, and all of a
 * group's rows go to the same one of two columns, switching from group to group. When singles is
 * false, the group's first row also gets the averages computed by ItemRecord. RecordComparer
 * orders EntryHandle values by Index.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace App
  { internal sealed partial class ChartReportWriter: ScreenBase
  { private void WriteReport(ReportBuilder builder, bool singles)
    { BuildSampleRows(builder); AddReportSections(builder, context.Items2.Translations.ReportTitle, context.Items2.Translations.ReportSubtitle, context.Items2.Translations.ReportHeader, singles);
      FolderNode node; GroupCollection groups=new GroupCollection(); Measurement measurement;
      // Scanning backwards makes both the group order and the order within a group follow
      // descending record index. For example, with A at 0, B at 1 and A at 2, group A comes first
      // and holds index 2 then index 0, followed by B.
      for (int index=context.Project.Records.Count-1; index>=0; index--)
      { BrushTool item=(BrushTool)context.Project.Records.GetItem(index); if (item.GetKind()==302)
        { node=(FolderNode)context.Project.Records.GetItem(index);
          // Hidden nodes never reach a group, so they affect neither the row lists nor the
          // averages.
          if (!node.IsHidden)
          { measurement=new Measurement(node.Timestamp, node.Hour, 1, node.FirstCount+node.SecondCount+node.ThirdCount+node.FourthCount, node.Pressure, node.Temperature, DataSource.GetUnitName(node.UnitId), Strings.Get(83026), node.FlowRate, node.Position.Voltage, node.Position.Current, node.Position.Level.Power);
            // The Measurement above always has Minute set to 1, and its Second holds the sum of
            // the four counts. Grouping matches names with exact string equality.
            groups.AddToGroup(node.Name, measurement);
          }
        }
      }
      // Column 0 serves odd-numbered groups and column 1 serves even-numbered ones.
      ColumnRef oddColumn=builder.Table.Columns[0]; ColumnRef evenColumn=builder.Table.Columns[1];
      // rowIndex counts groups rather than table rows, and it starts at 1 so the first group uses
      // oddColumn. The filter below relies on every group holding at least one measurement, so the
      // two modes split the groups with no overlap.
      int rowIndex=1; if (singles)
      { groups.Groups=groups.Groups.Where(group => group.Measurements.Count==1).ToList();
      } else
      { groups.Groups=groups.Groups.Where(group => group.Measurements.Count>1).ToList();
      }
      foreach (ItemRecord record in groups.Groups)
      {
        // The name cell is written only on a group's first row.
        builder.AddRow(); if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, record.Name, oddColumn, 10); } else
        { builder.AddCell(CellKind2.Text, record.Name, evenColumn, 10); }

        // number restarts at 1 for each group. Every measurement after the first opens a new row
        // with an empty leading cell, so its values line up under the same cells as the first row.
        int number=1; foreach (Measurement entry in record.Measurements)
        { if (number>1)
          { builder.AddRow(); if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, "", oddColumn, 10); } else
            { builder.AddCell(CellKind2.Text, "", evenColumn, 10); }
          }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, number.ToString(), oddColumn, 5); } else
          { builder.AddCell(CellKind2.Number, number.ToString(), evenColumn, 5); }

          // Date and time go into one cell, joined by the text from Strings.Get(3306).
          if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, string.Concat(DisplayMetrics.FormatDate(entry.Timestamp), Strings.Get(3306), DisplayMetrics.FormatTime(entry.Timestamp)), oddColumn, 35); } else
          { builder.AddCell(CellKind2.Text, string.Concat(DisplayMetrics.FormatDate(entry.Timestamp), Strings.Get(3306), DisplayMetrics.FormatTime(entry.Timestamp)), evenColumn, 35); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Hour.ToString(), oddColumn, 7); } else
          { builder.AddCell(CellKind2.Number, entry.Hour.ToString(), evenColumn, 7); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Minute.ToString(), oddColumn, 7); } else
          { builder.AddCell(CellKind2.Number, entry.Minute.ToString(), evenColumn, 7); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Second.ToString(), oddColumn, 7); } else
          { builder.AddCell(CellKind2.Number, entry.Second.ToString(), evenColumn, 7); }

          // Every double value in a row uses the same format string, taken from Strings.Get(5506).
          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Pressure.ToString(Strings.Get(5506)), oddColumn, 12); } else
          { builder.AddCell(CellKind2.Number, entry.Pressure.ToString(Strings.Get(5506)), evenColumn, 12); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Temperature.ToString(Strings.Get(5506)), oddColumn, 10); } else
          { builder.AddCell(CellKind2.Number, entry.Temperature.ToString(Strings.Get(5506)), evenColumn, 10); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, entry.Unit, oddColumn, 20); } else
          { builder.AddCell(CellKind2.Text, entry.Unit, evenColumn, 20); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, entry.Status, oddColumn, 20); } else
          { builder.AddCell(CellKind2.Text, entry.Status, evenColumn, 20); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Flow.ToString(Strings.Get(5506)), oddColumn, 21); } else
          { builder.AddCell(CellKind2.Number, entry.Flow.ToString(Strings.Get(5506)), evenColumn, 21); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Voltage.ToString(Strings.Get(5506)), oddColumn, 17); } else
          { builder.AddCell(CellKind2.Number, entry.Voltage.ToString(Strings.Get(5506)), evenColumn, 17); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Current.ToString(Strings.Get(5506)), oddColumn, 17); } else
          { builder.AddCell(CellKind2.Number, entry.Current.ToString(Strings.Get(5506)), evenColumn, 17); }

          if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, entry.Power.ToString(Strings.Get(5506)), oddColumn, 22); } else
          { builder.AddCell(CellKind2.Number, entry.Power.ToString(Strings.Get(5506)), evenColumn, 22); }

          // Only the multi-measurement mode adds three more cells per row. The first row shows the
          // group averages, for example voltages 10 and 12 give 11. Later rows get three empty
          // cells, so every row in the group keeps the same cell count.
          if (!singles)
          { if (number==1)
            { if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, record.Voltage.ToString(Strings.Get(5506)), oddColumn, 17); } else
              { builder.AddCell(CellKind2.Number, record.Voltage.ToString(Strings.Get(5506)), evenColumn, 17); }

              if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, record.Current.ToString(Strings.Get(5506)), oddColumn, 17); } else
              { builder.AddCell(CellKind2.Number, record.Current.ToString(Strings.Get(5506)), evenColumn, 17); }

              if (rowIndex%2==1) { builder.AddCell(CellKind2.Number, record.Power.ToString(Strings.Get(5506)), oddColumn, 17); } else
              { builder.AddCell(CellKind2.Number, record.Power.ToString(Strings.Get(5506)), evenColumn, 17); }
            } else
            { if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, "", oddColumn, 17); } else
              { builder.AddCell(CellKind2.Text, "", evenColumn, 17); }

              if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, "", oddColumn, 17); } else
              { builder.AddCell(CellKind2.Text, "", evenColumn, 17); }

              if (rowIndex%2==1) { builder.AddCell(CellKind2.Text, "", oddColumn, 17); } else
              { builder.AddCell(CellKind2.Text, "", evenColumn, 17); }
            }
          }

          number++;
        }

        // This runs once per group, after all of its rows, so alternation switches per group and
        // not per row.
        rowIndex++;
      }
    }

  /// <summary>
  /// Plain holder for one reading; the parameterless constructor leaves every field at its default.
  /// </summary>
  internal sealed class Measurement
  { public System.DateTime Timestamp;
    public int Hour;
    public int Minute;
    public int Second;
    public double Pressure;
    public double Temperature;
    public string Unit;
    public string Status;
    public double Flow;
    public double Voltage;
    public double Current;
    public double Power;
    public Measurement()
    { }

    public Measurement(System.DateTime timestamp, int hour, int minute, int second, double pressure, double temperature, string unit, string status, double flow, double voltage, double current, double power)
    { Timestamp=timestamp; Hour=hour; Minute=minute; Second=second; Pressure=pressure; Temperature=temperature; Unit=unit; Status=status; Flow=flow; Voltage=voltage; Current=current; Power=power; }
  }
  /// <summary>
  /// Named group of readings. The constructor always starts the list with one entry, so a group
  /// created through GroupCollection is never empty.
  /// </summary>
  internal sealed class ItemRecord
  { public string Name;
    public List<Measurement> Measurements;
    public ItemRecord(string name, Measurement measurement)
    { Name=name; Measurements=new List<Measurement>(); Measurements.Add(measurement); }

    /// <summary>
    /// Recreates the list if it has been set to null. AddToGroup skips this method and adds to the
    /// list directly.
    /// </summary>
    public void AddMeasurement(Measurement measurement)
    { if (Measurements==null) { Measurements=new List<Measurement>(); }

      Measurements.Add(measurement);
    }

    /// <summary>
    /// Mean of Voltage over the list, recomputed on each access, and 0 when the list is null or
    /// empty.
    /// </summary>
    public double Voltage
    { get
      { double total=0; if (Measurements!=null)
        { if (Measurements.Count>0)
          { foreach (Measurement measurement in Measurements)
            { total+=measurement.Voltage; }

            total/=Measurements.Count;
          }
        }

        return total;
      }
    }

    /// <summary>
    /// Same averaging as Voltage, applied to Current.
    /// </summary>
    public double Current
    { get
      { double total=0; if (Measurements!=null)
        { if (Measurements.Count>0)
          { foreach (Measurement measurement in Measurements)
            { total+=measurement.Current; }

            total/=Measurements.Count;
          }
        }

        return total;
      }
    }

    /// <summary>
    /// Same averaging as Voltage, applied to Power.
    /// </summary>
    public double Power
    { get
      { double total=0; if (Measurements!=null)
        { if (Measurements.Count>0)
          { foreach (Measurement measurement in Measurements)
            { total+=measurement.Power; }

            total/=Measurements.Count;
          }
        }

        return total;
      }
    }
  }
  /// <summary>
  /// Keeps groups in insertion order in a list and finds them by linear search, so each add costs
  /// time proportional to the number of groups.
  /// </summary>
  internal sealed class GroupCollection
  { public List<ItemRecord> Groups;
    public GroupCollection()
    { Groups=new List<ItemRecord>(); }

    /// <summary>
    /// Adds to the first group whose name matches, or else appends a new group. Through this method
    /// no two groups can share a name.
    /// </summary>
    public void AddToGroup(string name, Measurement measurement)
    { bool found=false; for (int index=0; index<Groups.Count; index++)
      { if (Groups[index].Name==name)
        { Groups[index].Measurements.Add(measurement); found=true; break; }
      }

      if (!found)
      { Groups.Add(new ItemRecord(name, measurement)); }
    }
  }
  }
  /// <summary>
  /// Compares EntryHandle values in ascending order of Index.
  /// </summary>
  public sealed class RecordComparer: System.Collections.Generic.IComparer<EntryHandle>
  { public RecordComparer()
    { }

    /// <summary>
    /// The method is an explicit interface implementation, so it can only be called through
    /// IComparer&lt;EntryHandle&gt;. It returns -1, 1 or 0, and equal indexes give 0.
    /// </summary>
    int System.Collections.Generic.IComparer<EntryHandle>.Compare(EntryHandle x, EntryHandle y)
    { if (x.Index<y.Index)
      { return -1; }

      if (x.Index>y.Index)
      { return 1; }

      return 0;
    }
  }
}
