using System.Collections.Generic;

namespace App
{
    /// <summary>The drawing's recorded names, each with its index, and its recorded records
    /// (the sources objects came from and the segments recorded for an object).</summary>
    public sealed partial class ReplayRecorder
    {
        public readonly List<string> Names = new List<string>();
        public readonly List<SettingsRecord> Records = new List<SettingsRecord>();

        /// <summary>The index of name (-1 when it is not recorded).</summary>
        public int FindIndex(string name)
        {
            return this.Names.IndexOf(name);
        }

        /// <summary>The record with the id; null when none is recorded.</summary>
        public SettingsRecord Find(uint id)
        {
            return this.Records.Find(delegate (SettingsRecord record) { return record.Id == id; });
        }

        /// <summary>Adds the records recorded for the object (owner) to segments, as shown.</summary>
        public void LoadSegments(uint owner, List<SettingsRecord> segments)
        {
            foreach (SettingsRecord record in this.Records)
            {
                if (record.OwnerId == owner && !segments.Contains(record))
                {
                    record.Shown = true;
                    segments.Add(record);
                }
            }
        }

        /// <summary>The segments are no longer shown.</summary>
        public void RemoveSegments(List<SettingsRecord> segments)
        {
            foreach (SettingsRecord record in segments)
            {
                record.Shown = false;
            }
        }
    }

    /// <summary>A recorded record: its id, the object it was recorded for and its name.</summary>
    public sealed partial class SettingsRecord
    {
        public uint Id;
        public uint OwnerId;
        public string Name = "";
        public bool Shown;
    }
}
