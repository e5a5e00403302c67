namespace App
{
    /// <summary>
    /// One item description of the settings file (ItemStorage.ReadSettings/WriteItemElement).
    /// Type, Created and Modified are the writer's names for the Id, Path and Format slots.
    /// </summary>
    internal struct ItemData
    {
        public string Name;
        public string Description;
        public int Id;
        public short Width;
        public short Height;
        public short Interval;
        public string Path;
        public string Format;

        public int Type { get { return Id; } }
        public string Created { get { return Path; } }
        public string Modified { get { return Format; } }
    }
}
