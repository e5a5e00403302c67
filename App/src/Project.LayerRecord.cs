using System;

namespace App
{
    /// <summary>
    /// The project as a layer of the drawing (record 105: the layer's fields, then the drawing's
    /// id and its default and active layers), its header record (350), and the finding and
    /// writing of its entries.
    /// </summary>
    public sealed partial class Project : Widget
    {
        private ProjectRecord record = new ProjectRecord();

        public Project() : base(null, "")
        {
        }

        public Project(DataImporter importer, string key) : base(importer, key)
        {
        }

        protected override short RecordType { get { return 105; } }

        /// <summary>The drawing's header record.</summary>
        public ProjectRecord Record { get { return this.record; } set { this.record = value ?? new ProjectRecord(); } }
        public ProjectRecord Header { get { return this.record; } set { this.Record = value; } }

        protected override void ReadFields(IPathStream stream, ushort version)
        {
            this.Id = stream.ReadUInt32();
            this.DefaultLayer = stream.ReadUInt32();
            this.ActiveLayer = stream.ReadUInt32();
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteUInt32(this.Id);
            stream.WriteUInt32(this.DefaultLayer);
            stream.WriteUInt32(this.ActiveLayer);
        }

        /// <summary>The entry named key (in any case when ignoreCase is set); one marked deleted
        /// counts only when skipDeleted is clear.</summary>
        public bool TryFind(string key, bool ignoreCase, bool skipDeleted, out EntryEventArgs entry)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (object item in this.Entries)
            {
                EntryEventArgs candidate = item as EntryEventArgs;
                if (candidate != null && string.Equals(candidate.Key, key, comparison) && !(skipDeleted && candidate.IsDeleted))
                {
                    entry = candidate;
                    return true;
                }
            }
            entry = null;
            return false;
        }

        /// <summary>The observation with the id.</summary>
        public bool TryGetEntry(uint id, out PageRecord entry)
        {
            foreach (object item in this.Measurements)
            {
                PageRecord candidate = item as PageRecord;
                if (candidate != null && candidate.Id == id)
                {
                    entry = candidate;
                    return true;
                }
            }
            entry = null;
            return false;
        }

        /// <summary>
        /// Writes what the importer has queued: the entries whose ids were deleted (AddId) are
        /// marked deleted, written and taken out of the lists; the entries given a new position
        /// (AddEntry) take it; then every entry that is new or changed is written.
        /// </summary>
        public void Flush(IPathStream stream, DataImporter importer)
        {
            object[] candidates = new object[this.Entries.Count + this.removed.Count];
            this.Entries.CopyTo(candidates, 0);
            this.removed.CopyTo(candidates, this.Entries.Count);
            this.removed.Clear();
            foreach (uint id in importer.eventLog)
            {
                foreach (object item in candidates)
                {
                    EntryEventArgs entry = item as EntryEventArgs;
                    if (entry != null && entry.Id == id)
                    {
                        entry.IsDeleted = true;
                        entry.Save(stream);
                        this.Delete(entry);
                    }
                }
            }
            foreach (PendingEntry pending in importer.pendingEntries)
            {
                foreach (object item in this.Entries)
                {
                    EntryEventArgs entry = item as EntryEventArgs;
                    if (entry != null && entry.Id == pending.Id)
                    {
                        entry.Position = pending.Position;
                        entry.IsModified = true;
                    }
                }
            }
            foreach (object item in this.Entries)
            {
                EntryEventArgs entry = item as EntryEventArgs;
                if (entry != null && (entry.IsModified || entry.Timestamp == 0L))
                {
                    entry.Save(stream);
                }
            }
        }
    }
}
