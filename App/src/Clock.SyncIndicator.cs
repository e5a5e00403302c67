namespace App
{
    /// <summary>The clock as the GNSS stake-out screen's sync indicator: the compass's heading
    /// under its other names (ShowHeading, HideHeading), the size and centring of the position
    /// symbol, stopping it, and the switch of the synchronisation it offers on a tap.</summary>
    internal partial class Clock
    {
        public int SymbolSize { get; set; }
        public bool Centered { get; set; }

        public void ShowHeading(double x, double y, double z, bool hasFix)
        {
            this.ShowOrientation(x, y, z, hasFix);
        }

        public void HideHeading()
        {
            this.HideOrientation();
        }

        /// <summary>The clock stops going.</summary>
        public void Stop()
        {
            this.timer.Enabled = false;
        }

        /// <summary>A tap on the indicator switches the synchronisation of positions on (then
        /// automatic) or off; true, the options changed.</summary>
        public bool EditSyncOptions(ConnectionState state, DataSource source, ref bool syncEnabled, ref bool autoSync)
        {
            syncEnabled = !syncEnabled;
            autoSync = syncEnabled;
            return true;
        }
    }
}
