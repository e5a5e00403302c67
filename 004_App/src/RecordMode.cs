namespace App
{
    /// <summary>How a session records: single readings, or epochs by interval and distance.</summary>
    public enum RecordMode
    {
        Single,
        Continuous
    }
}
