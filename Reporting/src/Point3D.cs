namespace Reporting
{
    /// <summary>
    /// A grid position whose height may be missing (Z.IsSet false). Fields, not properties, so
    /// callers can fill them through out arguments.
    /// </summary>
    public struct Point3D
    {
        public double X;
        public double Y;
        public StationValue Z;
    }
}
