/*
 * A mutable holder of public fields whose constructor gives every field a starting value, two of
 * them taken from KeyNames.
 */
namespace App
{
    public sealed class ConfigEntry
    {
        public string Label;
        public string Description;
        public BaudRate Kind;
        public short Priority;
        public float Scale;
        public int Index;
        public string Tag;
        public short Rank;
        public short Code;
        public string Path;
        public long Size;
        public bool IsEnabled;
        /// <summary>
        /// Label, Description and Tag start as empty strings rather than null, Priority and Index
        /// start at -1, and Scale starts at 1.
        /// </summary>
        public ConfigEntry()
        {
            Label = "";
            Description = "";
            Kind = BaudRate.Default;
            Priority = -1;
            Scale = 1f;
            Index = -1;
            Tag = "";
            Rank = 0;
            Code = KeyNames.DefaultCode;
            Path = KeyNames.DefaultPath;
            Size = 0L;
            IsEnabled = false;
        }
    }
}
