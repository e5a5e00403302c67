namespace App
{
    /// <summary>
    /// A file the drawing refers to (record 114): where it is, whether the drawing may go on
    /// without it, its dimension and units, and whether it is marked for export. The record holds
    /// its flags and texts (ReferencedAsset reads them); its key is the file's name, resolved
    /// beside the drawing.
    /// </summary>
    public abstract partial class ResourceBase : Widget
    {
        public bool Dirty;
        public bool IsMarked;
        protected bool resilientToMissing;
        protected string path;
        protected short dimension;
        protected bool meters;
        protected bool positionNotDirection;
        protected string units;
        protected bool cache;
        protected string errorUnit = "";

        protected ResourceBase(DataImporter importer, string name, bool resilientToMissing, string path, short dimension, bool meters, bool positionNotDirection, string units)
            : base(importer, name)
        {
            this.resilientToMissing = resilientToMissing;
            this.path = path ?? "";
            this.dimension = dimension;
            this.meters = meters;
            this.positionNotDirection = positionNotDirection;
            this.units = units ?? "";
        }

        protected override short RecordType { get { return 114; } }

        protected override ushort RecordVersion { get { return 2; } }

        /// <summary>The file the resource stands for.</summary>
        public string FilePath { get { return this.path.Length > 0 ? this.path : this.Key; } }

        /// <summary>The record holds the resource's own fields only (version 2: with the cache
        /// flag and the error unit).</summary>
        public override void WriteState(IPathStream stream)
        {
            lock (stream.SyncRoot)
            {
                if (this.BeginWrite(stream))
                {
                    stream.WriteBoolean(this.Dirty);
                    stream.WriteBoolean(this.meters);
                    stream.WriteInt32(this.dimension);
                    stream.WriteBoolean(this.positionNotDirection);
                    stream.WriteString(this.units);
                    stream.WriteBoolean(this.cache);
                    stream.WriteString(this.errorUnit);
                    stream.CommitRecord();
                }
            }
        }

        /// <summary>Exports the resource, reporting how far it got; a resource that is there
        /// is done at once, and is no longer marked.</summary>
        public virtual void Export(ProgressCallback progress)
        {
            if (!this.resilientToMissing && !System.IO.File.Exists(this.FilePath))
            {
                throw new System.IO.FileNotFoundException(this.FilePath);
            }
            progress(100);
            this.IsMarked = false;
        }
    }
}
