namespace Geodesy
{
    /// <summary>
    /// The inverse of ObliqueConformalProjection.Project, with the same ellipsoid, origin and
    /// constants: north and east grid values back to latitude and longitude in radians.
    /// </summary>
    internal sealed class MercatorProjection
    {
        private ObliqueConformalProjection projection;

        public MercatorProjection(double semiMajorAxis, double inverseFlattening)
        {
            this.projection = new ObliqueConformalProjection(semiMajorAxis, inverseFlattening);
        }

        public void Unproject(double north, double east, out double latitude, out double longitude)
        {
            this.projection.Unproject(north, east, out latitude, out longitude);
        }
    }
}
