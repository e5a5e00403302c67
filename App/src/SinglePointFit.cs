namespace App
{
    /// <summary>
    /// The grid tied to one control point (Segment; Current and Reference are its other names):
    /// Apply sets the grid's origin at the point, true north, and its scale, the projection's
    /// ground-to-grid scale there or 1.
    /// </summary>
    internal sealed class SinglePointFit
    {
        public readonly ReportExporter.Observation Segment = new ReportExporter.Observation();
        public double Scale = 1d;
        public BoundsInfo Origin;
        public Point2D GridOrigin;
        public bool IsApplied;

        public ReportExporter.Observation Current { get { return this.Segment; } }
        public ReportExporter.Observation Reference { get { return this.Segment; } }

        public void Apply(ReportExporter.Observation point, bool scaled, double gain)
        {
            this.Origin = point.Position;
            this.GridOrigin = point.Target;
            this.Scale = scaled ? gain : 1d;
            this.IsApplied = true;
        }
    }
}
