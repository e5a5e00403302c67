namespace App
{
    /// <summary>An observed point (kind 306) as the lists show and sort it: its group and its
    /// number.</summary>
    public sealed class ExportEntry : IListItem
    {
        public string Category = "";
        public string Number = "";

        public int GetItemType()
        {
            return 306;
        }
    }
}
