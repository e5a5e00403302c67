namespace App
{
    /// <summary>
    /// A named value with its bounds (ItemStorage.ReadBinding/WriteSummaryEntry, and the entries
    /// FillItems lists). Id, X, Y and Status are the writer's names for the same slots.
    /// </summary>
    internal struct BindingData
    {
        public string Name;
        public double MinValue;
        public double MaxValue;
        public double Value;
        public BindingMode2 Mode;

        public string Id { get { return Name; } }
        public double X { get { return MinValue; } }
        public double Y { get { return MaxValue; } }
        public BindingMode2 Status { get { return Mode; } }
    }
}
