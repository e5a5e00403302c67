namespace App
{
    /// <summary>
    /// The rest of the view settings (DataImporter.Dataset): the dataset's id and category, the
    /// layers new points, tracks and records go to, the name prefix and suffix of labels, the
    /// setup wizard's choices, and the key of the recorded route. Kept in the settings file as
    /// one chapter (SetupWizardForm saves it there) besides the drawing's record 102.
    /// </summary>
    public partial class SaveRecord
    {
        public uint Id;
        public string Category = "";
        public int SettingsKey;
        public uint DefaultLayer;
        public uint PointLayer;
        public uint TrackLayer;
        public string Prefix = "";
        public string Suffix = "";
        public int SnapTargets;

        /// <summary>The setup wizard's install type (its combo index) and amount.</summary>
        public short SelectedTypeId;
        public float Amount;
    }
}
