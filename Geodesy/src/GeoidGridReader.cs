namespace Geodesy
{
    /// <summary>
    /// Geoid heights from a grid file in the GridFileBase layout: x is longitude and y latitude, in
    /// degrees, and the first value of each record is the height in metres.
    /// </summary>
    internal sealed class GeoidGridReader : GridFileBase
    {
        private double height;

        public GeoidGridReader(string fileName, bool loadIntoMemory)
            : base(fileName, loadIntoMemory)
        {
        }

        /// <summary>
        /// Returns 0 when the grid gives a height at the point, 1 when the point is outside the
        /// grid or next to a node without data, and 2 when the file could not be read.
        /// </summary>
        public int Interpolate(double latitude, double longitude)
        {
            double unused;
            if (!this.IsValid())
            {
                return 2;
            }
            return this.TryInterpolate(longitude, latitude, out this.height, out unused) ? 0 : 1;
        }

        public double GetHeight()
        {
            return this.height;
        }
    }
}
