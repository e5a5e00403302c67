/*
 * Converts between geographic coordinates and a planar grid in both directions. It chains map
 * projections, a four-coefficient polynomial shift and offsets interpolated from a grid file. The
 * constructor fixes one of two coefficient sets and its matching grid file. TryForward runs the
 * oblique conformal projection, then the forward shift, then adds the interpolated offsets.
 * TryInverse subtracts offsets sampled at the input point, applies the inverse shift and
 * unprojects with the Mercator projection. The owned offset reader is released by Dispose, so
 * transforms have to come before it.
 */
using System;

namespace Geodesy
{
    public sealed class CoordinateTransformer : ProjectionBase
    {
		/// <summary>
		/// Set by the first Dispose2 call, whichever path runs it, so the offset reader is released
		/// at most once.
		/// </summary>
		private bool disposed;

		private ObliqueConformalProjection obliqueProjection;

		private MercatorProjection mercatorProjection;

		private PolynomialShift forwardShift;

		private PolynomialShift inverseShift;

		private GridOffsetReader offsetReader;

		private string gridFileName;

		/// <summary>
		/// Both grid file names are read once when the type initialises; the constructor picks one
		/// and hands it to GridOffsetReader.
		/// </summary>
		public static string PrimaryGridFileName = EmbeddedStrings.ReadPrefixedString(255);

		public static string SecondaryGridFileName = EmbeddedStrings.ReadPrefixedString(310);

		public static double SemiMajorAxis = 6378137;

		public static double InverseFlattening = 298.2572221010000;

		public static double PrimaryForwardA = 119.7358000000000;

		public static double PrimaryForwardB = 31.80510000000000;

		public static double PrimaryForwardC = 0.1155999100000;

		public static double PrimaryForwardD = (-0.227397060000000);

		/// <summary>
		/// The primary inverse coefficients are the exact negations of the primary forward ones;
		/// the secondary pair below differ in magnitude as well as sign.
		/// </summary>
		public static double PrimaryInverseA = -119.7358;

		public static double PrimaryInverseB = -31.8051;

		public static double PrimaryInverseC = -0.11559991;

		public static double PrimaryInverseD = 0.22739706;

		public static double SecondaryForwardA = -32701.361;

		public static double SecondaryForwardB = 13962.1632;

		public static double SecondaryForwardC = 13.97707176;

		public static double SecondaryForwardD = -1006.26886396;

		public static double SecondaryInverseA = 32768.6284;

		public static double SecondaryInverseB = -13802.2702;

		public static double SecondaryInverseC = -13.97689927;

		public static double SecondaryInverseD = 1006.26886393;

		public CoordinateTransformer(bool usePrimary)
        {
			this.obliqueProjection = new ObliqueConformalProjection(CoordinateTransformer.SemiMajorAxis, CoordinateTransformer.InverseFlattening);
			this.mercatorProjection = new MercatorProjection(CoordinateTransformer.SemiMajorAxis, CoordinateTransformer.InverseFlattening);
			// One flag selects the coefficient set and the grid file together, so the shifts and
			// offsets of an instance come from the same set.
			if (usePrimary)
			{
				this.forwardShift = new PolynomialShift(CoordinateTransformer.PrimaryForwardA, CoordinateTransformer.PrimaryForwardB, CoordinateTransformer.PrimaryForwardC, CoordinateTransformer.PrimaryForwardD);
				this.inverseShift = new PolynomialShift(CoordinateTransformer.PrimaryInverseA, CoordinateTransformer.PrimaryInverseB, CoordinateTransformer.PrimaryInverseC, CoordinateTransformer.PrimaryInverseD);
				this.gridFileName = CoordinateTransformer.PrimaryGridFileName;
			}
			else
			{
				this.forwardShift = new PolynomialShift(CoordinateTransformer.SecondaryForwardA, CoordinateTransformer.SecondaryForwardB, CoordinateTransformer.SecondaryForwardC, CoordinateTransformer.SecondaryForwardD);
				this.inverseShift = new PolynomialShift(CoordinateTransformer.SecondaryInverseA, CoordinateTransformer.SecondaryInverseB, CoordinateTransformer.SecondaryInverseC, CoordinateTransformer.SecondaryInverseD);
				this.gridFileName = CoordinateTransformer.SecondaryGridFileName;
			}
			// Built last, because it needs gridFileName from the branch above.
			this.offsetReader = new GridOffsetReader(this.gridFileName);
		}

		public override void Dispose()
		{
			this.Dispose2(true);
			GC.SuppressFinalize(this);
		}

		public override bool IsValid()
		{
			return true;
		}

		protected override void Dispose2(bool disposing)
		{
			// Only the explicit Dispose path (disposing true) touches the reader; from the
			// finalizer the flag is just set.
			if (!this.disposed && disposing && this.offsetReader != null)
			{
				this.offsetReader.Dispose();
				this.offsetReader = null;
			}
			this.disposed = true;
		}

		~CoordinateTransformer()
		{
			this.Dispose2(false);
		}

		public override bool TryForward(double latitude, double longitude, double height, out double x, out double y, out double z)
		{
			bool result = false;
			x = 0;
			y = 0;
			z = 0;
			double projectedX;
			double projectedY;
			this.obliqueProjection.Project(latitude, longitude, out projectedX, out projectedY);
			// The projection's outputs go to the shift in swapped order, projectedY first.
			this.forwardShift.Apply(projectedY, projectedX, out x, out y);
			// Interpolate returns 0 when offsets exist at the shifted point; any other value
			// leaves x and y as the shifted values and returns false. z is always 0.
			if (this.offsetReader.Interpolate(x, y) == 0)
			{
				x += this.offsetReader.GetOffsetX();
				y += this.offsetReader.GetOffsetY();
				result = true;
			}
			return result;
		}

		public override bool TryInverse(double x, double y, double z, out double latitude, out double longitude, out double height)
		{
			bool result = false;
			latitude = 0;
			longitude = 0;
			height = 0;
			double num = 0;
			double num2 = 0;
			int num3 = 0;
			// Offsets are sampled at the input x and y before they are removed, whereas TryForward
			// samples them after its shift.
			num3 = this.offsetReader.Interpolate(x, y);
			if (num3 == 0)
			{
				x -= this.offsetReader.GetOffsetX();
				y -= this.offsetReader.GetOffsetY();
				this.inverseShift.Apply(x, y, out num, out num2);
				// num2 goes first, mirroring the swap in TryForward; height is always left at 0.
				this.mercatorProjection.Unproject(num2, num, out latitude, out longitude);
				result = true;
			}
			return result;
		}
    }
}
