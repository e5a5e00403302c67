using System;

namespace App
{
    /// <summary>
    /// A defined coordinate system as a stake-out parameter set (ReportExporter) keeps it: its
    /// name, the kind of its projection (Description) with ten parameters (Values), the datum
    /// shift from WGS 84 (Settings) and the ellipsoid (Limits). Of the kinds, the transverse
    /// Mercator (Description Strings.Get(8250)) is projected, with Values central meridian and
    /// origin latitude (radians), false easting and northing (metres) and scale factor. The
    /// parameter file, the packet and the report name the parts in their own words (Comment and
    /// ReferenceName, Options and Stationing, Slope, StartValues).
    /// </summary>
    internal sealed class ProjectionDefinition : IDisposable
    {
        public string Name = "";
        public string Description = "";
        public readonly double[] Values = new double[10];
        public readonly DatumParameters Settings = new DatumParameters();
        public readonly EllipsoidParameters Limits = new EllipsoidParameters();
        public bool IsLoaded;
        private readonly DatumFields options;
        private Geodesy.TransverseMercator projection;

        public ProjectionDefinition()
        {
            this.options = new DatumFields(this.Settings);
        }

        public string Comment { get { return this.Description; } set { this.Description = value; } }
        public string ReferenceName { get { return this.Description; } }
        public double[] StartValues { get { return this.Values; } }
        public DatumFields Options { get { return this.options; } }
        public DatumParameters Stationing { get { return this.Settings; } }
        public EllipsoidParameters Slope { get { return this.Limits; } }

        private double ScaleFactor { get { return this.Values[4] == 0d ? 1d : this.Values[4]; } }

        /// <summary>Makes the projection of the parameters: a transverse Mercator on the ellipsoid
        /// for that kind with an ellipsoid given, else none.</summary>
        public void Apply()
        {
            this.Dispose();
            if (this.Description == Strings.Get(8250) && this.Limits.IsDefined)
            {
                this.projection = new Geodesy.TransverseMercator(this.Limits.Minimum, this.Limits.Maximum, this.Values[1], this.Values[0], 0d, 0d);
            }
        }

        /// <summary>Whether Apply made a projection.</summary>
        public bool CanProject { get { return this.projection != null; } }

        /// <summary>The grid position of a geographic one (radians) on the ellipsoid.</summary>
        public bool TryForward(double latitude, double longitude, out double easting, out double northing)
        {
            double x, y, height;
            easting = northing = 0d;
            if (this.projection == null || !this.projection.TryForward(latitude, longitude, 0d, out x, out y, out height))
            {
                return false;
            }
            easting = this.Values[2] + this.ScaleFactor * x;
            northing = this.Values[3] + this.ScaleFactor * y;
            return true;
        }

        /// <summary>The geographic position (radians) of a grid one.</summary>
        public bool TryInverse(double easting, double northing, out double latitude, out double longitude)
        {
            double height;
            latitude = longitude = 0d;
            return this.projection != null && this.projection.TryInverse((easting - this.Values[2]) / this.ScaleFactor, (northing - this.Values[3]) / this.ScaleFactor, 0d, out latitude, out longitude, out height);
        }

        /// <summary>
        /// The scale from ground to grid at a point of that latitude and height: the scale factor,
        /// grown with the square of the distance from the origin parallel as on a conformal
        /// projection true along it, times the reduction of the height onto the ellipsoid
        /// (R / (R + h), R the mean radius at the latitude). False without an ellipsoid.
        /// </summary>
        public bool TryGetGain(double originLatitude, double latitude, double height, out double gain)
        {
            gain = 0d;
            if (!this.Limits.IsDefined)
            {
                return false;
            }
            double e2 = GeodeticMath.EccentricitySquared(this.Limits.Maximum);
            double w = 1d - e2 * Math.Pow(Math.Sin(latitude), 2);
            double radius = this.Limits.Minimum * Math.Sqrt(1d - e2) / w;
            double offset = latitude - originLatitude;
            gain = this.ScaleFactor * (1d + offset * offset / 2d) * radius / (radius + height);
            return true;
        }

