namespace Reporting
{
    /// <summary>
    /// The line end the exporters append by hand; the same as WriteLine's, so a file keeps one kind.
    /// </summary>
    internal static class LineBreaks
    {
        public static readonly string NewLine = System.Environment.NewLine;
    }
}
