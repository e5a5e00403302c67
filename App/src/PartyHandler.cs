namespace App
{
    /// <summary>A group of the drawing's layers.</summary>
    public sealed class PartyHandler : WidgetGroup
    {
        public PartyHandler(DataImporter importer) : base(importer)
        {
        }
    }
}
