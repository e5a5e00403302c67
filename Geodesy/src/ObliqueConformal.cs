/*
 * Converts between ellipsoidal latitude/longitude in radians and planar x/y in three stages. The
 * constructor precomputes the constants of a conformal mapping from the ellipsoid onto a sphere.
 * TryForward maps a point onto that sphere, rotates it using the sine and cosine of
 * centreLatitude, and projects the rotated coordinates onto a cone. TryInverse undoes each stage
 * in reverse order. An optional polynomial correction and a sign flip for a negative scale factor
 * sit between the cone coordinates and the false easting/northing, applied in mirrored order in
 * the two directions.
 */
using System;

namespace Geodesy
{
    public sealed class ObliqueConformal : ProjectionBase
    {
        #region private / protected attributes
        /// <summary>
        /// Because the loop in TryInverse tests --iterations &gt;= 0 after each pass, its body can
        /// run up to 16 times.
        /// </summary>
        private const int MaxIterations = 15;
        /// <summary>
        /// Radian difference between two successive latitude estimates at which TryInverse stops
        /// iterating.
        /// </summary>
        private const double ConvergenceTolerance = 1E-11;
        /// <summary>
        /// π/4, used in every tan(φ/2 + π/4) term.
        /// </summary>
        private const double QuarterPi = Math.PI / 4.0;

        /// <summary>
        /// Constant terms of the two correction polynomials: the values ComputeCorrection returns
        /// when dx and dy are both zero.
        /// </summary>
        private const double CorrectionY0 = 0.02946529277;
        private const double CorrectionX0 = 0.02515965696;
        /// <summary>
        /// The linear coefficients appear in both polynomials, with Coefficient2 entering
        /// correctionY with the opposite sign. Coefficient5 and Coefficient6 swap between the dy-
        /// and dx-led cubic terms.
        /// </summary>
        private const double Coefficient1 = 0.0000001193845912;
        private const double Coefficient2 = -0.0000004668270147;
        private const double CoefficientY4 = 9.233980362E-12;
        private const double CoefficientX4 = 1.523735715E-12;
        private const double Coefficient6 = 1.696780024E-18;
        private const double Coefficient5 = 4.408314235E-18;
        private const double CoefficientX8 = -8.331083518E-24;
        private const double CoefficientY8 =
            -3.689471323E-24;

        private double falseEasting;

        private double falseNorthing;

        /// <summary>
        /// All angle fields are in radians, as every trigonometric call here treats them.
        /// </summary>
        protected double centreLatitude;

        protected double centreAzimuth;
        private double sinCentreLatitude;

        private double cosCentreLatitude;

        private double sinAzimuth;

        /// <summary>
        /// tan(centreAzimuth/2 + π/4), reused in rhoConstant and when recovering obliqueLatitude in
        /// TryInverse.
        /// </summary>
        private double tanHalfAzimuth;

        /// <summary>
        /// Exponent of the ellipsoid-to-sphere mapping. When eccentricitySquared is 0 it equals 1
        /// and kConstant equals 1, so sphere latitude equals geodetic latitude.
        /// </summary>
        private double alpha;

        private double halfAlphaEccentricity;

        /// <summary>
        /// Chosen so that originLatitude maps to asin(sin originLatitude / alpha) on the sphere;
        /// inverseKConstant = kConstant^(1/alpha) serves TryInverse.
        /// </summary>
        private double kConstant;

        private double inverseKConstant;

        /// <summary>
        /// rhoConstant is radiusConstant times tanHalfAzimuth^sinAzimuth, so dividing it by tan(S/2
        /// + π/4)^sinAzimuth in TryForward gives rho.
        /// </summary>
        private double radiusConstant;

        private double rhoConstant;

        protected double centralMeridian;
        protected double originLatitude;

        protected double scaleFactor;

        protected double eccentricitySquared;

        protected double eccentricity;

