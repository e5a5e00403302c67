using System.Collections;

namespace App
{
    /// <summary>A list of the drawing's layers (or of other items), read by index.</summary>
    public abstract partial class WidgetBase
    {
        private readonly ArrayList items = new ArrayList();

        public int Count { get { return this.items.Count; } }

        public object GetItem(int index)
        {
            return this.items[index];
        }

        public int Add(object item)
        {
            return this.items.Add(item);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public virtual void Refresh()
        {
        }
    }

    /// <summary>
    /// A layer of the drawing: a named part (Key) of some kind, shown or hidden, kept as one
    /// record that starts with
    /// <code>u32 layer id, i16 kind, string key, bool visible</code>
    /// and goes on with what the kind keeps (WriteFields). Timestamp is the record's position in
    /// the file: 0 until the layer is written, so the next write makes a record.
    /// </summary>
    public abstract partial class Widget
    {
        protected DataImporter importer;
        protected string category;
        protected long startTick;
        protected int layerKind;
        protected bool visible = true;

        /// <summary>The layer's id in the drawing (0 until it is written).</summary>
        public uint Id2;

        public string Key;

        protected Widget(DataImporter importer, string key) : this(importer, key, "")
        {
        }

        protected Widget(DataImporter importer, string key, string category)
        {
            this.importer = importer;
            this.Key = key ?? "";
            this.category = category ?? "";
        }

        /// <summary>The record type the layer is kept under.</summary>
        protected abstract short RecordType { get; }

        protected virtual ushort RecordVersion { get { return 1; } }

        public bool Visible { get { return this.visible; } set { this.visible = value; } }

        public long Timestamp { get { return this.startTick; } set { this.startTick = value; } }

        /// <summary>The layer's id under the name the repair keeps the highest of.</summary>
        public uint FileVersion { get { return this.Id2; } }

        public virtual void Reset()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void Paint(ItemListView view, ArrayList items)
        {
        }

        /// <summary>True when the layer handles message; a plain layer handles none.</summary>
        public virtual bool Accepts(object message)
        {
            return false;
        }

        public virtual void OnPageChanged(IPathStream stream, DataImporter importer)
        {
        }

        public virtual void ReadState(IPathStream stream, long position, ushort version)
        {
            this.startTick = position;
            this.Id2 = stream.ReadUInt32();
            this.layerKind = stream.ReadInt16();
            this.Key = stream.ReadString();
            this.visible = stream.ReadBoolean();
            this.ReadFields(stream, version);
        }

        /// <summary>Reads what the kind keeps after the layer's own fields.</summary>
        protected virtual void ReadFields(IPathStream stream, ushort version)
        {
        }

        /// <summary>Writes what the kind keeps after the layer's own fields.</summary>
        protected virtual void WriteFields(IPathStream stream)
        {
        }

        /// <summary>Gets the layer an id when it has none, then makes its record or opens it
        /// again; false when neither works.</summary>
        protected bool BeginWrite(IPathStream stream)
        {
            if (this.Id2 == 0u)
            {
                this.Id2 = stream.NextId();
            }
            return stream.CreateOrOpenRecord(ref this.startTick, this.RecordType, this.RecordVersion, 0u);
        }

        public virtual void WriteState(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream))
                {
                    stream.WriteUInt32(this.Id2);
                    stream.WriteInt16((short)this.layerKind);
                    stream.WriteString(this.Key);
                    stream.WriteBoolean(this.visible);
                    this.WriteFields(stream);
                    stream.CommitRecord();
                }
            }
        }

        public virtual void Load(IPathStream stream, long position, ushort version)
        {
            this.ReadState(stream, position, version);
        }

        public void Save(IPathStream stream)
        {
            this.WriteState(stream);
        }

        public void Write(IPathStream stream)
        {
            this.WriteState(stream);
        }
    }

    /// <summary>A layer of the drawing (record 104).</summary>
    public partial class Aggregator : Widget
    {
        public Aggregator(DataImporter importer, string key) : base(importer, key)
        {
        }

        protected override short RecordType { get { return 104; } }
    }

    /// <summary>A layer of the drawing (record 112).</summary>
    public partial class AltRecordWriter : Widget
    {
        public AltRecordWriter(DataImporter importer, string key) : base(importer, key)
        {
        }

        protected override short RecordType { get { return 112; } }
    }
}
