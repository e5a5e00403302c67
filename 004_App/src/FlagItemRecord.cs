namespace App
{
    /// <summary>One switchable item of the settings file (ItemStorage.LoadFlagItems/SaveFlagItems).</summary>
    internal sealed class FlagItemRecord
    {
        public string Name = "";
        public string Title = "";
        public string FileName = "";
        public string Folder = "";
        public string Description = "";
        public bool Enabled;
    }
}
