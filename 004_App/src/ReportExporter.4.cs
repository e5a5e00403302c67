namespace App
{
    /// <summary>
    /// The stake-out parameter set (the parameters file LoadParameters reads, the drawing's
    /// packet ReadPacket reads) and its formatted report (ExportReport). Those parts
    /// (ReportExporter.cs, .2, .3) stay out of the build until the set's objects are written
    /// (README, out of the build); the screens that hold one (AdvancedListScreen) make it with
    /// the class's default constructor.
    /// </summary>
    public sealed partial class ReportExporter
    {
    }
}
