namespace App
{
    /// <summary>An entry with a position can be built on (the line panel's points).</summary>
    public partial class EntryEventArgs
    {
        public bool IsValid { get { return this.HasPosition; } }
    }
}
