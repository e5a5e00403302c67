/*
 * Maps latitude/longitude in radians to easting/northing and back with truncated series. The
 * constructor derives e² and the meridional arc of originLatitude. TryForward sums the point's
 * meridional arc with powers of the scaled longitude difference. TryInverse finds a footpoint
 * latitude from the northing and corrects it with powers of the scaled easting. No scale factor
 * multiplies the result. Both conversions always return true and pass height through.
 */
using System;

namespace Geodesy
{
    public sealed class TransverseMercator : ProjectionBase
    {
        #region private / protected attributes

        private double centralMeridian;

        private double falseNorthing;
        private double semiMajorAxis;
        private double semiMinorAxis;
        private double eccentricitySquared;

        private double originLatitude;
        /// <summary>
        /// Subtracted in TryForward and added in TryInverse so northings count from originLatitude;
        /// it is 0 when originLatitude is 0, since every term then vanishes.
        /// </summary>
        private double originMeridionalArc;

        private double falseEasting;
        #endregion

        public TransverseMercator(double semiMajorAxis, double inverseFlattening, double originLatitude, double centralMeridian,
                           double falseEasting, double falseNorthing)
        {
            this.originLatitude = originLatitude;
            this.centralMeridian = centralMeridian;
            this.falseEasting = falseEasting;
            this.falseNorthing = falseNorthing;
            this.semiMajorAxis = semiMajorAxis;
            var semiMinor = (1 - 1 / inverseFlattening) * this.semiMajorAxis;
            // e² = 1 − (b/a)², with b from the inverse flattening.
            this.eccentricitySquared = 1 - Math.Pow(semiMinor / 
                                                 this.semiMajorAxis, 2);
            // Same series as meridionalArc in TryForward. Both must keep identical coefficients,
            // or points on originLatitude at the central meridian would no longer map to
            // falseNorthing.
            this.originMeridionalArc = this.semiMajorAxis * (
           (1 - this.eccentricitySquared / 4 - 3 * this.eccentricitySquared * this.eccentricitySquared / 64 -
           5 * this.eccentricitySquared * this.eccentricitySquared * this.eccentricitySquared / 256) * this.originLatitude -
           (3 * this.eccentricitySquared / 8 + 3 * this.eccentricitySquared * this.eccentricitySquared / 32 +
           45 * this.eccentricitySquared * this.eccentricitySquared * this.eccentricitySquared / 1024) * Math.Sin(2d * this.originLatitude) +
           (15 * this.eccentricitySquared * this.eccentricitySquared / 256 + 45 * this.eccentricitySquared * this.eccentricitySquared * this.eccentricitySquared / 1024) *
           Math.Sin(this.originLatitude * 4d) - (35 * this.eccentricitySquared * this.eccentricitySquared * this.eccentricitySquared / 3072) * Math.Sin(6d * this.originLatitude));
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
            // A = Δλ · cos φ; it is 0 on the central meridian, giving x = falseEasting and y =
            // falseNorthing + M − M0.
            var longitudeTerm = (longitude - 
                                  this.centralMeridian) * Math.Cos(latitude);
            var tanSquared = Math.Tan(latitude) * Math.Tan(latitude);
            var radiusOfCurvature = this.semiMajorAxis / 
                  Math.Sqrt(1 - this.eccentricitySquared * Math.Sin(latitude) * 
                            Math.Sin(latitude));
            // η² = e²cos²φ/(1 − e²), the ellipsoidal term in the A⁴ and A⁵ coefficients.
            var etaSquared = this.eccentricitySquared * Math.Cos(latitude) *
                                Math.Cos(latitude) / (1 - this.eccentricitySquared);
            // Meridional arc from the equator to latitude, a series in e² up to e⁶.
            var meridionalArc = this.semiMajorAxis * (
                                    (1 - 
             this.eccentricitySquared / 4 - 3 *
             this.eccentricitySquared * this.eccentricitySquared /
             64 - 5 * this.eccentricitySquared * 
             this.eccentricitySquared * this.eccentricitySquared / 256) * latitude -
            (3 * this.eccentricitySquared / 8 + 3 * this.eccentricitySquared *
             this.eccentricitySquared / 32  + 45 * 
             this.eccentricitySquared * this.eccentricitySquared * 
             this.eccentricitySquared / 1024) * 
            Math.Sin(2 * latitude) + (15 * this.eccentricitySquared * this.eccentricitySquared / 
            256 + 45 * this.eccentricitySquared * this.eccentricitySquared *
            this.eccentricitySquared  / 1024) * Math.Sin(latitude * 4) - (35 * 
            this.eccentricitySquared *
            this.eccentricitySquared  * this.eccentricitySquared / 3072) * Math.Sin(6d * latitude));

            // Only even powers of A appear, so points equally far east and west of the central
            // meridian get the same northing.
            var northingOffset = meridionalArc - this.originMeridionalArc + 
            radiusOfCurvature * Math.Tan(latitude) * (
            longitudeTerm * longitudeTerm / 2 + (5 -
             tanSquared
            + 6 * etaSquared) * Math.Pow(longitudeTerm, 4) / 24);

            y = this.falseNorthing + northingOffset;
            // Only odd powers of A appear, so mirror points get eastings symmetric about
            // falseEasting.
            x = this.falseEasting + radiusOfCurvature * (longitudeTerm  - 
                          tanSquared *
                          Math.Pow(longitudeTerm, 3) / 6 - (8 - 
                          tanSquared +
                          8 * etaSquared) * tanSquared *
                          Math.Pow(longitudeTerm, 5) / 120);
            outHeight = height;
            return true;
        }

