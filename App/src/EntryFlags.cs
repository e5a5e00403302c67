namespace App
{
    /// <summary>What has been done with a point: Used, staked out as a target.</summary>
    [System.Flags]
    public enum EntryFlags
    {
        None = 0,
        Used = 1
    }
}
