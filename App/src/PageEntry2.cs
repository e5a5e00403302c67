namespace App
{
    /// <summary>
    /// One document of a channel's page list, as a source lists it and as the settings file keeps
    /// it (PageSelectionForm, ItemStorage.LoadPages/SavePages).
    /// </summary>
    public sealed class PageEntry2
    {
        public string Name = "";
        public string Path = "";
        public string Size = "";
        public string Created = "";
        public string Modified = "";
    }
}
