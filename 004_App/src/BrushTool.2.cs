namespace App
{
    public abstract partial class BrushTool
    {
        /// <summary>The record type, under the name the reports ask by.</summary>
        public int GetKind()
        {
            return this.GetRecordType();
        }
    }
}
