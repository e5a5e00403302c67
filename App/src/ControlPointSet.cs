using System;

namespace App
{
    /// <summary>
    /// Control points known both by their WGS 84 position and in the local grid (Rows, the first
    /// RowCount in use), and the transformation fitted to them (Apply). With a projection defined
    /// (the pattern) and three or more plan points, and IsEnabled, the fit is closed: a
    /// seven-parameter shift of the earth-centred positions onto the projection's ellipsoid.
    /// Otherwise it is open: the positions projected (in the pattern, or in a transverse Mercator
    /// through the points' middle) are turned, scaled and shifted onto the grid (a point's Active),
    /// and heights are corrected by a plane through the height points (Visible, with a grid
    /// height). Gain is the plan scale, from projection to grid, or back with IsReversed.
    /// </summary>
    internal sealed class ControlPointSet : IDisposable
    {
        public readonly ReportExporter.Observation[] Rows;
        public int RowCount;
        public bool IsReversed;
        public bool IsEnabled;
        public bool ShowLabels;
        public bool ShowPoints;
        public double Gain;
        private ProjectionDefinition pattern;
        private ProjectionDefinition local;
        private bool isFitted;
        private bool isClosed;
        private GpsToolsNET.CustomDatum datum;
        private readonly HelmertTransform shift = new HelmertTransform();
        // The open fit: grid = (a x - b y + tx, b x + a y + ty) of the projected (x, y).
        private double a, b, tx, ty;
        private PlaneRegression heights;
        private Observation[] heightPoints = new Observation[0];

        public ControlPointSet(int capacity)
        {
            this.Rows = new ReportExporter.Observation[capacity];
            for (int i = 0; i < capacity; i++)
            {
                this.Rows[i] = new ReportExporter.Observation();
            }
        }

        /// <summary>The next row, emptied; the last one again when all are in use.</summary>
        public ReportExporter.Observation AddObservation()
        {
            ReportExporter.Observation row = this.Rows[Math.Min(this.RowCount, this.Rows.Length - 1)];
            row.Clear();
            this.RowCount = Math.Min(this.RowCount + 1, this.Rows.Length);
            return row;
        }

        /// <summary>Whether the fit is the seven-parameter one.</summary>
        public bool IsClosed { get { return this.isClosed; } }

        /// <summary>Fits the transformation to the first RowCount rows; with a pattern that can
        /// project, in its projection.</summary>
        public void Apply(ReportExporter.Observation[] rows, ProjectionDefinition pattern)
        {
            this.Dispose();
            if (pattern != null)
            {
                pattern.Apply();
            }
            this.pattern = pattern != null && pattern.CanProject ? pattern : null;
            int count = Math.Min(this.RowCount, rows.Length);
            int plan = 0;
            for (int i = 0; i < count; i++)
            {
                if (rows[i].Active)
                {
                    plan++;
                }
            }
            this.isClosed = this.IsEnabled && this.pattern != null && plan >= 3;
            this.isFitted = plan > 0 && (this.isClosed ? this.FitShift(rows, count) : this.FitPlan(rows, count));
            double scale = !this.isFitted ? 1d : this.isClosed ? 1d - this.datum.ScaleFactor : Math.Sqrt(this.a * this.a + this.b * this.b);
            this.Gain = this.IsReversed ? 1d / scale : scale;
        }

        /// <summary>The grid position of a WGS 84 one (radians, metres); false before a fit.</summary>
        public bool TryProject(double longitude, double latitude, double height, out double easting, out double northing, out double elevation)
        {
            easting = northing = elevation = 0d;
            if (!this.isFitted)
            {
                return false;
            }
            if (this.isClosed)
            {
                Vector3 moved = this.shift.ApplyForward(GeodeticMath.GeodeticToCartesian(latitude, longitude, height, GeodeticMath.Wgs84SemiMajorAxis, GeodeticMath.Wgs84InverseFlattening));
                GeodeticMath.CartesianToGeodetic(moved, this.pattern.Limits.Minimum, this.pattern.Limits.Maximum, out latitude, out longitude, out elevation);
                return this.pattern.TryForward(latitude, longitude, out easting, out northing);
            }
            double x, y;
            if (!this.Projection.TryForward(latitude, longitude, out x, out y))
            {
                return false;
            }
            easting = this.a * x - this.b * y + this.tx;
            northing = this.b * x + this.a * y + this.ty;
            if (this.heights == null || !this.heights.TryPredict(x, y, height, out elevation))
            {
                elevation = height;
            }
            return true;
        }

