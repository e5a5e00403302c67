namespace App
{
    /// <summary>The drawing's layers of referenced files (ResourceBase), in the order they
    /// were added.</summary>
    public sealed class ItemList2 : WidgetGroup
    {
        public ItemList2(DataImporter importer) : base(importer)
        {
        }
    }
}
