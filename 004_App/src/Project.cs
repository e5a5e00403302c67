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
        private readonly RecordList points = new RecordList();
        private readonly RecordList records = new RecordList();
        private readonly RecordList layers = new RecordList();
        private readonly RecordList items = new RecordList();
        private readonly RecordList batches = new RecordList();
        private readonly RecordList snapshots = new RecordList();
        private readonly RecordList measurements = new RecordList();
        private readonly RecordList messages = new RecordList();
        private readonly RecordList selections = new RecordList();

        public RecordList Entries { get { return this.entries; } }
        public RecordList c2cacd4fcdbdc8b6ef56a130bfe8b4793 { get { return this.entries; } }
        public RecordList Points { get { return this.points; } }
        public RecordList Records { get { return this.records; } }
        public RecordList Layers { get { return this.layers; } }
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

        /// <summary>Takes record out of every list.</summary>
        public void Delete(object record)
        {
            foreach (RecordList list in this.Lists())
            {
                list.Remove(record);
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
            this.IsModified = false;
        }

        public void Close()
        {
            this.Reset();
        }

        private RecordList[] Lists()
        {
            return new RecordList[] { this.entries, this.points, this.records, this.layers, this.items, this.batches, this.snapshots, this.measurements, this.messages, this.selections };
        }
    }
}
