using System;

namespace App
{
    /// <summary>
    /// A local grid tied to one place: the place (Reference, latitude and longitude in radians,
    /// height in metres) is the grid's Origin, and a position is placed by its offsets east and
    /// north of the place on the ellipsoid's tangent plane there (WGS84 radii of curvature) and
    /// its height above it. Reset starts a grid anew for a coordinate system; Update takes the
    /// settings, after which TryConvert places positions while the grid is enabled.
    /// </summary>
    internal sealed class EnvelopeData
    {
        private const double SemiMajorAxis = 6378137.0;
        private const double Flattening = 1.0 / 298.257223563;

        private readonly GridSettings settings = new GridSettings();
        private GridSettings applied;

        public GridSettings Settings { get { return this.settings; } }

        public void Reset(string systemName)
        {
            this.settings.Key = "";
            this.settings.Name = systemName ?? "";
            this.settings.Reference = default(BoundsInfo);
            this.settings.IsEnabled = false;
            this.settings.Origin = default(Point2D);
            this.applied = null;
        }

        public void Update()
        {
            this.applied = this.settings.IsEnabled ? (GridSettings)this.settings.MemberwiseCopy() : null;
        }

        public bool TryConvert(double latitude, double longitude, double height, out double x, out double y, out double z)
        {
            GridSettings grid = this.applied;
            x = y = z = 0.0;
            if (grid == null)
            {
                return false;
            }
            double e2 = Flattening * (2.0 - Flattening);
            double sine = Math.Sin(grid.Reference.Latitude);
            double w = Math.Sqrt(1.0 - e2 * sine * sine);
            double meridian = SemiMajorAxis * (1.0 - e2) / (w * w * w);
            double primeVertical = SemiMajorAxis / w;
            x = grid.Origin.X + (longitude - grid.Reference.Longitude) * primeVertical * Math.Cos(grid.Reference.Latitude);
            y = grid.Origin.Y + (latitude - grid.Reference.Latitude) * meridian;
            z = grid.Origin.Z.Value + height - grid.Reference.Altitude;
            return true;
        }

        /// <summary>The grid's names, place, origin and whether it is used.</summary>
        internal sealed class GridSettings
        {
            public string Key = "";
            public string Name = "";
            public BoundsInfo Reference;
            public bool IsEnabled;
            public Point2D Origin;

            public object MemberwiseCopy()
            {
                return this.MemberwiseClone();
            }
        }
    }
}
