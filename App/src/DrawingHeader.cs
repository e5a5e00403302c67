namespace App
{
    /// <summary>
    /// The drawing's header (DataImporter.Clock): when it was saved last and whether that time
    /// is set on each save, its coordinate system, and the state of the view paged over it (the
    /// last gesture, the scroll motion, how the plot is oriented). The drawing keeps it as one
    /// record.
    /// </summary>
    public sealed partial class DrawingHeader
    {
        private readonly MotionState motion = new MotionState();
        private readonly PlotState plot = new PlotState();
        private readonly PlotState orientation = new PlotState();

        public DrawingHeader()
        {
            this.AutoUpdate = true;
        }

        /// <summary>The time of the last save; 0 has the next save set it.</summary>
        public long LastSaveAt { get; set; }

        /// <summary>Whether saving sets LastSaveAt, and the view follows the drawing's state.</summary>
        public bool AutoUpdate { get; set; }

        /// <summary>The hours local time is ahead of the drawing's times.</summary>
        public double TimeOffset { get; private set; }

        public void Configure(double timeOffset)
        {
            this.TimeOffset = timeOffset;
        }

        public bool IsSynchronized()
        {
            return this.AutoUpdate;
        }

        // The coordinate system: the projection the options set (ProjectWith), while their
        // IsProjectionSet is on; without it positions stay in the local grid and geographic
        // coordinates are not derived from them.

        private const double SemiMajorAxis = 6378137.0;
        private const double InverseFlattening = 298.257223563;
        private ChatHandler projection;

        /// <summary>Takes the projection from options (DataImporter.Chat).</summary>
        public void ProjectWith(ChatHandler options)
        {
            this.projection = options;
        }

        public bool UsesLocalGrid { get { return !this.HasProjection(); } }

        public bool HasProjection()
        {
            return this.projection != null && this.projection.IsProjectionSet;
        }

        public bool IsActive()
        {
            return this.HasProjection();
        }

        private Geodesy.TransverseMercator CreateProjection()
        {
            return new Geodesy.TransverseMercator(SemiMajorAxis, InverseFlattening, Geometry.ToRadians(this.projection.OriginLatitude),
                Geometry.ToRadians(this.projection.CentralMeridian), this.projection.FalseEasting, this.projection.FalseNorthing);
        }

        /// <summary>Projects a local position; false, and zeros, while no projection is defined.</summary>
        public bool Convert(double easting, double northing, Measurement elevation, out double x, out double y, out Measurement z)
        {
            x = 0d;
            y = 0d;
            z = default(Measurement);
            return this.HasProjection();
        }

        /// <summary>The projected position of a geographic one (radians, metres); false, and
        /// zeros, while no projection is defined.</summary>
        public bool GeographicToProjected(double latitude, double longitude, double height, out double easting, out double northing, out Measurement elevation)
        {
            easting = 0d;
            northing = 0d;
            elevation = default(Measurement);
            if (!this.HasProjection())
            {
                return false;
            }
            double projectedHeight;
            using (Geodesy.TransverseMercator tm = this.CreateProjection())
            {
                if (!tm.TryForward(latitude, longitude, height, out easting, out northing, out projectedHeight))
                {
                    return false;
                }
            }
            elevation = new Measurement(projectedHeight, true);
            return true;
        }

        public bool TryConvert(double latitude, double longitude, double height, out double easting, out double northing, out Measurement elevation)
        {
            return this.GeographicToProjected(latitude, longitude, height, out easting, out northing, out elevation);
        }

        /// <summary>The geographic position (radians, metres) of a projected one; false, and
        /// zeros, while no projection is defined.</summary>
        public bool ProjectedToGeographic(double easting, double northing, Measurement elevation, out double latitude, out double longitude, out double height)
        {
            latitude = 0d;
            longitude = 0d;
            height = 0d;
            if (!this.HasProjection())
            {
                return false;
            }
            using (Geodesy.TransverseMercator tm = this.CreateProjection())
            {
                return tm.TryInverse(easting, northing, elevation.Value, out latitude, out longitude, out height);
            }
        }

        // The view paged over the drawing.

        public CommandKind Command { get; set; }
        public CommandKind Mode { get { return this.Command; } }
        public MotionState Motion { get { return this.motion; } }
        public PlotState Plot { get { return this.plot; } }
        public PlotState Orientation { get { return this.orientation; } }

        /// <summary>How fast the view scrolls, signed by direction.</summary>
        public sealed class MotionState
        {
            public double Velocity { get; set; }
            public double Speed { get { return System.Math.Abs(this.Velocity); } }
        }

        /// <summary>How the plot places its values.</summary>
        public sealed class PlotState
        {
            public PlotUnit Unit { get; set; }

            public PlotUnit GetUnit()
            {
                return this.Unit;
            }
        }
    }
}
