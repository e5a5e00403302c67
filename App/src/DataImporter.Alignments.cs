namespace App
{
    public sealed partial class DataImporter
    {
        private PlotLayer quest;

        /// <summary>The drawing's alignments.</summary>
        public PlotLayer Quest { get { return this.quest ?? (this.quest = new PlotLayer(this)); } set { this.quest = value; } }
    }
}
