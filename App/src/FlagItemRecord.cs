namespace App
{
    /// <summary>One switchable item of the settings file (ItemStorage.LoadFlagItems/SaveFlagItems).</summary>
    public sealed class FlagItemRecord
    {
        public string Name = "";
        public string Title = "";
        public string FileName = "";
        public string Folder = "";
        public string Description = "";
        public bool Enabled;

        /// <summary>The name, as the channel wizard looks the record up by it.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string sCoordinateSystemName { get { return Name; } set { Name = value; } }

        public void Clear()
        {
            CopyFrom(new FlagItemRecord());
        }

        public void CopyFrom(FlagItemRecord other)
        {
            Name = other.Name;
            Title = other.Title;
            FileName = other.FileName;
            Folder = other.Folder;
            Description = other.Description;
            Enabled = other.Enabled;
        }
    }
}
