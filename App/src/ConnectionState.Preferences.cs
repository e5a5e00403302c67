namespace App
{
    /// <summary>The preferences (refresh interval) as the way-to-target screen reads them.</summary>
    public partial class ConnectionState
    {
        public PreferenceOptions PreferenceValues { get { return this.Settings.PreferenceValues; } }
    }
}
