namespace App
{
    public sealed partial class DataImporter
    {
        /// <summary>The open drawing's records, under the name the report screen finds them by.</summary>
        public Project Repository { get { return this.Project; } }
    }
}
