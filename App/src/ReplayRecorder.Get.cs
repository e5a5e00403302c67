namespace App
{
    public sealed partial class ReplayRecorder
    {
        /// <summary>The record with the id, recorded anew when there is none.</summary>
        public SettingsRecord Get(int id)
        {
            SettingsRecord record = this.Find((uint)id);
            if (record == null)
            {
                record = new SettingsRecord { Id = (uint)id };
                this.Records.Add(record);
            }
            return record;
        }
    }

    public sealed partial class SettingsRecord
    {
        /// <summary>Set while a screen holds the record back (the free station, for the view
        /// settings' record).</summary>
        public bool Suspended;
    }
}
