namespace App
{
    /// <summary>The device as the screens see it (DataImporter.Display): whether it is a phone,
    /// and whether a receiver is connected to it.</summary>
    public sealed class DisplayState
    {
        /// <summary>Set while a receiver is connected.</summary>
        public bool Connected { get; set; }

        public bool IsSmartPhone()
        {
            return DisplayMetrics.IsSmartphone;
        }

        public bool IsConnected()
        {
            return this.Connected;
        }
    }
}
