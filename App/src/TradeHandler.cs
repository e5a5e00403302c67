namespace App
{
    /// <summary>A group of the drawing's layers.</summary>
    public sealed class TradeHandler : WidgetGroup
    {
        public TradeHandler(DataImporter importer) : base(importer)
        {
        }
    }
}
