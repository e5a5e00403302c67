namespace App
{
    /// <summary>The kind of a receiver's solution; Default while there is none.</summary>
    public enum RecordHeader
    {
        Default,
        Autonomous,
        Differential,
        Float,
        Fixed
    }
}
