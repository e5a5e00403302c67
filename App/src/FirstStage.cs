namespace App
{
    /// <summary>
    /// The drawing's source (DataImporter.FirstStage): the file in the data folder LoadSource
    /// imports entries from, its name and description, and the lowest and highest value of its
    /// range. The drawing keeps it as one record.
    /// </summary>
    public sealed partial class FirstStage
    {
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }

        /// <summary>The drawing record's time stamp.</summary>
        public long Timestamp { get; set; }

        public FirstStage()
        {
            this.FileName = "";
            this.Name = "";
            this.Description = "";
        }
    }
}
