namespace App
{
    internal partial class GroupPanel
    {
        /// <summary>The extra borders the device's theme draws around the group; this host draws
        /// none, so the setting is only kept.</summary>
        public int AdditionalBordersMode { get; set; }
    }
}
