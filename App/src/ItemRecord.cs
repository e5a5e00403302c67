namespace App
{
    /// <summary>One item entry of the settings file (ItemStorage.LoadItems/SaveItems).</summary>
    internal sealed class ItemRecord
    {
        public string Name = "";
        public string Description = "";
        public string Path = "";
        public string Value = "";

        /// <summary>A Bluetooth device kept as an item (channel wizard): its address is the item's
        /// path and its PIN the item's value.</summary>
        public string Address { get { return Path; } }
        public string Pin { get { return Value; } }
    }
}
