using System;
using System.Globalization;
using System.Linq;
using Geodesy;

namespace Examples
{
	/// <summary>
	/// Geodesy (angles in degrees).
	///   PROJECTION LAT LON     projects the point and back: lambert (the oblique Mercator of LambertConformalTransform),
	///                          transverse (TransverseMercator on WGS84, central meridian of LON's 6-degree zone),
	///                          oblique (ObliqueConformal on Bessel, without and with its correction), stereo
	///                          (ObliqueConformalProjection on GRS80, back through MercatorProjection), transformer
	///                          (CoordinateTransformer) or composite (CompositeProjection)
	///   geoid LAT LON [GRID]   the geoid height from a grid file (GeoidGridReader), or without one from GeoidHeightLookup
	///   offsets GRID X Y       the two offsets at X Y of an offset grid file (GridOffsetReader), added to X Y
	///   shift A B C D X Y      the plane shift of PolynomialShift (A, B metres, C ppm, D arc seconds) applied to X Y
	/// </summary>
	public static class Geodesy
	{
		const double Degree = Math.PI / 180;

		public static int Run(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: Examples.exe geodesy PROJECTION LAT LON | geoid LAT LON [GRID] | offsets GRID X Y | shift A B C D X Y");
				return 2;
			}
			CultureInfo invariant = CultureInfo.InvariantCulture;
			double[] values = args.Skip(args[0] == "offsets" ? 2 : 1).Take(args[0] == "geoid" ? 2 : 6).Select(a => double.Parse(a, invariant)).ToArray();
			try
			{
				switch (args[0])
				{
					case "geoid":
						if (args.Length > 3)
							using (GeoidGridReader grid = new GeoidGridReader(args[3], false))
							{
								int status = grid.Interpolate(values[0], values[1]);
								Console.WriteLine(status == 0 ? string.Format(invariant, "geoid height {0:F3} m", grid.GetHeight()) : "no geoid height here (status " + status + ")");
							}
						else
							using (GeoidHeightLookup lookup = new GeoidHeightLookup())
								Console.WriteLine(lookup.TryGetGeoidHeight(values[0] * Degree, values[1] * Degree, out double height)
									? string.Format(invariant, "geoid height {0:F3} m", height) : "no geoid height here");
						return 0;
					case "offsets":
						using (GridOffsetReader grid = new GridOffsetReader(args[1]))
						{
							int status = grid.Interpolate(values[0], values[1]);
							Console.WriteLine(status == 0 ? string.Format(invariant, "offsets {0:F3} {1:F3}: {2:F3} {3:F3}", grid.GetOffsetX(), grid.GetOffsetY(),
								values[0] + grid.GetOffsetX(), values[1] + grid.GetOffsetY()) : "no offsets here (status " + status + ")");
						}
						return 0;
					case "shift":
						new PolynomialShift(values[0], values[1], values[2], values[3]).Apply(values[4], values[5], out double shiftedX, out double shiftedY);
						Console.WriteLine(string.Format(invariant, "shifted {0:F3} {1:F3}", shiftedX, shiftedY));
						return 0;
					case "stereo":
						new ObliqueConformalProjection(6378137, 298.257222101).Project(values[0] * Degree, values[1] * Degree, out double north, out double east);
						new MercatorProjection(6378137, 298.257222101).Unproject(north, east, out double lat, out double lon);
						Console.WriteLine(string.Format(invariant, "north {0:F3} east {1:F3}\nback: {2:F9} {3:F9}", north, east, lat / Degree, lon / Degree));
						return 0;
					case "oblique":
						foreach (bool correct in new[] { false, true })
						{
							Console.Write(correct ? "with its correction: " : "");
							Project(new ObliqueConformal(6377397.155, 299.1528128, 49.5 * Degree, (24 + 50 / 60.0) * Degree, 78.5 * Degree,
								(30 + 17 / 60.0 + 17.30311 / 3600) * Degree, 0, 0, 0.9999, correct), values[0], values[1]);
						}
						return 0;
				}
				double centralMeridian = Math.Floor(values[1] / 6) * 6 + 3;
				ProjectionBase projection = args[0] == "lambert" ? new LambertConformalTransform()
					: args[0] == "transverse" ? new TransverseMercator(6378137, 298.257223563, 0, centralMeridian * Degree, 500000, 0)
					: args[0] == "transformer" ? Transformer()
					: args[0] == "composite" ? (ProjectionBase)new CompositeProjection() : null;
				if (projection == null)
				{
					Console.Error.WriteLine("unknown projection " + args[0]);
					return 2;
				}
				Project(projection, values[0], values[1]);
				return 0;
			}
			catch (TypeInitializationException e)
			{
				// Their grid file names are hidden strings (EmbeddedStrings), whose resource is not shipped.
				string where = e.TypeName;
				Exception inner = e.InnerException;
				for (; inner is TypeInitializationException next; inner = next.InnerException)
					where += " <- " + next.TypeName;
				Console.WriteLine("stopped: {0} could not be initialised ({1}: {2})", where, inner.GetType().Name, inner.Message);
				return 1;
			}
		}

		// Its grid file names are static fields read from the hidden strings: read first, so that a failed
		// type initialiser leaves no half-made instance for the finaliser.
		static ProjectionBase Transformer()
		{
			Console.WriteLine("grid file " + CoordinateTransformer.PrimaryGridFileName);
			return new CoordinateTransformer(true);
		}

		static void Project(ProjectionBase projection, double latitude, double longitude)
		{
			CultureInfo invariant = CultureInfo.InvariantCulture;
			if (!projection.TryForward(latitude * Degree, longitude * Degree, 0, out double x, out double y, out _))
			{
				Console.WriteLine("outside the projection");
				return;
			}
			projection.TryInverse(x, y, 0, out double lat, out double lon, out _);
			Console.WriteLine(string.Format(invariant, "x {0:F3} y {1:F3}, back: {2:F9} {3:F9}", x, y, lat / Degree, lon / Degree));
		}
	}
}
