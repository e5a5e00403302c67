namespace App
{
    // The pattern entry's members EntryPickerDialog and EntryEditDialog use.
    public sealed partial class PatternData
    {
        /// <summary>The group the picker shows first, offered even while the store has none.</summary>
        public static readonly string DefaultGroup = Strings.Get(100408);

        /// <summary>The pattern itself, as typed.</summary>
        public string Text = "";

        /// <summary>Whether the entry is in use: only an active entry may be deleted.</summary>
        public bool IsActive;

        /// <summary>The pattern, whole or (brief) its first line only.</summary>
        public string GetSummary(bool whole)
        {
            int end = this.Text.IndexOfAny(new[] { '\r', '\n' });
            return whole || end < 0 ? this.Text : this.Text.Substring(0, end);
        }

        public void CopyFrom(PatternData other)
        {
            this.Key = other.Key;
            this.Text = other.Text;
            this.IsActive = other.IsActive;
        }
    }
}
