/*
 * Turns a user's choice into a new list record for the current dataset, either from a dialog or
 * from an existing batch of path segments. ShowItemPrompt offers two options: the first opens
 * PromptDialog and hands its item and optional name to SubmitItem, and the other runs
 * ShowSelectionPrompt. ShowSelectionPrompt picks an object through FindCandidates and passes it to
 * SubmitBatch. SubmitBatch builds a record with CreateRecord, copies each segment into it, writes
 * it, then removes the batch from whichever list holds it. Every helper shares the session,
 * document and output and redraws after each change.
 */
namespace App {
  using System;
  using System.Collections;
  using System.Windows.Forms;

  public sealed partial class CoordinateEditor : ScreenBase {

    /// <summary>
    /// The second character of the name picks the symbol: "XP1" gets the point symbol, "XT1" the
    /// text symbol, and "XA1" the default. The record is added to the project's records and
    /// attached to the session before it is returned.
    /// </summary>
    private ListRecord CreateRecord(string item, string name) {
      ListRecord record = new ListRecord();
      record.DatasetId = session.Dataset.Id;
      record.Item = item;
      record.State = ConnectionState2.Created;
      record.Name = name;
      // This guards the index, so an empty or one-character name, such as the empty name passed
      // when no name is entered, never assigns a symbol here.
      if (name.Length >= 2) {
        if (name[1] == 'P') {
          record.Symbol = session.Filter.Lookup(KeyNames.PointSymbol);
        } else if (name[1] == 'T') {
          record.Symbol = session.Filter.Lookup(KeyNames.TextSymbol);
        } else {
          record.Symbol = KeyNames.DefaultSymbol;
        }
        // A negative result from either lookup falls back to the default symbol.
        if (record.Symbol < 0) {
          record.Symbol = KeyNames.DefaultSymbol;
        }
      }
      session.Project.Records.Add((object)record);
      session.Attach(record);
      return record;
    }

    private void ExecuteBatch(Batch batch) {
      batch.Finish();
      batch.Write(session.Output);
      batch.Refresh(session, document, UpdateMode.Draw);
    }

    /// <summary>
    /// Recalculates before marking the record completed and writing it, so the output carries the
    /// computed values.
    /// </summary>
    private void ExecuteRecord(ListRecord record) {
      record.Recalculate();
      record.Completed = true;
      record.Write(session.Output);
      record.Refresh(session, document, UpdateMode.Draw);
    }

    /// <summary>
    /// Unlike AddNamedFieldValue, this recalculates the batch after each added segment.
    /// </summary>
    private void AddFieldValue(Batch batch, Point2D center, double radius, uint flags) {
      PathSegment segment = new PathSegment();
      segment.Center = center;
      segment.Radius = radius;
      segment.Flags = flags;
      batch.Add(segment);
      batch.Recalculate();
      batch.Refresh(session, document, UpdateMode.Draw);
    }

    private void AddNamedFieldValue(ListRecord record, string label, Point2D center, double radius, uint flags) {
      NamedFieldValue value = new NamedFieldValue();
      value.Label = label;
      value.Description = "";
      value.Center = center;
      value.Radius = radius;
      value.Flags = flags;
      // No recalculation here; SubmitBatch finishes and executes the record once all values are
      // added.
      record.Add(value);
      record.Refresh(session, document, UpdateMode.Draw);
    }

    /// <summary>
    /// Undoes the last segment. With three segments, two remain and are redrawn. With one, the
    /// batch becomes empty, so it is removed from the aggregator, detached, and the caller's
    /// reference is cleared through ref.
    /// </summary>
    private void ReleaseBatch(ref Batch batch) {
      if (batch != null) {
        // The old shape is erased before the change so it does not stay on screen.
        batch.Refresh(session, document, UpdateMode.Erase);
        if (batch.Segments.Count > 0) {
          batch.Segments.RemoveAt(batch.Segments.Count - 1);
        }
        if (batch.Segments.Count > 0) {
          batch.Refresh(session, document, UpdateMode.Draw);
          return;
        }
        int index = session.Aggregator.Batches.IndexOf((object)batch);
        if (index >= 0) {
          session.Aggregator.Batches.RemoveAt(index);
        }
        session.Detach(batch);
        batch = null;
      }
    }

