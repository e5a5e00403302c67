/*
 * Copies typed records from a source stream to a target stream, clearing each record's Timestamp
 * or RecordId field on the way. A caller-owned maxId, passed by ref, is raised through KeepMaximum
 * so that after a run of handlers it holds the highest identifier seen. LoadSource reads a data
 * file and merges new, non-deleted entries of record type 300 into Project.Entries. Marked
 * resources are counted and then exported under a progress dialog. AddEntry and AddId buffer
 * values until Flush hands them to Aggregator and Project over the connection and empties both
 * buffers.
 */
using App;

namespace App {
    public sealed partial class DataImporter {

        /// <summary>
        /// Each ApplyRecordType handler follows the same pattern: build an empty record, load it
        /// from source at offset, zero a stamp field, write it to target, then fold its identifier
        /// into maxId; version and size are passed on only where the record's Load takes them.
        /// </summary>
        private void ApplyRecordType01(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            PointEntry record = new PointEntry();
            record.Load(source, offset, version);
            // The timestamp is zeroed before Save, so the copy written to target carries 0 rather
            // than the source value.
            record.Timestamp = 0L;
            record.Save(target);
            // maxId is only ever raised, so calling handlers in any order still leaves the largest
            // Id; for example, Ids 4, 9, 2 end with maxId 9.
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType02(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            CircleEntry record = new CircleEntry();
            // This record type's Load takes no version, so the version argument, like size, goes
            // unused here.
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType03(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            NameRecord record = new NameRecord();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType04(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Record04 record = new Record04();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType05(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            EntryEventArgs record = new EntryEventArgs();
            record.Load(source, offset, version);
            record.Timestamp = 0L;
            // An angle above π is brought down by one full turn (2π); for example, 4.0 becomes 4.0
            // − 6.283 = −2.283, while an angle of exactly π is left as it is.
            bool flag1 = record.Orientation.Angle > System.Math.PI;
            if (flag1) {
                record.Orientation.Angle = record.Orientation.Angle - 6.283185307179586;
                // Only a record whose angle was changed is also saved to this.connection, and that
                // save happens before the write to target; an unchanged record goes only to
                // target.
                record.Save(this.connection);
            }
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType06(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            ListRecord record = new ListRecord();
            record.Load(source, offset, version);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType07(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Record07 record = new Record07();
            record.Load(source, offset, version);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType08(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            PageRecord record = new PageRecord();
            record.Load(source, offset, version);
            // Types 08, 09, 12 and 13 clear RecordId instead of Timestamp.
            record.RecordId = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType09(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            FolderNode record = new FolderNode();
            record.Load(source, offset, version);
            record.RecordId = 0L;
            bool flag1 = record.Orientation.Angle > System.Math.PI;
            if (flag1) {
                // The same over-π adjustment as type 05, with the extra save to this.connection
                // happening only when the angle changed.
                record.Orientation.Angle = record.Orientation.Angle - 6.283185307179586;
                record.Save(this.connection);
            }
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType10(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            FileNode record = new FileNode();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType11(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            LinkNode record = new LinkNode();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        /// <summary>
        /// Unlike the other record handlers, this one never calls KeepMaximum, so type 12 records
        /// leave maxId unchanged.
        /// </summary>
        private void ApplyRecordType12(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            PassRecord record = new PassRecord();
            record.Load(source, offset, version);
            record.RecordId = 0L;
            record.Save(target);
        }

        private void ApplyRecordType13(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            MarketSnapshot record = new MarketSnapshot();
            // Load and Save both take the stream's record size here, and maxId is raised from the
            // Channel value rather than an Id.
            record.Load(source, offset, size);
            record.RecordId = 0L;
            record.Save(target, size);
            this.KeepMaximum((uint)record.Channel, ref maxId);
        }

        private void ApplyRecordType14(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            // Loads into the shared Project.Header rather than a new object, so each type 14
            // record overwrites the header; maxId is not touched.
            this.Project.Header.Load(source, offset, version);
            this.Project.Header.Timestamp = 0L;
            this.Project.Header.Save(target);
        }

        private void ApplyRecordType15(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Record15 record = new Record15();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType16(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Record16 record = new Record16();
            record.Load(source, offset);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType17(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            // Any exception from constructing, loading, saving or reading LastId is caught and
            // discarded, which skips the remaining steps for that record; if it fails before
            // KeepMaximum, maxId keeps its earlier value.
            PendingAction record = null;
            try {
                record = new PendingAction(this, "");
                record.Load(source, offset, version);
                record.Timestamp = 0L;
                record.Save(target);
                this.KeepMaximum(record.LastId, ref maxId);
            } catch {
            }
        }

        private void ApplyRecordType18(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            // Size-based records are constructed with the record size and loaded with it, rather
            // than with the version.
            CircularMotionState record = new CircularMotionState(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType19(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            PrimaryRecordBase record = new PrimaryRecordBase(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType20(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            AmountRecord record = new AmountRecord(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType21(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            StraightTrackSegment record = new StraightTrackSegment(size);
            // Track segment types use ReadSegment and WriteSegment in place of Load and Save, but
            // keep the same zero-then-write order.
            record.ReadSegment(source, offset, size);
            record.Timestamp = 0L;
            record.WriteSegment(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType22(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            CurvedTrackSegment record = new CurvedTrackSegment(size);
            record.ReadSegment(source, offset, size);
            record.Timestamp = 0L;
            record.WriteSegment(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType23(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            ShiftedSegment record = new ShiftedSegment(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType24(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            ImageHandle record = new ImageHandle(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType25(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            // The second constructor argument is fixed at 0u for both Track and Marker.
            Track record = new Track(size, 0u);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType26(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Marker record = new Marker(size, 0u);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType27(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Record27 record = new Record27(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        private void ApplyRecordType28(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            SampleRecord record = new SampleRecord(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            // SampleRecord is written with Flush, and its Version value, not an Id, is what raises
            // maxId.
            record.Flush(target);
            this.KeepMaximum(record.Version, ref maxId);
        }

        private void ApplyRecordType29(long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId) {
            Link record = new Link(size);
            record.Load(source, offset, size);
            record.Timestamp = 0L;
            record.Save(target);
            this.KeepMaximum(record.Id, ref maxId);
        }

        /// <summary>
        /// Raises maximum to value only when value is strictly greater; for example, value 7 with
        /// maximum 5 gives 7, while value 5 with maximum 5 leaves it at 5.
        /// </summary>
        private void KeepMaximum(uint value, ref uint maximum) {
            bool flag1 = value > maximum;
            if (flag1) {
                maximum = value;
            }
        }

        public void LoadSource() {
            // The project is cleared even when no file name is set or the file is missing, so a
            // failed lookup still leaves Project empty.
            this.Project.Reset();
            bool flag1 = this.FirstStage.FileName.Length > 0;
            if (flag1) {
                // The folder and file name are joined by plain concatenation, so DataFolder must
                // already end with a path separator.
                string path1 = NavigationForm.Configuration.DataFolder + this.FirstStage.FileName;
                bool flag2 = System.IO.File.Exists(path1);
                if (flag2) {
                    this.Project.Reset();
                    IPathStream stream = new IPathStream(DataImporter.DefaultChunkSize);
                    stream.Opened += new OpenedHandler(this.OnStreamOpened);
                    stream.Closed += new ClosedHandler(this.OnStreamClosed);
                    bool flag3 = stream.Open(path1, false);
                    if (flag3) {
                        try {
                            // ReadFirst positions the stream on its first record; the loop then
                            // reads Offset, Version and Size from the current record before
                            // ReadNext moves on.
                            bool started = stream.ReadFirst();
                            while (!stream.AtEnd()) {
                                short recordType = stream.RecordType;
                                // Only records of type 300 are merged; every other record type in
                                // the file is stepped over.
                                if (recordType == 300) {
                                    this.ProcessRecord(stream, stream.Offset, stream.Version, stream.Size);
                                }
                                bool advanced = stream.ReadNext();
                            }
                        } catch (System.Exception ex) {
                            // The first exception ends the whole read and is logged with its
                            // message; records merged before it stay in Project.
                            Logger.Write(Strings.Get(57531) + DisplayMetrics.ErrorSeparator + ex.Message);
                        } finally {
                            // Close runs whether the loop ends normally or throws, which closes
                            // the stream through the handlers attached above.
                            stream.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The size argument is not used; the entry is loaded from offset and version alone.
        /// </summary>
        private void ProcessRecord(IPathStream stream, long offset, ushort version, uint size) {
            EntryEventArgs entry = new EntryEventArgs();
            entry.Load(stream, offset, version);
            bool flag1 = !entry.IsDeleted;
            if (flag1) {
                // An entry whose Key already matches one in Project is skipped, so re-importing
                // the same file adds no duplicates.
                bool flag2 = !this.Project.TryFind(entry.Key, false, true, out EntryEventArgs existing);
                if (flag2) {
                    // New entries lose their source identity: Timestamp and Id become 0, and they
                    // take the default style, the dataset's current phase, the Imported kind and a
                    // modified flag.
                    entry.Timestamp = 0L;
                    entry.Id = 0u;
                    entry.Style = DisplayMetrics.DefaultStyle;
                    entry.Phase = this.Dataset.Phase;
                    entry.IsModified = true;
                    entry.Kind = FilterKind.Imported;
                    // Inserting at index 0 puts each new entry at the head of the list, so entries
                    // A then B read from the file end up in the order B, A.
                    this.Project.Entries.Insert(0, entry);
                }
            }
        }

        private void CountMarkedItems() {
            int markedCount = 0;

            int index = 0;
            // Only items that are ResourceBase and marked are counted; other item types are
            // ignored.
            while (index < this.Items.Count) {
                bool flag1 = this.Items.GetItem(index) is ResourceBase;
                if (flag1) {
                    ResourceBase resource = (ResourceBase)this.Items.GetItem(index);
                    bool flag2 = resource.IsMarked;
                    if (flag2) {
                        markedCount++;
                    }
                }
                index++;
            }
            bool flag3 = markedCount > 0;
            if (flag3) {
                // The export runs under a progress form only when at least one item is marked, and
                // the form's result is not used.
                bool flag4 = ProgressForm.Run(NavigationForm.MainWindow, "", new WorkCallback(this.ExportMarkedItems), "");
            }
        }

        private void ExportMarkedItems(ProgressForm progress, object state) {
            System.Windows.Forms.Cursor current = System.Windows.Forms.Cursor.Current;
            // The previous cursor is saved so the finally block can restore it even if an export
            // throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                int index = 0;
                while (index < this.Items.Count) {
                    bool flag1 = this.Items.GetItem(index) is ResourceBase;
                    if (flag1) {
                        ResourceBase resource = (ResourceBase)this.Items.GetItem(index);
                        bool flag2 = resource.IsMarked;
                        if (flag2) {
                            progress.SetStatus(Strings.Get(57586) + DisplayMetrics.ItemSeparator + System.IO.Path.GetFileName(resource.FilePath));
                            // DoEvents lets the form repaint the new status text before the
                            // blocking Export call starts.
                            System.Windows.Forms.Application.DoEvents();
                            resource.Export(new ProgressCallback(progress.ReportProgress));
                        }
                    }
                    index++;
                }
            } catch (System.Exception ex) {
                // An exception from any item stops the loop, so later marked items are not
                // exported; the error is logged with its message.
                Logger.Write(Strings.Get(16805) + DisplayMetrics.ErrorSeparator + ex.Message);
            } finally {
                System.Windows.Forms.Cursor.Current = current;
            }
        }

        public void RemoveFile(string filename) {
            // Builds a GpsReportWriter over this importer and writes its output to filename.
            GpsReportWriter writer = new GpsReportWriter(this);
            writer.Save(filename);
        }

        public void DeleteFileCallback(ProgressDialog sender, object arg) {
            // arg must be a string path, or the cast throws before anything is imported.
            string path = (string)arg;
            GpsReportWriter writer = new GpsReportWriter(this);
            writer.Import(path);
            // The file is deleted only after Import returns; if Import throws, the file stays
            // where it is.
            System.IO.File.Delete(path);
        }

        public void AddEntry(uint height, Point2D point) {
            PendingEntry entry;
            entry = default(PendingEntry);
            entry.Id = height;
            entry.Position = point;
            // The entry is only buffered in pendingEntries; nothing reaches the connection until
            // Flush.
            int index = this.pendingEntries.Add(entry);
        }

        public void AddId(uint height) {
            // The value is appended to eventLog and, like pending entries, is handed on only by
            // Flush.
            int index = this.eventLog.Add(height);
        }

        public void Flush() {
            // When both buffers are empty, Flush does nothing and neither Aggregator nor Project
            // is called.
            bool flag1 = this.pendingEntries.Count > 0 || this.eventLog.Count > 0;
            if (flag1) {
                // Aggregator is flushed before Project, and both buffers are cleared only after
                // both calls return, so an exception from either leaves the buffered data in
                // place.
                this.Aggregator.Flush(this.connection, this);
                this.Project.Flush(this.connection, this);
                this.pendingEntries.Clear();
                this.eventLog.Clear();
            }
        }
    }
}
