namespace App
{
    /// <summary>One item entry of the settings file (ItemStorage.LoadItems/SaveItems).</summary>
    internal sealed class ItemRecord
    {
        public string Name = "";
        public string Description = "";
        public string Path = "";
        public string Value = "";
    }
}
