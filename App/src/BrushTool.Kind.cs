namespace App
{
    public abstract partial class BrushTool
    {
        /// <summary>The kind the reports, the map and its tools tell objects apart by: the record
        /// type, unless a kind is known to them by an older number.</summary>
        public virtual int GetKind()
        {
            return this.GetRecordType();
        }
    }
}