        public override bool TryInverse(double x, double y, double height,
                                                  out double latitude, out double longitude, out double outHeight)
        {
            latitude = 0;
            longitude = 0;
            outHeight = 0;
            // Arc length from the equator along the central meridian to the footpoint.
            var meridionalArc = this.originMeridionalArc + 
            (y - this.falseNorthing);
            // μ: the arc divided by a times the linear coefficient of the arc series.
            var mu = meridionalArc / (this.semiMajorAxis * (
            1 - this.eccentricitySquared / 4 - 3 * this.eccentricitySquared *
            this.eccentricitySquared / 64 - 5 * Math.Pow(this.eccentricitySquared, 3) / 256));
            // e1 = (1 − √(1 − e²))/(1 + √(1 − e²)); with e² ≈ 0.00669438 this is about 0.0016792.
            var e1 = (1 - Math.Pow(1 - this.eccentricitySquared, 1d/2)) 
                                    /
                          (1 + Math.Pow(1 - this.eccentricitySquared, 1d/2));
            // Footpoint latitude from sin 2μ, sin 4μ and sin 6μ terms; it equals μ when e1 is 0.
            var footprintLatitude = mu + (3 * 
            e1 / 2 - 
                         27 * Math.Pow(e1, 3)
            / 32) * Math.Sin(2 * mu) + (21 * Math.Pow(e1, 2) / 16 - 
            55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu) +
            151 * Math.Pow(e1, 3) / 96 * Math.Sin(6 * mu);
            var tanSquared = Math.Tan(footprintLatitude) * 
                          Math.Tan(footprintLatitude);
            var radiusOfCurvature = this.semiMajorAxis / Math.Pow(1 - this.eccentricitySquared *
                             Math.Sin(footprintLatitude) * Math.Sin(footprintLatitude), 1d/2);
            // D = (x − falseEasting)/N1; on the central meridian D = 0, so latitude is the
            // footpoint latitude and longitude is centralMeridian.
            var eastingTerm = (x - this.falseEasting) / radiusOfCurvature;
            // Meridian radius of curvature a(1 − e²)/(1 − e²sin²φ1)^(3/2) at the footpoint.
            var meridianRadius = this.semiMajorAxis * (1 - this.eccentricitySquared) / 
                                       Math.Pow(1 - 
                                                this.eccentricitySquared *
                                                Math.Sin(footprintLatitude) * 
                          Math.Sin(footprintLatitude), 3d/2d);
            // The correction uses even powers of D, so mirror eastings give the same latitude.
            latitude = footprintLatitude - radiusOfCurvature * Math.Tan(footprintLatitude) /
                    meridianRadius * (
                    eastingTerm * eastingTerm / 2 - (1 + 3 * tanSquared) *
                    Math.Pow(eastingTerm, 4) / 24);
            // Odd powers of D divided by cos φ1 give the offset from the central meridian.
            longitude = this.centralMeridian + (eastingTerm - tanSquared *
                      Math.Pow(eastingTerm, 3) / 3 + (1 + 3 * tanSquared) * tanSquared * 
                       Math.Pow(eastingTerm, 5) / 15) / Math.Cos(footprintLatitude); 
            outHeight = height;
            return true;
        }
    }
}
