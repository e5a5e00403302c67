namespace App
{
    /// <summary>The last gesture on a list or map: none, a swipe forward, a swipe back, or a
    /// reversal. A stake-out parameter set (ReportExporter) keeps its kind under these numbers
    /// too: none, a defined coordinate system (Forward), one control point (Backward), control
    /// points fitted in the defined projection (Reverse), the two two-point series and the control
    /// points fitted without a projection (ReverseSeries).</summary>
    public enum CommandKind
    {
        None,
        Forward,
        Backward,
        Reverse,
        FirstSeries,
        SecondSeries,
        ReverseSeries,
        Primary = FirstSeries,
        Secondary = SecondSeries,
        Repeat = ReverseSeries
    }
}
