namespace App
{
    /// <summary>The drawing's objects are items of its lists, of the kind of their record.</summary>
    public abstract partial class BrushTool : IListItem
    {
        public int GetItemType()
        {
            return this.GetRecordType();
        }
    }
}
