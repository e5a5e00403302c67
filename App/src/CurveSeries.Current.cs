namespace App
{
    /// <summary>The point picked, under the name the line panel reads it by.</summary>
    internal partial class CurveSeries
    {
        public EntryEventArgs Current { get { return this.selectedEntry; } }
    }
}
