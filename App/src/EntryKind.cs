namespace App
{
    /// <summary>The kind of a typed entry (PageEntry.Kind, TargetSettings.Kind), stored as its number.</summary>
    public enum EntryKind
    {
        Default,
        Secondary,
        Tertiary,
        Extended
    }
}