        private double semiMajorAxis;
        private double semiMinorAxis;
        /// <summary>
        /// When true, ComputeCorrection's shifts are subtracted after projecting and added back
        /// before inverting.
        /// </summary>
        private bool applyCorrection;
        #endregion
        #region internal methods
        /// <summary>
        /// Initializes an instance of the ObliqueConformal class.
        /// </summary>
        public ObliqueConformal
                                            (double semiMajorAxis,
                                             double inverseFlattening,
                                             double originLatitude,
                                             double centreLongitude,
                                             double centreAzimuth,
                                             double centreLatitude,
                                             double falseEasting,
                                             double falseNorthing,
                                             double scaleFactor,
                                             bool applyCorrection)
        {
            this.semiMajorAxis = semiMajorAxis;
            // b = a(1 − 1/inverseFlattening); for a = 6378137 and 298.257223563 this is about
            // 6356752.3.
            this.semiMinorAxis = (1 - 1 / inverseFlattening) * this.semiMajorAxis;
            var originLat = originLatitude;
            var centreLat = centreLatitude;
            var azimuth = centreAzimuth;
            var scale = scaleFactor;
            var easting = falseEasting;
            var northing = falseNorthing;

            this.originLatitude = originLat;
            this.centralMeridian = centreLongitude;
            this.centreLatitude = centreLat;
            this.centreAzimuth = azimuth;
            this.scaleFactor = scale;
            this.falseEasting = easting * 1.0;
            this.falseNorthing = northing * 1.0;

            // e² = 1 − b²/a², about 0.00669438 for those values.
            this.eccentricitySquared = 
                 1 - this.semiMinorAxis * this.semiMinorAxis /
                 (this.semiMajorAxis * this.semiMajorAxis);

            this.eccentricity = Math.Sqrt(this.eccentricitySquared);
            this.sinCentreLatitude = Math.Sin(this.centreLatitude);
            this.cosCentreLatitude = Math.Cos(this.centreLatitude);
            this.sinAzimuth = Math.Sin(this.centreAzimuth);
            this.tanHalfAzimuth = Math.Tan(this.centreAzimuth / 2.0 +
                                                          QuarterPi);

            double sinOrigin = Math.Sin(this.originLatitude);
            double cosOrigin = Math.Cos(this.originLatitude);
            var cosOriginSquared = cosOrigin * cosOrigin;

            // alpha = √(1 + e²cos⁴φ0/(1 − e²)); with φ0 = 0 and e² ≈ 0.00669438 this is √1.0067395
            // ≈ 1.00336.
            this.alpha = Math.Sqrt(1 +
                                                          this.eccentricitySquared *
                                                          cosOriginSquared *
                                                          cosOriginSquared /
                                                          (1 - this.eccentricitySquared));
            this.halfAlphaEccentricity = this.alpha *
                                                  this.eccentricity / 2.0;

            double sphereOriginLatitude = Math.Asin(sinOrigin /
                                                              this.alpha);
            double eSinOrigin = this.eccentricity *
                                                  sinOrigin;
            double eccentricityTerm = Math.Pow((1 - eSinOrigin) /
                                                               (1 + eSinOrigin),
                                                               halfAlphaEccentricity); 
            // k = tan(φ0/2 + π/4)^α · ((1 − e sinφ0)/(1 + e sinφ0))^(αe/2) / tan(U0/2 + π/4). This
            // makes the forward sphere latitude of originLatitude exactly U0.
            this.kConstant = Math.Pow(Math.Tan(this.originLatitude / 2 +
                                                                      QuarterPi),
                                                              this.alpha) *
                                                  eccentricityTerm /
                                                  Math.Tan(sphereOriginLatitude / 2 + QuarterPi);

            //backward
            this.inverseKConstant =
                Math.Pow(1.0 / this.kConstant, -1.0 / this.alpha);

            double radiusFactor = Math.Sqrt(1 - this.eccentricitySquared) /
                                                       (1 - this.eccentricitySquared * sinOrigin *
                                                        sinOrigin);

            // Uses |scaleFactor| so the cone is the same for either sign; a negative scaleFactor
            // instead mirrors x and y in TryForward and TryInverse.
            this.radiusConstant = Math.Abs(this.scaleFactor) * radiusFactor /
                                             Math.Tan(this.centreAzimuth);

            this.rhoConstant = this.radiusConstant *
                                                 Math.Pow(this.tanHalfAzimuth, this.sinAzimuth);

            this.applyCorrection = applyCorrection;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void Dispose2(bool disposing)
        {
            this.isDisposed = true;
        }

        public override bool IsValid()
        {
            return true;
        }

        public override bool TryForward(double latitude, double longitude, double height,
                                                  out double x, out double y, out double outHeight)
        {
            // The out parameters are assigned up front to satisfy the language; this method has no
            // failure path and always returns true.
            x = 0;
            y = 0;
            outHeight = 0;

            // Δλ is taken from the centre longitude.
            var deltaLongitude = longitude - this.centralMeridian;
            var phi = latitude;

            var eSinPhi = this.eccentricity *
                                                Math.Sin(phi);
            // Ellipsoidal factor ((1 − e sinφ)/(1 + e sinφ))^(αe/2); it is 1 when eccentricity is
            // 0.
            var eccentricityTerm = Math.Pow((1 - eSinPhi) /
                                                          (1 + eSinPhi),
                                                          this.halfAlphaEccentricity);

            // U = 2(atan(tan(φ/2 + π/4)^α / k · factor) − π/4); with e = 0, α = 1 and k = 1 this
            // returns φ.
            var sphereLatitude = 2 * (
                Math.Atan(Math.Pow(Math.Tan(phi / 2.0 + QuarterPi), this.alpha) /
                          this.kConstant *
                          eccentricityTerm) - QuarterPi);
            // The longitude difference is scaled by alpha and negated; TryInverse negates it and
            // divides by alpha to recover it.
            var sphereLongitude = -deltaLongitude * this.alpha;

            var cosSphereLatitude = Math.Cos(sphereLatitude);

            // sin S = cos c · sin U + sin c · cos U · cos V with c = centreLatitude; for c = 0 and
            // V = 0 this gives S = U.
            var obliqueLatitude = Math.Asin(this.cosCentreLatitude *
                                                           Math.Sin(sphereLatitude) +
                                                           this.sinCentreLatitude * cosSphereLatitude *
                                                           Math.Cos(sphereLongitude));

            // Asin limits the oblique longitude to [−π/2, π/2].
            var obliqueLongitude = Math.Asin(cosSphereLatitude *
                                                           Math.Sin(sphereLongitude) /
                                                           Math.Cos(obliqueLatitude));
            // sinAzimuth acts as the cone constant, scaling oblique longitude into the polar angle
            // on the plane.
            var theta = this.sinAzimuth *
                                                obliqueLongitude;
            // rho falls as obliqueLatitude rises; the exponent matches the one built into
            // rhoConstant.
            var rho = this.rhoConstant /
                                                Math.Pow(Math.Tan(obliqueLatitude / 2.0 +
                                                                  QuarterPi),
                                                         this.sinAzimuth);

            // y takes cos θ and x takes sin θ, so θ is measured from the y axis; rho is
            // dimensionless until multiplied by semiMajorAxis.
            y = rho * Math.Cos(theta) *
                this.semiMajorAxis;

            x = rho * Math.Sin(theta) *
                this.semiMajorAxis;

            outHeight = height;

            if (this.applyCorrection)
            {
                double correctionX, correctionY;
                // The correction is evaluated at the uncorrected cone coordinates.
                this.ComputeCorrection(x, y,
                                                  out correctionX,
                                                  out correctionY);

                x = x - correctionX;
                y = y - correctionY;
            }

            // The mirror is applied before the false offsets; TryInverse removes the offsets first
            // and then mirrors, keeping the two orders consistent.
            if (this.scaleFactor < 0)
            {
                y = -y;
                x = -x;
            }

            x = x + this.falseEasting;
            y = y + this.falseNorthing;
            return true;
        }

        /// <summary>
        /// Returns two shifts in the units of x and y from polynomials of up to fourth degree in dx
        /// and dy; it writes no fields and serves both directions.
        /// </summary>
        private void ComputeCorrection(double x, double y,
                                out double correctionX, out double correctionY)
        {
            // Centres the polynomials on a fixed point; at x = 654000, y = 1089000 the corrections
            // reduce to CorrectionX0 and CorrectionY0.
            var dx = x - 654000.0;
            var dy = y - 1089000.0;


            // Terms by degree: linear; dx·dy and dy² − dx²; cubic dy(dy² − 3dx²) and dx(3dy² −
            // dx²); quartic dx·dy(dy² − dx²) and dy⁴ + dx⁴ − 6dx²dy².
            correctionX = CorrectionX0 +
                     Coefficient1 * dx +
                     Coefficient2 * dy +
                     1.8467960724E-11 * dx * dy +
                     CoefficientX4 *
                         (dy * dy - dx * dx) +
                     Coefficient5 *
                                                dy *
                                               (dy * dy - 3.0 * dx * dx) +
                     Coefficient6 *
                                                dx *
                                               (3.0 * dy * dy - dx * dx) -
                     -1.4757885292E-23 * dx * dy *
                                                             (dy * dy - dx * dx) +
                     CoefficientX8 *
                                                             (dy * dy * dy * dy +
                                                              dx * dx * dx * dx -
                                                              6.0 * dy * dy * dx * dx);

            // Same term structure as correctionX, with its own dx·dy, quadratic, quartic and
            // eighth-order-coefficient values.
            correctionY = CorrectionY0 + Coefficient1 * dy -
                     Coefficient2 * dx -
                     3.04747143E-12 * dx * dy +
                     CoefficientY4 *
                     (dy * dy - dx * dx) +
                     Coefficient6 * dy *
                     (dy * dy - 3.0 * dx * dx) -
                     Coefficient5 * dx *
                     (3.0 * dy * dy - dx * dx) +
                     -3.3324334072E-23 * dx * dy *
                     (dy * dy - dx * dx) +
                     CoefficientY8 * (dy * dy * dy * dy +
                                                             dx * dx * dx * dx -
                                                             6.0 * dy * dy * dx * dx);
        }

        public override bool TryInverse(double x, double y, double height,
                                                  out double latitude, out double longitude, out double outHeight)
        {
            // TryForward's steps are undone in reverse: false offsets, sign flip, correction, then
            // cone, rotation and sphere.
            x = x - this.falseEasting;
            y = y - this.falseNorthing;

            if (this.scaleFactor < 0)
            {
                y = -y;
                x = -x;
            }

            double correctionX, correctionY;
            // Here the correction is evaluated at the already shifted point rather than the
            // uncorrected one. Forward and inverse therefore agree only as far as the polynomial
            // changes little across the shift.
            if (this.applyCorrection)
            {
                this.ComputeCorrection(x, y, out correctionX,
                                                  out correctionY);
                x = x + correctionX;
                y = y + correctionY;
            }

            // Dividing by semiMajorAxis gives the dimensionless rho; the negations cancel inside
            // Atan2(−normX, −normY), which equals Atan2(x, y) and matches x = ρ sin θ, y = ρ cos
            // θ.
            var normX = -x / this.semiMajorAxis;
            var normY = -y / this.semiMajorAxis;

            var rho = Math.Sqrt(normX * normX +
                                                          normY * normY);
            var theta = Math.Atan2(-normX, -normY);

            var obliqueLongitude = theta / this.sinAzimuth;

            // Inverts rho = rhoConstant / tan(S/2 + π/4)^n with n = sinAzimuth. Because
            // rhoConstant = radiusConstant · tanHalfAzimuth^n, tan(S/2 + π/4) =
            // (radiusConstant/rho)^(1/n) · tanHalfAzimuth. For positive n, rho = 0 makes the ratio
            // infinite and S = π/2.
            var obliqueLatitude = 2.0 * (Math.Atan(Math.Pow(this.radiusConstant / rho,
                                                                        1.0 / this.sinAzimuth) *
                                                               this.tanHalfAzimuth) -
                                                         QuarterPi);

            var cosObliqueLatitude = Math.Cos(obliqueLatitude);

            // Reverse rotation: sin U = cos c · sin S − sin c · cos S · cos D.
            var sphereLatitude = Math.Asin(this.cosCentreLatitude *
                                                           Math.Sin(obliqueLatitude) -
                                                           this.sinCentreLatitude * cosObliqueLatitude *
                                                           Math.Cos(obliqueLongitude));

            // Equals tan(φ/2 + π/4) · ((1 − e sinφ)/(1 + e sinφ))^(e/2) for the sought φ. Since φ
            // appears on both sides, the loop below solves it iteratively.
            var isometricTerm = this.inverseKConstant *
                                            Math.Pow(Math.Tan(sphereLatitude /
                                                              2 + QuarterPi),
                                                              1.0 / this.alpha);

            var sphereLongitude = Math.Asin(cosObliqueLatitude * Math.Sin(obliqueLongitude) /
                                                           Math.Cos(sphereLatitude));
            var deltaLongitude = -sphereLongitude / this.alpha;

            // The iteration starts from latitude 0; previousLatitude's initial value is
            // overwritten on the first pass.
            var latitudeEstimate = 0.0;
            var previousLatitude = sphereLatitude;
            var iterations = MaxIterations;

            do
            {
                previousLatitude = latitudeEstimate;
                var eSinPhi = this.eccentricity *
                                                    Math.Sin(previousLatitude);
                // Fixed-point step φ = 2(atan(isometricTerm · ((1 + e sinφ)/(1 − e sinφ))^(e/2)) −
                // π/4). With e = 0 the first pass is exact and the second confirms it.
                latitudeEstimate = 2.0 * (Math.Atan(isometricTerm *
                                                                 Math.Pow((1 + eSinPhi) /
                                                                          (1 - eSinPhi),
                                                                          this.eccentricity / 2.0)) - QuarterPi);

                // If the tolerance is never met, the last estimate is kept and the method still
                // returns true.
                if (Math.Abs(previousLatitude - latitudeEstimate) <=
                    ConvergenceTolerance)
                {
                    break;
                }
            } while (--iterations >= 0);

            // Reverses the forward scaling by alpha and restores the centre longitude.
            longitude = deltaLongitude + this.centralMeridian;
            latitude = latitudeEstimate;
            outHeight = height;
            return true;
        }
        #endregion
    }
}
