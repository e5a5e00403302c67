namespace App
{
    /// <summary>
    /// The receiver page's options (DataImporter.ExportColumns): which receiver the values come
    /// from, the work time, origin and density values, the height, and its switches. Kept in the
    /// settings file as one chapter.
    /// </summary>
    public sealed class ExportColumns : SettingsChapter
    {
        public ReceiverModel DVP { get; set; }
        public TraceMode DVPg { get; set; }
        public float Timework { get; set; }
        public float Org { get; set; }
        public float Plonnost { get; set; }
        public float Height { get; set; }
        public double FirstAmount { get; set; }
        public double SecondAmount { get; set; }
        public double Rate { get; set; }
        public bool Option { get; set; }
        public bool Status { get; set; }
    }
}