    private void ShowItemPrompt() {
      string title = resourceStrings[208];
      string message = resourceStrings[21];

      int choice;
      PromptDialog dialog;
      string[] options = new string[2];
      options[0] = resourceStrings[209];
      options[1] = resourceStrings[210];
      // A negative choice does nothing; 0 takes the interactive path, and any other value takes
      // the selection path.
      choice = Logger.Choose(title, message, options);

      if (choice >= 0) {
        if (choice == 0) {
          //Interactive mode
          dialog = new PromptDialog(session);
          if (NavigationForm.ShowModal(dialog) == DialogResult.OK) {
            // The record name is passed only in the with-name input mode; otherwise an empty name
            // is sent.
            if (NavigationForm.Options.InputMode == ResourceStrings.WithName) {
              SubmitItem(
                  301,	//FillTable
                  true,	//b_DefaultAction
                  dialog.Item,	//Item of Table
                  dialog.RecordName);			//Name
            }
            else {
              SubmitItem(
                301,	//FillTable
                true,	//b_DefaultAction
                dialog.Item,	//Item of Table
                "");			//Name
            }
          }
          // The dialog is disposed whether or not it returned OK.
          dialog.Dispose();
        }
        else {
          ShowSelectionPrompt();
        }
      }
    }

    private void SubmitBatch(short command, bool defaultAction, string item, string name, Batch batch) {
      ListRecord record = null;
      PathSegment segment;
      EntryEventArgs entry = null;
      string label = "";
      record = CreateRecord(item, name);
      for (int k = 0; k < batch.Segments.Count; k++) {
        segment = (PathSegment)batch.Segments.GetAt(k);
        label = "";
        // A segment whose flags have no project entry keeps an empty label.
        if (session.Project.TryGetEntry(segment.Flags, out entry)) {
          label = entry.Text;
        }
        AddNamedFieldValue(record, label, segment.Center, 0, segment.Flags);
      }
      record.Finish();
      ExecuteRecord(record);
      // A batch on the project's default layer is held in the project's batch list; any other
      // batch is held in the aggregator's list.
      if (batch.Layer == session.Project.DefaultLayer) {
        int projectIndex = session.Project.Batches.IndexOf((object)batch);
        if (projectIndex >= 0) {
          session.Project.Batches.RemoveAt(projectIndex);
        }
      } else {
        int aggregatorIndex = session.Aggregator.Batches.IndexOf((object)batch);
        if (aggregatorIndex >= 0) {
          session.Aggregator.Batches.RemoveAt(aggregatorIndex);
        }
      }
      batch.WriteId(session.Output);
      session.Detach(batch);
      batch = null;
    }

    private void ShowSelectionPrompt() {
      double x, y;
      //Select existing object
      Measurement measurement;
      int[] types = new int[] { 205 };
      // The results list is reused across calls and cleared before each search.
      if (results == null)
        results = new ArrayList();
      else
        results.Clear();
      if (FindCandidates("", true, true, types, results, out x, out y, out measurement) > 0) {
        BrushTool tool;
        Batch batch;
        // Only the first candidate is used.
        tool = (BrushTool)results[0];
        tool.CopyMainTextPoint = false;
        // Erasing and then marking redraws the chosen object as highlighted while the dialog is
        // open.
        tool.Refresh(session, document, UpdateMode.Erase);
        tool.Refresh(session, document, UpdateMode.Mark);

        batch = (Batch)tool;
        PromptDialog dialog = new PromptDialog(session, batch);

        if (NavigationForm.ShowModal(dialog) == DialogResult.OK) {
          if (NavigationForm.Options.InputMode == ResourceStrings.WithName) {
            SubmitBatch(
             301,				//FillTable
                true,				//b_DefaultAction 
                dialog.Item, //Item
                dialog.RecordName,//Name
                batch);
          } else {
            SubmitBatch(
                301,				//FillTable
                true,				//b_DefaultAction 
                dialog.Item, //Item
                "",//Name
                batch);
          }
        }
        dialog.Dispose();
      }
    }
  }
}