        /// <summary>
        /// The fit's parameters. Closed: the shifts (metres), the rotations (radians) and the
        /// scale. Open: the shifts east and north and the height shift, the scaled cosine and sine
        /// of the turn (their angle is the turn) and the scale, and the height plane's slopes east
        /// and north. False before a fit.
        /// </summary>
        public bool TryGetSummary(out double shiftX, out double shiftY, out double shiftZ, out double turnX, out double turnY, out double turnZ, out double scale, out double slopeEast, out double slopeNorth)
        {
            shiftX = shiftY = shiftZ = turnX = turnY = turnZ = scale = slopeEast = slopeNorth = 0d;
            if (!this.isFitted)
            {
                return false;
            }
            if (this.isClosed)
            {
                const double arcSecond = Math.PI / 648000d;
                shiftX = this.datum.DeltaX;
                shiftY = this.datum.DeltaY;
                shiftZ = this.datum.DeltaZ;
                turnX = this.datum.RotX * arcSecond;
                turnY = this.datum.RotY * arcSecond;
                turnZ = this.datum.RotZ * arcSecond;
                scale = 1d - this.datum.ScaleFactor;
                return true;
            }
            shiftX = this.tx;
            shiftY = this.ty;
            turnX = this.a;
            turnY = this.b;
            scale = Math.Sqrt(this.a * this.a + this.b * this.b);
            bool planar;
            if (this.heights != null)
            {
                this.heights.TrySolve(true, this.heightPoints, out planar, out slopeEast, out slopeNorth, out shiftZ);
            }
            return true;
        }

        /// <summary>The datum of the fit: the name of the pattern's datum ("" without one).</summary>
        public string GetDatumName()
        {
            return this.pattern == null ? "" : this.pattern.Settings.Name;
        }

        /// <summary>The ellipsoid the fit is on: the pattern's ("" without one).</summary>
        public string GetDatumDescription()
        {
            return this.pattern == null ? "" : this.pattern.Limits.Name;
        }

        public void Dispose()
        {
            if (this.local != null)
            {
                this.local.Dispose();
                this.local = null;
            }
            this.heights = null;
            this.isFitted = false;
            this.isClosed = false;
        }

        private ProjectionDefinition Projection { get { return this.pattern ?? this.local; } }

        /// <summary>The open fit: least squares of the turn, scale and shift of the projected
        /// plan points onto the grid (one point: the shift alone), and the height plane.</summary>
        private bool FitPlan(ReportExporter.Observation[] rows, int count)
        {
            if (this.pattern == null)
            {
                this.local = new ProjectionDefinition { Description = Strings.Get(8250) };
                this.local.Limits.Minimum = GeodeticMath.Wgs84SemiMajorAxis;
                this.local.Limits.Maximum = GeodeticMath.Wgs84InverseFlattening;
                double latitude = 0d, longitude = 0d;
                for (int i = 0; i < count; i++)
                {
                    latitude += rows[i].Position.Latitude / count;
                    longitude += rows[i].Position.Longitude / count;
                }
                this.local.Values[0] = longitude;
                this.local.Values[1] = latitude;
                this.local.Apply();
            }
            double[] x = new double[count], y = new double[count];
            double sx = 0d, sy = 0d, se = 0d, sn = 0d;
            int plan = 0;
            for (int i = 0; i < count; i++)
            {
                if (!this.Projection.TryForward(rows[i].Position.Latitude, rows[i].Position.Longitude, out x[i], out y[i]))
                {
                    return false;
                }
                if (rows[i].Active)
                {
                    sx += x[i]; sy += y[i]; se += rows[i].Target.X; sn += rows[i].Target.Y;
                    plan++;
                }
            }
            sx /= plan; sy /= plan; se /= plan; sn /= plan;
            double sum = 0d, sumCos = 0d, sumSin = 0d;
            for (int i = 0; i < count; i++)
            {
                if (rows[i].Active)
                {
                    double dx = x[i] - sx, dy = y[i] - sy, de = rows[i].Target.X - se, dn = rows[i].Target.Y - sn;
                    sum += dx * dx + dy * dy;
                    sumCos += dx * de + dy * dn;
                    sumSin += dx * dn - dy * de;
                }
            }
            this.a = sum == 0d ? 1d : sumCos / sum;
            this.b = sum == 0d ? 0d : sumSin / sum;
            this.tx = se - this.a * sx + this.b * sy;
            this.ty = sn - this.b * sx - this.a * sy;
            this.heightPoints = new Observation[count];
            for (int i = 0; i < count; i++)
            {
                Observation point = new Observation();
                point.Enabled = rows[i].Visible;
                point.Position = new Point2D(x[i], y[i], rows[i].Target.Z.Value, rows[i].Target.Z.IsSet);
                point.Reference.Elevation = rows[i].Position.Height;
                this.heightPoints[i] = point;
            }
            this.heights = new PlaneRegression();
            this.heights.Fit(this.heightPoints);
            return true;
        }

