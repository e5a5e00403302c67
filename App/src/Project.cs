using System;

namespace App
{
    /// <summary>
    /// The records of the open drawing (DataImporter.Project), one list per kind, newest first,
    /// with the drawing's id and its default and active layers. DataImporter.Aggregator is a
    /// second one that collects the records still to be written. The drawing file reads and
    /// writes them.
    /// </summary>
    public sealed partial class Project
    {
        private readonly RecordList entries = new RecordList();
        private readonly RecordList records = new RecordList();
        private readonly RecordList items = new RecordList();
        private readonly RecordList batches = new RecordList();
        private readonly RecordList snapshots = new RecordList();
        private readonly RecordList measurements = new RecordList();
        private readonly RecordList messages = new RecordList();
        private readonly RecordList selections = new RecordList();
        // The entries taken out of the lists since the last Flush, which writes the deleted ones.
        private readonly RecordList removed = new RecordList();

        public RecordList Entries { get { return this.entries; } }
        public RecordList c2cacd4fcdbdc8b6ef56a130bfe8b4793 { get { return this.entries; } }
        /// <summary>The entries are the drawing's points (record 300), those the map's tools make
        /// (its layers) too, as the drawing reads them back: one list under all three names.</summary>
        public RecordList Points { get { return this.entries; } }
        public RecordList Records { get { return this.records; } }
        public RecordList Layers { get { return this.entries; } }
        public RecordList Items { get { return this.items; } }
        public RecordList Batches { get { return this.batches; } }
        public RecordList Snapshots { get { return this.snapshots; } }
        public RecordList Measurements { get { return this.measurements; } }
        public RecordList Messages { get { return this.messages; } }

        /// <summary>The records the user has selected.</summary>
        public RecordList Selections { get { return this.selections; } }

        /// <summary>The drawing's id; records of other drawings carry another.</summary>
        public uint Id { get; set; }

        /// <summary>The layer new records go to, and the one being edited.</summary>
        public uint DefaultLayer { get; set; }
        public uint ActiveLayer { get; set; }

        /// <summary>Set when a record changed since the drawing was written.</summary>
        public bool IsModified { get; private set; }

        public void MarkModified()
        {
            this.IsModified = true;
        }

        /// <summary>Takes record out of every list; an entry is kept for Flush, which writes it
        /// deleted when its id was queued (DataImporter.AddId).</summary>
        public void Delete(object record)
        {
            foreach (RecordList list in this.Lists())
            {
                list.Remove(record);
            }
            if (record is EntryEventArgs)
            {
                this.removed.Add(record);
            }
            this.IsModified = true;
        }

        /// <summary>Empties every list.</summary>
        public void Reset()
        {
            foreach (RecordList list in this.Lists())
            {
                list.Clear();
            }
            this.removed.Clear();
            this.IsModified = false;
        }

        /// <summary>A screen is done with the project: the records stay for the drawing, which
        /// writes them when it is saved, and the selection for the next screen (the stake-out
        /// opens on the points picked on the points screen).</summary>
        public void Close()
        {
        }

        // Finding records by name: in any case when ignoreCase is set; one marked deleted is
        // passed over when skipDeleted is set.

        /// <summary>The point named name.</summary>
        public bool TryFindPoint(string name, bool ignoreCase, bool skipDeleted, out EntryEventArgs point)
        {
            return Find(this.entries, name, ignoreCase, skipDeleted, out point);
        }

        /// <summary>The entry named name.</summary>
        public bool TryFindEntry(string name, bool ignoreCase, bool skipDeleted, out EntryEventArgs entry)
        {
            return Find(this.entries, name, ignoreCase, skipDeleted, out entry);
        }

        /// <summary>The layer named name.</summary>
        public bool FindLayer(string name, bool ignoreCase, bool skipDeleted, out EntryEventArgs layer)
        {
            return Find(this.entries, name, ignoreCase, skipDeleted, out layer);
        }

        /// <summary>The point, or else the entry, named name.</summary>
        public bool TryFindByName(string name, bool ignoreCase, bool skipDeleted, out EntryEventArgs entry)
        {
            return this.TryFindPoint(name, ignoreCase, skipDeleted, out entry) || this.TryFindEntry(name, ignoreCase, skipDeleted, out entry);
        }

        private static bool Find(RecordList list, string name, bool ignoreCase, bool skipDeleted, out EntryEventArgs found)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (object item in list)
            {
                EntryEventArgs candidate = item as EntryEventArgs;
                if (candidate != null && string.Equals(candidate.Name, name, comparison) && !(skipDeleted && candidate.IsDeleted))
                {
                    found = candidate;
                    return true;
                }
            }
            found = null;
            return false;
        }

        private RecordList[] Lists()
        {
            return new RecordList[] { this.entries, this.records, this.items, this.batches, this.snapshots, this.measurements, this.messages, this.selections };
        }
    }
}
