namespace App
{
    /// <summary>A new position for the entry with the id, waiting to be written.</summary>
    public struct PendingEntry
    {
        public uint Id;
        public Point2D Position;
    }
}
