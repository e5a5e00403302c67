namespace Geodesy
{
    /// <summary>
    /// Grid corrections for projected coordinates from a grid file in the GridFileBase layout: x is
    /// easting and y northing, and the two values of each record are the offsets added to them.
    /// </summary>
    internal sealed class GridOffsetReader : GridFileBase
    {
        private double offsetX;

        private double offsetY;

        public GridOffsetReader(string fileName)
            : base(fileName)
        {
        }

        /// <summary>
        /// Returns 0 when the grid gives offsets at the point, 1 when the point is outside the grid
        /// or next to a node without data, and 2 when the file could not be read.
        /// </summary>
        public int Interpolate(double x, double y)
        {
            if (!this.IsValid())
            {
                return 2;
            }
            return this.TryInterpolate(x, y, out this.offsetX, out this.offsetY) ? 0 : 1;
        }

        public double GetOffsetX()
        {
            return this.offsetX;
        }

        public double GetOffsetY()
        {
            return this.offsetY;
        }
    }
}
