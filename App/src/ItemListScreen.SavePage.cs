/*
 * SavePage saves the current page as three linked objects: an entry, a page record and a snapshot.
 * It gets the entry's values from a Snapshot provider, which is started with the context's file
 * name and the anchor point. When confirmation is on, it asks the user through a dialog first.
 * Each object is stored in context.Storage and then inserted at the front of its project list.
 */
namespace App {
    internal sealed partial class ItemListScreen : ScreenBase {

        private bool SavePage() {
            // The provider is created on first use and reused by later saves.
            if (valueProvider == null) {
                valueProvider = new Snapshot(context);
            }
            string fileName = context.GetFileName();
            string additionalFileNames = "";
            valueProvider.Begin(fileName, additionalFileNames, anchorPoint);
            // If ConfirmSave is off, the dialog is skipped and saving goes ahead. If it is on,
            // anything but OK returns false and stores nothing.
            if (!context.Chat.ConfirmSave || NavigationForm.ShowEntry(valueProvider) == System.Windows.Forms.DialogResult.OK) {
                EntryEventArgs args = new EntryEventArgs();
                valueProvider.Fill(ref args);
                EntryEventArgs line;
                // Only on the path without confirmation is a name that TryFindEntry finds replaced
                // with one from MakeUniqueName.
                if (!context.Chat.ConfirmSave) {
                    if (context.Project.TryFindEntry(args.Name, true, true, out line)) {
                        args.Name = context.MakeUniqueName(args.Name);
                    }
                }
                // Position is set only when isDirty is true; otherwise HasPosition is false and
                // Position keeps whatever Fill gave it.
                args.HasPosition = isDirty;
                if (isDirty) {
                    args.Position = anchorPoint;
                }
                args.IsHidden = false;
                args.Filter = FilterKind.Standard;
                args.Store(context.Storage);
                // Inserting at index 0 puts the newest entry first, and the record and snapshot
                // lists below follow the same order.
                context.Project.Entries.Insert(0, args);
                valueProvider.Commit(args);
                PageRecord args2 = new PageRecord();
                args2.DatasetId = context.Dataset.Id;
                args2.ChannelName = context.Channel.Name;
                args2.BaseMeasure = Context.Instrument.Settings.BaseMeasure;
                args2.Left = left;
                args2.PointerY = pointerY;
                args2.LastMeasure = lastMeasure;
                args2.ChannelCode = context.Channel.Code;
                args2.Offset = context.Channel.Offset;
                args2.Constant = context.Channel.Constant;
                args2.Choices = context.Channel.Choices;
                // These fields are copied from the entry, so the record gets the name after any
                // renaming.
                args2.Name = args.Name;
                args2.Code = args.Code;
                args2.Description = args.Description;
                args2.Position = args.Position;
                args2.Channel = args.Channel;
                args2.Timestamp = GetRecordTime();
                args2.Mode = Context.Instrument.Settings.Mode;
                args2.State = StateKind.Active;
                args2.Precision = (short)Context.Instrument.Precision;
                args2.Unit = (short)(int)SymbolFormatter.GetUnit(Context.Instrument);
                args2.Format = SymbolFormatter.GetFormat(Context.Instrument);
                args2.Label = SymbolFormatter.GetLabel(Context);
                args2.CorrectionPpm = GeodeticMath.ComputeCorrectionPpm(true, Context.Instrument.Settings.BaseMeasure, context.Chat.Temperature, context.Chat.Pressure);
                args2.Save(context.Storage);
                context.Project.Records.Insert(0, args2);
                context.Items2.Current.LastEntryName = args.Name;
                MarketSnapshot snapshot = new MarketSnapshot();
                // If itemSource matches none of these three modes, Kind keeps its default value.
                if (itemSource == RenderMode.Filled) {
                    snapshot.Kind = MessageCode.Filled;
                }
                else if (itemSource == RenderMode.Outline) {
                    snapshot.Kind = MessageCode.Outline;
                }
                else if (itemSource == RenderMode.Normal) {
                    snapshot.Kind = MessageCode.Normal;
                }
                snapshot.Symbol = args.Name;
                snapshot.Bid = args.Position;
                snapshot.Low = scale;
                snapshot.Open = currentMeasure.Value;
                snapshot.Ask = backupPath;
                snapshot.Save(context.Storage, 0u);
                context.Project.Snapshots.Insert(0, snapshot);
                return true;
            }
            return false;
        }
    }
}