        /// <summary>
        /// The closed fit: the seven parameters (as HelmertTransform applies them) that take the
        /// plan points' earth-centred WGS 84 positions onto those of their grid positions on the
        /// pattern's ellipsoid, by least squares on the parameters' small-angle form, improved
        /// until it holds.
        /// </summary>
        private bool FitShift(ReportExporter.Observation[] rows, int count)
        {
            int used = 0;
            Vector3[] from = new Vector3[count], to = new Vector3[count];
            Vector3 middle = default(Vector3);
            for (int i = 0; i < count; i++)
            {
                double latitude, longitude;
                if (!rows[i].Active)
                {
                    continue;
                }
                if (!this.pattern.TryInverse(rows[i].Target.X, rows[i].Target.Y, out latitude, out longitude))
                {
                    return false;
                }
                from[used] = GeodeticMath.GeodeticToCartesian(rows[i].Position);
                to[used] = GeodeticMath.GeodeticToCartesian(latitude, longitude, rows[i].Target.Z.IsSet ? rows[i].Target.Z.Value : rows[i].Position.Height, this.pattern.Limits.Minimum, this.pattern.Limits.Maximum);
                middle.X += from[used].X;
                middle.Y += from[used].Y;
                middle.Z += from[used].Z;
                used++;
            }
            middle.X /= used;
            middle.Y /= used;
            middle.Z /= used;
            // p: the shifts of the middle, the rotations (radians) and the scale difference.
            double[] p = new double[7];
            for (int step = 0; step < 4; step++)
            {
                this.LoadShift(p, middle);
                Matrix normal = new Matrix(7, 7), right = new Matrix(7, 1);
                for (int i = 0; i < used; i++)
                {
                    Vector3 now = this.shift.ApplyForward(from[i]);
                    double x = from[i].X - middle.X, y = from[i].Y - middle.Y, z = from[i].Z - middle.Z;
                    double[][] design =
                    {
                        new[] { -1d, 0d, 0d, 0d, -z, y, -x },
                        new[] { 0d, -1d, 0d, z, 0d, -x, -y },
                        new[] { 0d, 0d, -1d, -y, x, 0d, -z }
                    };
                    double[] residual = { to[i].X - now.X, to[i].Y - now.Y, to[i].Z - now.Z };
                    for (int k = 0; k < 3; k++)
                    {
                        for (int r = 0; r < 7; r++)
                        {
                            right.SetValue(r, 0, right.GetValue(r, 0) + design[k][r] * residual[k]);
                            for (int c = 0; c < 7; c++)
                            {
                                normal.SetValue(r, c, normal.GetValue(r, c) + design[k][r] * design[k][c]);
                            }
                        }
                    }
                }
                Matrix change;
                try
                {
                    change = normal.Inverse().Multiply(right);
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
                for (int r = 0; r < 7; r++)
                {
                    p[r] += change.GetValue(r, 0);
                }
            }
            this.LoadShift(p, middle);
            return true;
        }

        /// <summary>Loads the shift of parameters p (about the middle) in HelmertTransform's
        /// terms: shifts of the earth's centre, rotations in arc seconds.</summary>
        private void LoadShift(double[] p, Vector3 middle)
        {
            const double arcSecond = Math.PI / 648000d;
            double k = p[6], rx = p[3], ry = p[4], rz = p[5];
            this.datum = new GpsToolsNET.CustomDatum
            {
                DeltaX = p[0] - k * middle.X + rz * middle.Y - ry * middle.Z,
                DeltaY = p[1] - k * middle.Y - rz * middle.X + rx * middle.Z,
                DeltaZ = p[2] - k * middle.Z + ry * middle.X - rx * middle.Y,
                RotX = rx / arcSecond,
                RotY = ry / arcSecond,
                RotZ = rz / arcSecond,
                ScaleFactor = k
            };
            this.shift.LoadDatum(this.datum);
        }
    }
}
