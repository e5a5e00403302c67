namespace App
{
    /// <summary>
    /// One stored pattern entry of EntryPickerDialog, known by its Key (ItemKeyComparer sorts by
    /// it). Partial: the picker's other members (DefaultGroup, IsActive, GetSummary, CopyFrom)
    /// join it with that dialog.
    /// </summary>
    public sealed partial class PatternData
    {
        public string Key = "";
    }
}
