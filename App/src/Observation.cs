namespace App
{
    /// <summary>
    /// A control point for PlaneRegression: its position and height in the local system, the
    /// same point from the receiver (whose Elevation is the height the model corrects), whether
    /// it takes part in the fit, and the residual the last fit left on it. Partial: the report
    /// readers and the selection list use further members of this name.
    /// </summary>
    public sealed partial class Observation
    {
        public bool Enabled;
        public Point2D Position;
        public CoordinateRecord Reference = new CoordinateRecord();
        public double Residual;
    }
}
