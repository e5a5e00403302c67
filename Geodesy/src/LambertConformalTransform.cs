/*
 * Converts between geographic coordinates in radians and planar easting and northing. It maps the
 * ellipsoid onto a sphere, rotates that sphere about a fixed pivot latitude, and applies a
 * Mercator-style formula with fixed false offsets. TryForward and TryInverse mirror each other and
 * share the constructor's constants. The inverse recovers ellipsoidal latitude by fixed-point
 * iteration. Height passes through unchanged, and both methods always return true.
 */
using System;

namespace Geodesy
{
public sealed class LambertConformalTransform : ProjectionBase
{
	private double radius;
	private double sphereConstant;
	private double exponentN;
	private double scaleFactor;
	private double eccentricity;

	/// <summary>
	/// These constants are only assigned here, so every call uses the same projection parameters.
	/// </summary>
	public LambertConformalTransform()
	{
		this.radius = 6379743.001;
		this.sphereConstant = 1.0031100083;
		this.exponentN = 1.00071970490;
		this.scaleFactor = 0.99993;
		this.eccentricity = 0.0818205679;
	}

	public override void Dispose()
	{
		this.Dispose2(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Holds nothing to release and only sets the inherited flag, so repeated calls end in the same
	/// state.
	/// </summary>
	protected override void Dispose2(bool disposing)
	{
		if (!this.isDisposed)
		{
		}
		this.isDisposed = true;
	}

	~LambertConformalTransform()
	{
		this.Dispose2(false);
	}

	public override bool IsValid()
	{
		return true;
	}

	public override bool TryForward(double latitude, double longitude, double height, out double easting, out double northing, out double heightOut)
	{
		double phi = latitude;
		double deltaLambda = longitude - this.DegreesToRadians(19.04857177777778);
		// Maps geodetic latitude onto the sphere: the conformal tangent term is scaled and raised
		// to exponentN, and the eccentricity factor accounts for the ellipsoid's flattening.
		double sphereAux = Math.Atan(this.sphereConstant * Math.Pow(Math.Tan(0.78539816339744828 + phi / 2.0), this.exponentN) * Math.Pow((1.0 - this.eccentricity * Math.Sin(phi)) / (1.0 + this.eccentricity * Math.Sin(phi)), this.exponentN * this.eccentricity / 2.0));
		// 0.785398… is pi/4, so this inverts atan(tan(pi/4 + x/2)) to get the sphere latitude.
		double sphereLatitude = (sphereAux - 0.78539816339744828) * 2.0;
		double sphereLongitude = this.exponentN * deltaLambda;
		double pivotLatitude = this.DegreesToRadians(47.1);
		// Rotates the sphere about the pivot latitude. A point on the origin meridian at the pivot
		// gives asin(sin(s − p)) = 0, so northing comes out exactly 200000.
		double obliqueLatitude = Math.Asin(Math.Sin(sphereLatitude) * Math.Cos(pivotLatitude) - Math.Cos(sphereLatitude) * Math.Sin(pivotLatitude) * Math.Cos(sphereLongitude));
		// Asin keeps the oblique longitude within ±pi/2.
		double obliqueLongitude = Math.Asin(Math.Cos(sphereLatitude) * Math.Sin(sphereLongitude) / Math.Cos(obliqueLatitude));
		// On the origin meridian deltaLambda is 0, so obliqueLongitude is 0 and easting is exactly
		// 650000.
		northing = this.radius * this.scaleFactor * Math.Log(Math.Tan(0.78539816339744828 + obliqueLatitude / 2.0)) + 200000.0;
		easting = this.radius * this.scaleFactor * obliqueLongitude + 650000.0;
		heightOut = height;
		return true;
	}

	public override bool TryInverse(double easting, double northing, double height, out double latitude, out double longitude, out double heightOut)
	{
		double northOffset = northing - 200000.0;
		double eastOffset = easting - 650000.0;
		// Undoes the Mercator step: 2·atan(exp(y)) − pi/2.
		double obliqueLatitude = 2.0 * Math.Atan(Math.Exp(northOffset / this.radius / this.scaleFactor)) - 1.5707963267948966;
		double obliqueLongitude = eastOffset / this.radius / this.scaleFactor;
		double pivotLatitude = this.DegreesToRadians(47.1);
		double sphereLatitude = Math.Asin(Math.Sin(obliqueLatitude) * Math.Cos(pivotLatitude) + Math.Cos(obliqueLatitude) * Math.Sin(pivotLatitude) * Math.Cos(obliqueLongitude));
		double sphereLongitude = Math.Asin(Math.Cos(obliqueLatitude) * Math.Sin(obliqueLongitude) / Math.Cos(sphereLatitude));
		double longitudeResult = sphereLongitude / this.exponentN + this.DegreesToRadians(19.04857177777778);
		// The first estimate leaves out the eccentricity correction, which amounts to a correction
		// of 1.
		double previousLatitude = 2.0 * Math.Atan(Math.Pow(1.0 / this.sphereConstant * Math.Tan(0.78539816339744828 + sphereLatitude / 2.0), 1.0 / this.exponentN)) - 1.5707963267948966;
		double correction = Math.Pow((1.0 - this.eccentricity * Math.Sin(previousLatitude)) / (1.0 + this.eccentricity * Math.Sin(previousLatitude)), this.exponentN * this.eccentricity / 2.0);
		double latitudeResult = 2.0 * Math.Atan(Math.Pow(1.0 / this.sphereConstant / correction * Math.Tan(0.78539816339744828 + sphereLatitude / 2.0), 1.0 / this.exponentN)) - 1.5707963267948966;
		// Iterates until successive latitudes differ by at most 1e-12 radians. The loop has no
		// iteration cap.
		while (Math.Abs(latitudeResult - previousLatitude) > 1E-12)
		{
			previousLatitude = latitudeResult;
			correction = Math.Pow((1.0 - this.eccentricity * Math.Sin(previousLatitude)) / (1.0 + this.eccentricity * Math.Sin(previousLatitude)), this.exponentN * this.eccentricity / 2.0);
			latitudeResult = 2.0 * Math.Atan(Math.Pow(1.0 / this.sphereConstant / correction * Math.Tan(0.78539816339744828 + sphereLatitude / 2.0), 1.0 / this.exponentN)) - 1.5707963267948966;
		}
		latitude = latitudeResult;
		longitude = longitudeResult;
		heightOut = height;
		return true;
	}

	private double DegreesToRadians(double degrees)
	{
		double num = degrees * Math.PI;
		return num / 180.0;
	}
}
}
