using System;

namespace Geodesy
{
    partial class ObliqueConformalProjection
    {
        /// <summary>
        /// Inverse of Project: removes the false offsets, inverts the stereographic step on the
        /// sphere, then recovers the ellipsoid latitude from the conformal one by iteration.
        /// </summary>
        public void Unproject(double north, double east, out double latitude, out double longitude)
        {
            double dx = north - 500000;
            double dy = east - 500000;
            double rho = Math.Sqrt(dx * dx + dy * dy);
            double c = 2 * Math.Atan(rho / (2 * this.radius * this.scaleFactor));
            double sphereLatitude = this.originSphereLatitude;
            double deltaLongitude = 0;
            if (rho > 0)
            {
                sphereLatitude = Math.Asin(Math.Cos(c) * Math.Sin(this.originSphereLatitude) + dx * Math.Sin(c) * Math.Cos(this.originSphereLatitude) / rho);
                deltaLongitude = Math.Atan2(dy * Math.Sin(c), rho * Math.Cos(this.originSphereLatitude) * Math.Cos(c) - dx * Math.Sin(this.originSphereLatitude) * Math.Sin(c));
            }
            longitude = deltaLongitude / this.alpha + this.centralMeridian;
            // Project sets (1 + sin χ) / (1 - sin χ) = k·(d·num^e)^alpha, so its logarithm gives
            // ln d + e ln num, from which sin φ follows by fixed-point iteration.
            double target = (Math.Log((1 + Math.Sin(sphereLatitude)) / (1 - Math.Sin(sphereLatitude))) - Math.Log(this.k)) / this.alpha;
            double sinLatitude = Math.Tanh(target / 2);
            for (int i = 0; i < 20; i++)
            {
                double next = Math.Tanh((target + this.eccentricity * Math.Log((1 + this.eccentricity * sinLatitude) / (1 - this.eccentricity * sinLatitude))) / 2);
                bool done = Math.Abs(next - sinLatitude) < 1E-15;
                sinLatitude = next;
                if (done)
                {
                    break;
                }
            }
            latitude = Math.Asin(sinLatitude);
        }
    }
}