        /// <summary>The datum shift of the parameters as a seven-parameter transformation.</summary>
        public HelmertTransform BuildSequence()
        {
            HelmertTransform shift = new HelmertTransform();
            shift.LoadDatum(new GpsToolsNET.CustomDatum
            {
                DeltaX = this.Settings.Width,
                DeltaY = this.Settings.Length,
                DeltaZ = this.Settings.Depth,
                RotX = this.Settings.Spacing,
                RotY = this.Settings.Angle,
                RotZ = this.Settings.Height,
                ScaleFactor = this.Settings.Offset * 1e-6
            });
            return shift;
        }

        public void Dispose()
        {
            if (this.projection != null)
            {
                this.projection.Dispose();
                this.projection = null;
            }
        }
    }

    /// <summary>
    /// A datum shift from WGS 84: the seven parameters in the order the files give them (the
    /// origin's shift dX, dY, dZ in metres; the rotations in arc seconds; the scale in ppm), and
    /// three more shifts that go with Option. The parameter file names them Width to Offset and
    /// ShiftX to ShiftZ, the report StartUnits to Overall and ReconcileValue to ReconcileOffset.
    /// </summary>
    internal sealed class DatumParameters
    {
        public string Name = "";
        public double Width;
        public double Length;
        public double Depth;
        public double Spacing;
        public double Angle;
        public double Height;
        public double Offset;
        public OnOffSetting Option;
        public double ShiftX;
        public double ShiftY;
        public double ShiftZ;

        public double StartUnits { get { return this.Width; } }
        public double StartMeasured { get { return this.Length; } }
        public double StartDown { get { return this.Depth; } }
        public double Station { get { return this.Spacing; } }
        public double StationMeasured { get { return this.Angle; } }
        public double StationDown { get { return this.Height; } }
        public double Overall { get { return this.Offset; } }
        public OnOffSetting Reconcile { get { return this.Option; } }
        public double ReconcileValue { get { return this.ShiftX; } }
        public double ReconcileStation { get { return this.ShiftY; } }
        public double ReconcileOffset { get { return this.ShiftZ; } }
    }

    /// <summary>A datum shift under the names the parameter set's packet gives its parts.</summary>
    internal sealed class DatumFields
    {
        private readonly DatumParameters datum;

        public DatumFields(DatumParameters datum)
        {
            this.datum = datum;
        }

        public string Name { get { return this.datum.Name; } set { this.datum.Name = value; } }
        public double Scale { get { return this.datum.Width; } set { this.datum.Width = value; } }
        public double OffsetX { get { return this.datum.Length; } set { this.datum.Length = value; } }
        public double OffsetY { get { return this.datum.Depth; } set { this.datum.Depth = value; } }
        public double Rotation { get { return this.datum.Spacing; } set { this.datum.Spacing = value; } }
        public double MinValue { get { return this.datum.Angle; } set { this.datum.Angle = value; } }
        public double MaxValue { get { return this.datum.Height; } set { this.datum.Height = value; } }
        public double Step { get { return this.datum.Offset; } set { this.datum.Offset = value; } }
        public OnOffSetting State { get { return this.datum.Option; } set { this.datum.Option = value; } }
        public double Spacing { get { return this.datum.ShiftX; } set { this.datum.ShiftX = value; } }
        public double Tolerance { get { return this.datum.ShiftY; } set { this.datum.ShiftY = value; } }
        public double Threshold { get { return this.datum.ShiftZ; } set { this.datum.ShiftZ = value; } }
    }

    /// <summary>An ellipsoid: its name, semi-major axis (Minimum; Lower, Expected) and inverse
    /// flattening (Maximum; Upper, Actual).</summary>
    internal sealed class EllipsoidParameters
    {
        public string Name = "";
        public double Minimum;
        public double Maximum;

        public double Lower { get { return this.Minimum; } set { this.Minimum = value; } }
        public double Upper { get { return this.Maximum; } set { this.Maximum = value; } }
        public double Expected { get { return this.Minimum; } }
        public double Actual { get { return this.Maximum; } }

        public bool IsDefined { get { return this.Minimum > 0d && this.Maximum > 1d; } }
    }
}
