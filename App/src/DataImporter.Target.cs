namespace App
{
    public sealed partial class DataImporter
    {
        /// <summary>The project the station's readings are committed to.</summary>
        public Project Target { get { return this.Project; } }
    }
}
