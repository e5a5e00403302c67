/*
 * Projects ellipsoidal latitude and longitude in radians to plane coordinates. It first maps them
 * conformally onto a sphere, then applies a stereographic projection about a fixed origin. The
 * constructor derives the sphere radius, alpha, k and the origin's sphere latitude from the
 * ellipsoid and the constant d. Project reuses these values and rewrites the field w on each call.
 */
using System;

namespace Geodesy
{
    sealed partial class ObliqueConformalProjection
	{
		private double semiMajorAxis;

		private double inverseFlattening;

		private double centralMeridian;

		private double scaleFactor;

		private double eccentricity;

		private double w;

		private double radius;

		private double alpha;

		private double k;

		private double originSphereLatitude;

		public ObliqueConformalProjection(double semiMajorAxis, double inverseFlattening)
		{
			this.semiMajorAxis = semiMajorAxis;
			this.inverseFlattening = inverseFlattening;
			double d = 0.8028514559173915;
			this.centralMeridian = 0.4363323129985824000;
			this.scaleFactor = 0.999750000000000;
			double num = 1.0 / this.inverseFlattening;
			double num2 = this.semiMajorAxis * (1 - num);
			// b = a(1 - 1/f) and e = sqrt((a² - b²)/a²); with an inverse flattening of 298.2572221
			// this gives e² ≈ 0.0066944.
			this.eccentricity = Math.Sqrt((this.semiMajorAxis * this.semiMajorAxis - num2 * num2) / (this.semiMajorAxis * this.semiMajorAxis));
			this.w = Math.Sqrt(1 - this.eccentricity * this.eccentricity * Math.Sin(d) * Math.Sin(d));
			this.radius = this.semiMajorAxis * (1 - this.eccentricity * this.eccentricity) / (this.w * this.w * this.w);
			// The radius becomes sqrt(M·N) at d, where M = a(1 - e²)/w³ is the meridian radius of
			// curvature and N = a/w is the prime-vertical one.
			this.radius = Math.Sqrt(this.radius * this.semiMajorAxis / this.w);
			this.alpha = Math.Sqrt(1 + this.eccentricity * this.eccentricity * Math.Cos(d) * Math.Cos(d) * Math.Cos(d) * Math.Cos(d) / (1 - this.eccentricity * this.eccentricity));
			double num3 = (1 + Math.Sin(d)) / (1 - Math.Sin(d));
			double num4 = (1 - this.eccentricity * Math.Sin(d)) / (1 + this.eccentricity * Math.Sin(d));
			double num5 = Math.Exp(this.alpha * Math.Log(num3 * Math.Exp(this.eccentricity * Math.Log(num4))));
			this.k = (this.alpha + Math.Sin(d)) * (1 - (num5 - 1) / (num5 + 1)) / ((this.alpha - Math.Sin(d)) * (1 + (num5 - 1) / (num5 + 1)));
			double num6 = this.k * num5;
			this.originSphereLatitude = (num6 - 1) / (num6 + 1);
			// (s - 1)/(s + 1) followed by atan(v/sqrt(1 - v²)) is an arcsine, so this is the
			// sphere latitude whose sine is (k·num5 - 1)/(k·num5 + 1); Project repeats the same
			// steps for each point.
			this.originSphereLatitude = Math.Atan(this.originSphereLatitude / Math.Sqrt(1 - this.originSphereLatitude * this.originSphereLatitude));
		}

		public void Project(double latitude, double longitude, out double x, out double y)
		{
			double d = (1 + Math.Sin(latitude)) / (1 - Math.Sin(latitude));
			double num = (1 - this.eccentricity * Math.Sin(latitude)) / (1 + this.eccentricity * Math.Sin(latitude));
			// The field w is reused as scratch here, replacing its constructor value, which
			// nothing needs after construction.
			this.w = this.k * Math.Exp(this.alpha * Math.Log(d * Math.Exp(this.eccentricity * Math.Log(num))));
			double num2 = (this.w - 1) / (this.w + 1);
			num2 = Math.Atan(num2 / Math.Sqrt(1 - num2 * num2));
			// The sphere longitude stretches the offset from the central meridian by alpha.
			double num3 = this.alpha * (longitude - this.centralMeridian) + this.centralMeridian;
			double num4 = 1 + Math.Sin(num2) * Math.Sin(this.originSphereLatitude) + Math.Cos(num2) * Math.Cos(this.originSphereLatitude) * Math.Cos(num3 - this.centralMeridian);
			// y comes from the east-west term sin(num3 - centralMeridian) and x from the
			// north-south term. Both are scaled by 2·radius·scaleFactor, divided by the
			// stereographic denominator num4 and then shifted by 500000.
			y = 2 * this.radius * this.scaleFactor * Math.Cos(num2) * Math.Sin(num3 - this.centralMeridian) / num4;
			x = 2 * this.radius * this.scaleFactor * (Math.Cos(this.originSphereLatitude) * Math.Sin(num2) - Math.Sin(this.originSphereLatitude) * Math.Cos(num2) * Math.Cos(num3 - this.centralMeridian)) / num4;
			x += 500000;
			y += 500000;
		}
	}
}
